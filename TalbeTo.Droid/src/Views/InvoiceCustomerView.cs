/*
 * Shows a searchable, flat list of customers built from the ViewModel's grouped Customers
 * collection and drawn by InvoiceContactsAdapter in an MvxListView. The list is rebuilt when
 * Refresh changes. It is also rebuilt when SearchQuery changes while TempSearch is empty; other
 * search updates leave it as it is. Scrolling and closing the search field both drop the field's
 * focus, and OnResume hands focus to the parent layout.
 */
using System.Linq;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Contacts.Droid.Views.Adapter;
using MvvmCross;
using TalbeTo.Core.ViewModels.Services;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.Utils;
using Android.Support.V7.Widget;
using TalbeTo.Droid.Adapters;
using CyveVia.Core.Constants;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Customers;
using Plugin.SecureStorage;
using static CyveVia.Core.Constants.ViewConstants;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace TalbeTo.Droid.Views
{
    [Activity(Label = "InvoiceCustomerView")]
    public class InvoiceCustomerView : BaseActivity<InvoiceCustomerListViewModel>
    {
        private MvvmCross.Platforms.Android.Binding.Views.MvxListView lstView;
        private InvoiceContactsAdapter customerAdapter;
        private Android.Support.V7.Widget.SearchView searchView;
        private LinearLayout layout;
        bool _updateListView;
        bool _refreshListView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.InvoiceCustomerLayout;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            InitControls();
        }
        private void InitControls()
        {
            lstView = (MvvmCross.Platforms.Android.Binding.Views.MvxListView)FindViewById(Resource.Id.InvoiceCustomerListView);
            // Customers holds groups whose Value is a collection of customers. SelectMany flattens
            // them: groups [Ann, Al] and [Bob] become [Ann, Al, Bob]. ToList takes a snapshot that
            // only RefreshList renews.
            lstView.ItemsSource = ViewModel.Customers.SelectMany(x => x.Value).ToList();
            searchView = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.contacts_search);
            layout = FindViewById<LinearLayout>(Resource.Id.parentLayout);
            searchView.QueryHint = "Search";
            searchView.Iconified = false;
            searchView.Focusable = false;
            searchView.Close += delegate
            {
                searchView.ClearFocus();
            };
            // InvoiceContactsAdapter draws the rows, using this activity and its binding context.
            customerAdapter = new InvoiceContactsAdapter(this, (IMvxAndroidBindingContext)BindingContext);
            lstView.Adapter = customerAdapter;
            lstView.FastScrollEnabled = true;

            // Any scroll state other than idle, such as a drag or fling, clears the search field's
            // focus.
            lstView.ScrollStateChanged += (o, e) =>
            {
                if (e.ScrollState != ScrollState.Idle && searchView.HasFocus)
                    searchView.ClearFocus();
            };
            
                							// Both bound properties act as triggers; Apply pushes
                							// their initial values, so RefreshList needs lstView
                							// and customerAdapter to be set by this point.
                							var set = this.CreateBindingSet<InvoiceCustomerView, InvoiceCustomerListViewModel>();
							set.Bind(this).For(v => v.UpdateListView).To(vm => vm.SearchQuery);
							set.Bind(this).For(v => v.RefreshListView).To(vm => vm.Refresh);
						
							set.Apply();
        }

        public bool UpdateListView
        {
            get { return _updateListView; }
            set
            {
                // Refreshes only when TempSearch is exactly empty. Null or typed text skips the
                // refresh, so while a query is in progress only a Refresh change rebuilds the
                // list.
                if (ViewModel.TempSearch == string.Empty)
                {
                    RefreshList();
                }
            }
        }

        public bool RefreshListView
        {
            get { return _refreshListView; }
            set
            {
                // The Refresh value is discarded; any change rebuilds the list.
                RefreshList();
            }
        }
        /// <summary>
        /// Rebuilds the flattened snapshot from the current Customers and tells the adapter to
        /// redraw.
        /// </summary>
        private void RefreshList()
        {
            lstView.ItemsSource = ViewModel.Customers.SelectMany(x => x.Value).ToList();
            customerAdapter.NotifyDataSetChanged();
        }

        protected override void OnResume()
        {
            // Moving focus to the parent layout keeps the search field from holding focus when the
            // screen returns.
            layout.RequestFocus();
            base.OnResume();
        }
    }
}
