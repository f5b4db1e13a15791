/*
 * Shows an invoice list in a paged RecyclerView whose rows can be swiped away through
 * SwipeToRemoveInvoiceHelper. OnCreate lets the base activity run first, then wires up the list
 * and applies fonts. Paging is driven by a scroll listener that asks the ViewModel for its page
 * notifier and fetch command each time it fires.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using LanlaRia.Core.Models.User;
using TalbeTo.Core.Constants;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Plugin.Color;
using MvvmCross.ViewModels;
using Plugin.SecureStorage;
using static CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Droid.Views
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentationAttribute]
    [Activity(Label = "CustomerInvoices")]
    public class CustomerInvoicesView : BaseActivity<CustomerInvoicesViewModel>
    {
        /// <summary>
        /// Layout this activity supplies to its base class; the view IDs looked up in InitControls
        /// must exist in it.
        /// </summary>
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.CustomerInvoicesLayout;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // InitControls depends on FindViewById results, so it is called only after
            // base.OnCreate has run.
            base.OnCreate(savedInstanceState);
            InitControls();
            InitFonts();
        }

        private void InitControls()
        {
            TextView clearButton = (TextView)FindViewById(Resource.Id.CustomerInvoices_Clear);
            var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.CustomerInvoices_RecyclerView) ;
            var itemTouchHelper = new Android.Support.V7.Widget.Helper.ItemTouchHelper(new SwipeToRemoveInvoiceHelper());
            itemTouchHelper.AttachToRecyclerView(recyclerView);
            if (recyclerView != null)
            {
                // HasFixedSize tells RecyclerView that adapter changes won't alter the list's own
                // size, so it can skip resizing itself on each update.
                recyclerView.HasFixedSize = true;
                var mLayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(mLayoutManager);
                // The lambdas defer the reads, so the listener gets NextPageNotifier and
                // Paging.FetchNextPageCommand as they are when it fires, not as they were at
                // setup. It is handed the same LinearLayoutManager the list uses.
                recyclerView.AddOnScrollFetchItemsListener(mLayoutManager,
                                                           () => ViewModel.NextPageNotifier,
                                                           () => ViewModel.Paging.FetchNextPageCommand);
            }
        }
        void InitFonts()
        {
            // The first call passes no view IDs; only the Clear button gets a font, the medium
            // one, in the next call.
            SetMessageFonts(Fonts.GothamRoundedBookFont, new int[] {} );
            SetMessageFonts(Fonts.GothamRoundedMediumFont, new int[] { Resource.Id.CustomerInvoices_Clear });
        }
    }
}
