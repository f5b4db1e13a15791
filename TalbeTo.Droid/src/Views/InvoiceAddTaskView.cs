/*
 * Lets the user pick tasks and services from two RecyclerViews under a search field, each with its
 * own CustomRecyclerViewAdapter built on the activity's binding context. ViewModel changes reach
 * the view through two bool properties bound to SearchQuery and Refresh. Their setters ignore the
 * incoming value and re-notify both adapters. ScrollToNewItem also scrolls the task list to its
 * last row. OnResume moves focus to the parent layout so that the search field does not hold focus
 * when the screen returns.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Support.V7.Widget;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.Utils;
using Android.Views;
using static CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Droid.Views
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentationAttribute]
    [Activity(Label = "InvoiceAddTaskView")]
    public class InvoiceAddTaskView : BaseActivity<InvoiceAddServiceViewModel>
    {
        /// <summary>
        /// Views and adapters cached by InitControls; RefreshList and ScrollToNewItem use them, so
        /// they must be set before any binding pushes a value.
        /// </summary>
        CustomMvxRecyclerView _addTaskRecyclerView;
        CustomMvxRecyclerView _addServiceRecyclerView;
        CustomRecyclerViewAdapter _tasksAdapter;
        CustomRecyclerViewAdapter _servicesAdapter;
        Android.Support.V7.Widget.SearchView searchView;
        LinearLayout layout;
        /// <summary>
        /// Backing fields for the trigger properties; the setters never write them, so the getters
        /// return false.
        /// </summary>
        bool _updateListView;
        bool _refreshListView;
        bool _scrollToNewItem;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.InvoiceAddTaskView;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            InitControls();
            InitViewModeFonts();
        }

        private void InitControls()
        {
            _addTaskRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.InvoiceAddTask_TasksAdded);
            _addServiceRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.InvoiceAddTask_ServiceListView);
            searchView = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.contacts_search);
            layout = FindViewById<LinearLayout>(Resource.Id.parentLayout);
            // Iconified false keeps the search field expanded, while Focusable false stops it from
            // taking focus by itself.
            searchView.QueryHint = "Search";
            searchView.Iconified = false;
            searchView.Focusable = false;
            // Closing the search field also drops its focus.
            searchView.Close += delegate
            {
                searchView.ClearFocus();
            };
            // Both adapters take the activity's BindingContext, cast to the Android binding
            // context type that the adapter constructor expects.
            _tasksAdapter = new CustomRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new int[] { Resource.Id.InvoiceTaskItem_Button }, new int[] { Resource.Id.InvoiceItem_Button }, _addTaskRecyclerView, null);
            _addTaskRecyclerView.Adapter = _tasksAdapter;

            _servicesAdapter = new CustomRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new int[] { Resource.Id.InvoiceWorkItem_Button }, new int[] { Resource.Id.InvoiceItem_Button }, _addServiceRecyclerView, null);
            _addServiceRecyclerView.Adapter = _servicesAdapter;
            
                							// Apply comes after both adapters exist, because
                							// pushing the initial SearchQuery and Refresh values
                							// into the trigger properties calls RefreshList, which
                							// uses them.
                							var set = this.CreateBindingSet<InvoiceAddTaskView, InvoiceAddServiceViewModel>();
							set.Bind(this).For(v => v.UpdateListView).To(vm => vm.SearchQuery);
							set.Bind(this).For(v => v.RefreshListView).To(vm => vm.Refresh);
						
							set.Apply();
        }

        /// <summary>
        /// A change to SearchQuery lands here; the value is discarded and only triggers a refresh
        /// of both lists.
        /// </summary>
        public bool UpdateListView
        {
            get { return _updateListView; }
            set
            {
                RefreshList();
            }
        }

        public bool RefreshListView
        {
            get { return _refreshListView; }
            set
            {
                RefreshList();
            }
        }

        /// <summary>
        /// Re-notifies both adapters so they re-read their items; no data is reassigned here.
        /// </summary>
        private void RefreshList()
        {
            _tasksAdapter.NotifyDataSetChanged();
            _servicesAdapter.NotifyDataSetChanged();
        }

        protected override void OnResume()
        {
            // Focus goes to the parent layout before base.OnResume, so the search field isn't left
            // focused when the screen reappears.
            layout.RequestFocus();
            base.OnResume();
        }

        public bool ScrollToNewItem
        {
            get { return _scrollToNewItem; }
            set
            {
                // The adapter is notified first, so the newly added row is present before the list
                // scrolls to it.
                _tasksAdapter.NotifyDataSetChanged();
                // The last index is ItemCount - 1; with 3 tasks the list scrolls to position 2.
                // With no tasks no scroll is made.
                if (_tasksAdapter.ItemCount > 0)
                    _addTaskRecyclerView.SmoothScrollToPosition(_tasksAdapter.ItemCount - 1);
            }
        }

        private void InitViewModeFonts()
        {
            // Only the two section labels get this font.
            SetMessageFonts(Fonts.ProximaNovaRegular, new int[]{ 
                Resource.Id.InvoiceAddTask_TasksLabel,
                Resource.Id.InvoiceAddTask_ServiceListLabel});
        }
    }
}
