/*
 * Sets up the screen for creating or editing a service line. It sets hint text from the view
 * model, binds keyboard hiding and the progress bar, applies typefaces, and keeps the soft
 * keyboard hidden in view mode. The cancel button runs AddToInvoiceCommand and then returns to the
 * invoice screen. The back button only runs CancelServiceCommand. As a touch listener, it hides
 * the keyboard when a press begins and forwards the press as a click.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Views;
using CyveVia.Core.Constants;
using Android.Support.V4.Widget;
using System;
using CyveVia.Droid.Utils;
using CyveVia.Droid.CustomControls;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Graphics;
using Android.Views.InputMethods;
using System.Timers;
using Android.Content;
using TalbeTo.Droid.Views.Invoice;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace TalbeTo.Droid.Views.Services
{
	[MvxActivityPresentation]
	[Activity(Label = "CreateEditServiceListView")]
	public class ServiceMaintainView : BaseActivity<ServiceMaintainViewModel>, View.IOnTouchListener
    {
		EditText _taskName;

		EditText _taskDescription;

        EditText _quantity;
        EditText _unitPrice;

		private bool _hideKeyboard;

        protected override int LayoutResource { get { return Resource.Layout.servicemaintainview; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
                      
			InitControls();
			InitFonts();
            // StateAlwaysHidden is set after the controls are built, so in view mode the keyboard
            // stays hidden when the window gains focus.
            if (ViewModel.ViewMode)
			    Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
		}

		private void InitControls()
		{
			_taskName = FindViewById<EditText>(Resource.Id.editTask);

			_taskDescription = FindViewById<EditText>(Resource.Id.edit_job_task_description);

			_taskName.Hint = ViewModel.StringTaskName;
			_taskDescription.Hint = ViewModel.StringTaskDescription;
			var busy = this.FindViewById<ProgressBar>(Resource.Id.mainProgress);

            var cancelButton = this.FindViewById<Button>(Resource.Id.cancel_material_service);


			var set = this.CreateBindingSet<ServiceMaintainView, ServiceMaintainViewModel>();
			set.Bind(this).For(v => v.HideKeyboard).To(vm => vm.EditMode);
			set.Bind(busy).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");          
            // The handler runs AddToInvoiceCommand before navigating. Because InvoiceMaintainView
            // uses SingleTask, ClearTop brings the existing invoice screen forward and finishes
            // this activity along with any others above it.
            cancelButton.Click += (sender, e) =>
            {
                ViewModel.AddToInvoiceCommand.Execute();
                var intent = new Intent(this, typeof(InvoiceMaintainView))
                            .SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };
			// The cancel handler is attached before Apply, but the handler is not a binding, so
			// Apply has no effect on it.
			set.Apply();
		}

		private void InitFonts()
		{
			SetMessageFonts(ViewConstants.Fonts.Futura, Resource.Id.editTask, Resource.Id.edit_job_task_description, Resource.Id.taskdesce, Resource.Id.taskDescriptionValue);
			SetMessageFonts(ViewConstants.Fonts.NorwesterRegular, Resource.Id.txt_service_name, Resource.Id.editTaskCost, Resource.Id.txt_cost, Resource.Id.textView4);
			SetMessageFonts(ViewConstants.Fonts.Montserrat, Resource.Id.txt_price, Resource.Id.edit_price, Resource.Id.btnAddService, Resource.Id.text_estimate, Resource.Id.text_estimate_cost,
					   Resource.Id.txt_qty, Resource.Id.edit_qty, Resource.Id.btn_addservices_qty, Resource.Id.text_material_service_total, Resource.Id.text_material_service_total_value);
		}

		/// <summary>
		/// Bound from EditMode. The setter ignores the incoming value and hides the soft keyboard
		/// whenever ViewModel.EditMode is false.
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

		/// <summary>
		/// Returns true, so every touch counts as consumed. On Down it hides the keyboard and calls
		/// PerformClick so click handlers still run; an exception is only written to the console.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			switch (e.Action)
			{
				case MotionEventActions.Down:
					try
					{
						InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
						// The touched view's window token is used so this works even when no view
						// holds focus.
						imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
						v.PerformClick();
						// This break leaves the switch, so the outer break is reached only after
						// an exception.
						break;
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex.StackTrace);
					}
					break;
				case MotionEventActions.Up:
					break;
			}
			return true;
		}

        /// <summary>
        /// base.OnBackPressed is not called, so the back key does not finish the activity by
        /// itself. Any exit depends on CancelServiceCommand.
        /// </summary>
        public override void OnBackPressed()
        {
		ViewModel.CancelServiceCommand.Execute();
        }
    }
}
