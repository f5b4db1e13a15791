/*
 * Runs the invoice maintenance screen. OnCreate finds the date, discount and scroll controls and
 * wires their click handlers. It then builds four recycler views, an editable list and a read-only
 * list for both materials and services, binds view model state, and assigns typefaces to the
 * edit-mode and view-mode text. Tapping the cash or percent row moves focus into its discount
 * field, and tapping the date opens a picker that writes the chosen date back to the view model.
 * Two bound view properties react to the view model: one hides the keyboard and one scrolls back
 * to the top.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using FFImageLoading;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Droid.Views.Services;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Commands;
using System.Collections.Generic;
using Android.Runtime;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using TalbeTo.Core.Messages;
using Android.Content;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Support.Design.Widget;
using Android.Graphics.Drawables;
using Android.Text;
using Java.Lang;

namespace TalbeTo.Droid.Views.Invoice
{
	/// <summary>
	/// SingleTask matters because ServiceMaintainView comes back here with ClearTop. The existing
	/// instance in the task is brought forward and the activities above it are finished, instead of
	/// a new invoice screen being created.
	/// </summary>
	[MvxActivityPresentation]
	[Activity(Label = "InvoiceMaintainView", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
	public class InvoiceMaintainView : BaseActivity<InvoiceMaintainViewModel>
	{
		EditText _date;

		EditText _editCashDiscount;

		EditText _editPercentDiscount;

		private RelativeLayout layout;
		RelativeLayout _cashButton;
		RelativeLayout _percentButton;
		private CustomMvxRecyclerView _invoiceMaterialRecyclerView, _invoiceServiceRecyclerView;
		private CustomRecyclerViewAdapter _serviceAdapter, _materialAdapter;
		private MvxRecyclerView _serviceViewRecyclerView, _materialViewRecyclerView;
		private FontRecyclerViewAdapter _serviceViewAdapter, _materialViewAdapter;
		private NestedScrollView _invoiceViewScroll;
		private bool _paymentCollected;
		private bool _hideKeyboard;

		protected override int LayoutResource
		{
			get
			{
				return Resource.Layout.invoicemaintainview;
			}
		}

		/// <summary>
		/// Bound from IsCollected. The setter ignores the value it is given and checks
		/// ViewModel.IsCollected again. When that is true it starts a fling with zero velocity and
		/// then smooth-scrolls the NestedScrollView to (0,0). The getter returns the backing field.
		/// </summary>
		public bool PaymentCollected
		{
			get { return _paymentCollected; }
			set
			{
				if (ViewModel.IsCollected)
				{
					_invoiceViewScroll.Fling(0);
					_invoiceViewScroll.SmoothScrollTo(0, 0);
				}
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// InitControls uses ViewModel and BindingContext, so it runs only after base.OnCreate.
			base.OnCreate(savedInstanceState);
			InitControls();
			InitFonts();
			InitViewModeFonts();
		}

		private void InitControls()
		{
			_cashButton = FindViewById<RelativeLayout>(Resource.Id.CashButton);
			_percentButton = FindViewById<RelativeLayout>(Resource.Id.PercentButton);
			_invoiceViewScroll = FindViewById<NestedScrollView>(Resource.Id.invoice_view_scroll);
			_date = FindViewById<EditText>(Resource.Id.date);
			_editCashDiscount = FindViewById<EditText>(Resource.Id.cashDiscount_Edit);
			_editPercentDiscount = FindViewById<EditText>(Resource.Id.percentDiscount_Edit);
			layout = FindViewById<RelativeLayout>(Resource.Id.InvoiceMaintainLayout);

			var busy = this.FindViewById<ProgressBar>(Resource.Id.mainProgress);

			// The date field opens a picker when clicked; see DateSelect_OnClick.
			_date.Click += DateSelect_OnClick;
			// The cash and percent rows only move focus into their discount fields, which makes
			// each whole row a tap target for its edit box.
			_cashButton.Click += (sender, e) =>
			{
				_editCashDiscount.RequestFocus();
			};

			_percentButton.Click += (sender, e) =>
			{
				_editPercentDiscount.RequestFocus();
			};

			InitRecyclerViews();

			var set = this.CreateBindingSet<InvoiceMaintainView, InvoiceMaintainViewModel>();

			set.Bind(busy).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
			// Each update of these bindings calls the view property setter. The setter acts on the
			// view model's current state, not on the value it receives.
			set.Bind(this).For(v => v.HideKeyboard).To(vm => vm.EditMode);
			set.Bind(this).For(v => v.PaymentCollected).To(vm => vm.IsCollected);

			set.Apply();
		}

		/// <summary>
		/// The two editable lists use CustomMvxRecyclerView with InvoiceRecyclerViewAdapter, and
		/// the two read-only lists use MvxRecyclerView with FontRecyclerViewAdapter. All four share
		/// the activity's BindingContext, cast to IMvxAndroidBindingContext.
		/// </summary>
		private void InitRecyclerViews()
		{
			InitMaterialEditRecyclerView();
			InitServiceEditRecyclerView();
			InitServiceViewRecyclerView();
			InitMaterialViewRecyclerView();
		}

		private void InitMaterialViewRecyclerView()
		{
			_materialViewRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.view_material_details);
			// Pairs a font with the ids of the views in each item. The map is handed to the
			// adapter together with the binding context.
			var textFields = new Dictionary<ViewConstants.Fonts, int[]>();
			textFields.Add(ViewConstants.Fonts.Futura, new[] { Resource.Id.matViewTitle, Resource.Id.matViewRate });
			_materialViewAdapter = new FontRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, textFields);
			_materialViewRecyclerView.Adapter = _materialViewAdapter;
		}

		private void InitServiceViewRecyclerView()
		{
			_serviceViewRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.view_service_details);
			var textFields = new Dictionary<ViewConstants.Fonts, int[]>();
			textFields.Add(ViewConstants.Fonts.Futura, new[] { Resource.Id.serviceViewTitle, Resource.Id.serviceViewPrice, Resource.Id.serviceViewRate, Resource.Id.serviceViewTotalQty, Resource.Id.serviceViewTotal });
			_serviceViewAdapter = new FontRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, textFields);
			_serviceViewRecyclerView.Adapter = _serviceViewAdapter;
		}

		private void InitServiceEditRecyclerView()
		{
			_invoiceServiceRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.invoice_service_recyclerview);
			var textFields = new Dictionary<ViewConstants.Fonts, int[]>();
			textFields.Add(ViewConstants.Fonts.Futura, new[] { Resource.Id.serviceTitle, Resource.Id.servicePrice, Resource.Id.serviceRate, Resource.Id.serviceTotalQty, Resource.Id.serviceTotal });
			// Besides the font map, the edit adapter gets two id arrays and the recycler view it
			// is attached to. The material list passes a different set of ids.
			_serviceAdapter = new InvoiceRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new[] { Resource.Id.serviceTotal }, new[] { Resource.Id.serviceRemove, Resource.Id.serviceTitle }, _invoiceServiceRecyclerView, textFields);
			_invoiceServiceRecyclerView.Adapter = _serviceAdapter;
		}

		private void InitMaterialEditRecyclerView()
		{
			_invoiceMaterialRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.invoice_material_recyclerview);
			var textFields = new Dictionary<ViewConstants.Fonts, int[]>();
			textFields.Add(ViewConstants.Fonts.Futura, new[] { Resource.Id.matTitle, Resource.Id.matRate, Resource.Id.matTotalQty });
			_materialAdapter = new InvoiceRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new[] { Resource.Id.matRate }, new[] { Resource.Id.matRemove }, _invoiceMaterialRecyclerView, textFields);
			_invoiceMaterialRecyclerView.Adapter = _materialAdapter;
		}

		/// <summary>
		/// txt_charge_deposit appears in both the Futura call and the Montserrat call, and the
		/// Montserrat call runs last.
		/// </summary>
		private void InitFonts()
		{
			SetMessageFonts(ViewConstants.Fonts.Futura, Resource.Id.JobNameValue, Resource.Id.date, Resource.Id.percentDiscount_Edit, Resource.Id.InvoiceNumberValue, Resource.Id.edit_add_material_line_item, Resource.Id.cashDiscount_Edit, Resource.Id.textView, Resource.Id.txt_charge_deposit);
			SetMessageFonts(ViewConstants.Fonts.NorwesterRegular, Resource.Id.JobName, Resource.Id.date_title, Resource.Id.percentDiscount_Text);
			SetMessageFonts(ViewConstants.Fonts.SofiaPro, Resource.Id.Notes, Resource.Id.edit_notes, Resource.Id.invoice_notes, Resource.Id.NotesHeader);
			SetMessageFonts(ViewConstants.Fonts.Montserrat, Resource.Id.txt_charge_deposit, Resource.Id.txt_cash_label);			
		}

		private void InitViewModeFonts()
		{
			// These ids belong to the read-only view-mode layout and are styled separately from
			// the edit-mode ids in InitFonts.
			SetMessageFonts(ViewConstants.Fonts.Futura, Resource.Id.view_total_payment, Resource.Id.view_project_name, Resource.Id.view_date, Resource.Id.view_material_subtotal, Resource.Id.colord);
			SetMessageFonts(ViewConstants.Fonts.NorwesterRegular, Resource.Id.view_project_name_title, Resource.Id.view_date_title);
			SetMessageFonts(ViewConstants.Fonts.SofiaPro, Resource.Id.view_note_title, Resource.Id.view_notes, Resource.Id.view_material_subtotal_title);
		}

		private void DateSelect_OnClick(object sender, EventArgs eventArgs)
		{
			// The callback stores the picked date as ToShortDateString text, so it follows the
			// current culture's short date pattern. The dialog is shown through the activity's
			// FragmentManager under DatePickerFragment.TAG.
			var dialogFrag = DatePickerFragment.NewInstance(delegate (DateTime time)
															{
																ViewModel.DateFormatted = time.ToShortDateString();
															});
			
			dialogFrag.Show(FragmentManager, DatePickerFragment.TAG);		
		}
        
		/// <summary>
		/// Bound from EditMode. The setter ignores the value it receives and hides the soft
		/// keyboard whenever ViewModel.EditMode is false.
		/// </summary>
		public bool HideKeyboard
		{
			get { return _hideKeyboard; }
			set
			{
				if (!ViewModel.EditMode)
				{ HideSoftKeyboard(); }
			}

		}

	   
		protected override void OnResume()
		{
			// Focus moves to the root layout before base.OnResume, so it rests on the container
			// rather than on the date or discount fields, provided the layout can take focus.
			layout.RequestFocus();
			base.OnResume();
		}
	}
}
