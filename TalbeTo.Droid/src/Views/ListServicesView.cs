/*
 * Shows the ViewModel's Services in an MvxListView under a search field, rebinding the list
 * whenever SearchQuery or Refresh changes. Both bound bool properties discard their values and
 * only call RefreshList, which hands the current Services collection to the list. Scrolling,
 * closing the search field and resuming all move focus away from the search field.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using LanlaRia.Core.Enums;
using TalbeTo.Core.Constants;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Invoices;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using Plugin.SecureStorage;
using static CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Droid.Views
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentationAttribute]
    [Activity(Label = "List of Services")]
    public class ListServicesView : BaseActivity<ServiceListViewModel>
    {
        private Android.Support.V7.Widget.SearchView searchView;
        private MvvmCross.Platforms.Android.Binding.Views.MvxListView lstView;
        /// <summary>
        /// The generic lookup expects parentLayout to be a FrameLayout in this layout, unlike the
        /// LinearLayout used by the other search screens.
        /// </summary>
        private FrameLayout layout;
        private bool _refreshListView;
        private bool _updateListView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.ServicesListLayout;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            InitControls();
        }

        private void InitControls()
        {
            lstView = (MvvmCross.Platforms.Android.Binding.Views.MvxListView)FindViewById(Resource.Id.ListServices_ViewModelList);
            searchView = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.contacts_search);
            layout = FindViewById<FrameLayout>(Resource.Id.parentLayout);
            searchView.QueryHint = "Search";
            searchView.Iconified = false;
            searchView.Focusable = false;
            searchView.Close += delegate
            {
	            searchView.ClearFocus();
            };
            // Fast scroll adds a draggable thumb for moving through long service lists.
            lstView.FastScrollEnabled = true;

            // Any scroll state other than idle, such as a drag or fling, clears the search field's
            // focus.
            lstView.ScrollStateChanged += (o, e) =>
            {
                if (e.ScrollState != ScrollState.Idle && searchView.HasFocus)
                    searchView.ClearFocus();
            };
            
            					// ItemsSource is set nowhere else in this class, so the list
            					// receives its first items when Apply pushes the initial
            					// SearchQuery and Refresh values into the trigger properties.
            					var set = this.CreateBindingSet<ListServicesView, ServiceListViewModel>();
					set.Bind(this).For(v => v.UpdateListView).To(vm => vm.SearchQuery);
					set.Bind(this).For(v => v.RefreshListView).To(vm => vm.Refresh);

					set.Apply();
        }

        /// <summary>
        /// The Refresh value is discarded; the setter only rebinds the list, and the getter keeps
        /// returning false.
        /// </summary>
        public bool RefreshListView
        {
            get { return _refreshListView; }
            set
            {
                  RefreshList();
            }
        }

        public bool UpdateListView
        {
            get { return _updateListView; }
            set
            {
                  RefreshList();
            }
        }
        
        				/// <summary>
        				/// Assigns the Services collection itself rather than a flattened copy,
        				/// with no explicit adapter notify as in the customer list.
        				/// </summary>
        				private void RefreshList()
				{
					lstView.ItemsSource = ViewModel.Services;
				}
        

        protected override void OnResume()
        {
            // Focus goes to the parent layout before base.OnResume, so the search field isn't left
            // focused when the screen reappears.
            layout.RequestFocus();
            base.OnResume();
        }
    }
}
