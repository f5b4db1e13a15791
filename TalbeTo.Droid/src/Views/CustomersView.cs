/*
 * Tab fragment listing customers in a single flat list with a search box above it. The view model
 * exposes customers as groups whose Value collections are flattened into one list for the list
 * view. SearchQuery and Refresh are bound to view properties whose setters rebuild that list and
 * tell ContactsAdapter to redraw. The search box is kept from holding focus on open, on close and
 * while the list scrolls.
 */
using System.Linq;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using Contacts.Droid.Views.Adapter;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace TalbeTo.Droid.Views
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewpager, ActivityHostViewModelType = typeof(LandingViewModel))]
    [Register("CustomersView")]
    public class CustomersView : BaseFragment<CustomersViewModel>
    {
        MvxListView lstView;
        private ContactsAdapter customerAdapter;
        private Android.Support.V7.Widget.SearchView searchView;
        LinearLayout layout;
        /// <summary>
        /// Backing fields for the trigger properties below; their setters never write to them, so
        /// they keep the default false.
        /// </summary>
        bool _updateListView;
        bool _refreshListView;
        protected override int FragmentId => Resource.Layout.CustomersView;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            lstView = view.FindViewById<MvxListView>(Resource.Id.lstView);
            // Initial contents are every group's items concatenated in group order, e.g. groups of
            // 2 and 3 customers give 5 rows.
            lstView.ItemsSource = ViewModel.Customers.SelectMany(x => x.Value).ToList();
            searchView = view.FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.searchView);
            layout = view.FindViewById<LinearLayout>(Resource.Id.layout);
            
            searchView.QueryHint = "Search";
            // Shown expanded rather than as an icon, but non-focusable so it doesn't take focus
            // when the view opens.
            searchView.Iconified = false;
            searchView.Focusable = false;
            searchView.Close += (sender, e) =>
            {
                searchView.ClearFocus();
            };

            customerAdapter = new ContactsAdapter(this.Context, (IMvxAndroidBindingContext)this.BindingContext);
            lstView.Adapter = customerAdapter;
            lstView.FastScrollEnabled = true;
            lstView.ScrollStateChanged += (o, e) =>
            {
                // Any scroll state other than idle, such as dragging or flinging, drops focus from
                // the search field.
                if (e.ScrollState != Android.Widget.ScrollState.Idle)
                {
                    if (searchView.HasFocus)
                    {
                        searchView.ClearFocus();
                    }
                }
            };

            var set = this.CreateBindingSet<CustomersView, CustomersViewModel>();
            // Bound only as change triggers: whenever SearchQuery or Refresh changes, the matching
            // setter below runs RefreshList and the bound value itself is discarded.
            set.Bind(this).For(v => v.UpdateListView).To(vm => vm.SearchQuery);
            set.Bind(this).For(v => v.RefreshListView).To(vm => vm.Refresh);
            set.Apply();
            return view;
        }

        public bool UpdateListView
        {
            get => _updateListView;
            set
            {
                RefreshList();
            }
        }

        public bool RefreshListView
        {
            get => _refreshListView;
            set
            {
                RefreshList();
            }
        }

        void RefreshList()
        {
            // Rebuilds the flattened list from the current groups; Cast throws if any item is not
            // a CustomerViewModel.
            lstView.ItemsSource = Enumerable.Cast<CustomerViewModel>(ViewModel.Customers.SelectMany(x => x.Value)).ToList();
            customerAdapter.NotifyDataSetChanged();
        }
        public override void OnResume()
        {
            // Moves focus to the container layout before resuming so the search field is not
            // focused when the tab comes back.
            layout.RequestFocus();
            base.OnResume();
        }
    }
}
