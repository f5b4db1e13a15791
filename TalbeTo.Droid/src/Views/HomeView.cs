/*
 * Home tab fragment shown inside LandingView's tab layout and view pager. After the base class
 * builds the view, InitControls wires two lists. The home recycler view gets swipe-to-remove
 * handling through an ItemTouchHelper. The swipe-button view gets an adapter built from the
 * invoice row layout and four arrays of view ids. Tab 0's icon is set both on attach and whenever
 * the controls are initialised.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using CyveVia.Core;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Droid.CustomControls;
using Android.Support.V7.App;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Droid;

namespace TalbeTo.Droid.Views
{
    [MvxTabLayoutPresentationAttribute(TabLayoutResourceId = Resource.Id.home_tabs, ViewPagerResourceId = Resource.Id.landing_viewpager, ActivityHostViewModelType = typeof(LandingViewModel))]
    [Register("HomeView")]
    public class HomeView : BaseFragment<HomeViewModel> //Hands off to LandingView
    {
        private ButtonSwipeRecyclerView _buttonSwipeRecyclerView;
        private ButtonSwipeRecyclerViewAdapter _buttonSwipeRecyclerViewAdapter;

        protected override int FragmentId => Resource.Layout.view_home;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Runs after the base call so the layout is in place before views are looked up.
            InitControls();
            return view;
        }

        private void InitControls()
        {
            ((LandingView)ParentActivity).DrawerToggle.SyncState();

            _buttonSwipeRecyclerView = (ButtonSwipeRecyclerView)View.FindViewById(Resource.Id.home_swipe_button);
            var RecyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.home_recycler_view);

            // Swipe handling goes on home_recycler_view, a different view from the one that
            // receives the adapter below.
            var itemTouchHelper = new Android.Support.V7.Widget.Helper.ItemTouchHelper(new SwipeToRemoveInvoiceHelper());
            itemTouchHelper.AttachToRecyclerView(RecyclerView);

            // The adapter gets the fragment's binding context so rows bind through MvvmCross. Each
            // of the four id arrays holds three entries, and one argument is passed as null.
            _buttonSwipeRecyclerViewAdapter = new ButtonSwipeRecyclerViewAdapter(this.BindingContext, Resource.Layout.invoice_home_item, new int[] { Resource.Id.btn_invoice_details_type, Resource.Id.imageview_deny_invoice_action, Resource.Id.imageview_approve_invoice_action }, new int[] { Resource.Id.background_approve_invoice, Resource.Id.background_delete_invoice, Resource.Id.background_pull_line_tab }, new int[] { Resource.Id.imageview_deny_scroll, Resource.Id.imageview_approve_scroll, Resource.Id.background_pull_line_tab }, new int[] { Resource.Id.transparent_view_deny, Resource.Id.transparent_view_approve, Resource.Id.imageview_background }, _buttonSwipeRecyclerView, null, Resource.Id.current_day_fragment);
            _buttonSwipeRecyclerView.Adapter = _buttonSwipeRecyclerViewAdapter;

            ((LandingView)ParentActivity).SetTabIcon(0, Resource.Drawable.b_home_off);
        }

        private void InitFont()
        {
        }

        /// <summary>
        /// Applies the same tab icon as InitControls, so it is set as soon as the fragment
        /// attaches.
        /// </summary>
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            ((LandingView)ParentActivity).SetTabIcon(0, Resource.Drawable.b_home_off);
        }
    }
}
