/*
 * Tab fragment listing tasks in a swipeable recycler view with paged loading.
 * ButtonSwipeRecyclerViewAdapter is built with the fragment's binding context, the tasksListItem
 * row layout and button ids, then set as adapter, and SwipeToRemoveHelper handles swipes. When the
 * same view can be found as an MvxRecyclerView, a linear layout manager is installed and scrolling
 * is hooked to the view model's paging so further pages are fetched as the list scrolls. Labels
 * get custom fonts from the parent activity's assets.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;

namespace TalbeTo.Droid.Views
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewpager, ActivityHostViewModelType = typeof(LandingViewModel))]
    [Register("TasksView")]
    public class TasksView : BaseFragment<TasksViewModel>
    {
        protected override int FragmentId => Resource.Layout.TasksView;
        ButtonSwipeRecyclerView _buttonSwipeRecyclerView;
        ButtonSwipeRecyclerViewAdapter _buttonSwipeRecyclerViewAdapter;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = base.OnCreateView(inflater, container, savedInstanceState);

            _buttonSwipeRecyclerView = (ButtonSwipeRecyclerView)v.FindViewById(Resource.Id.recyclerView);

            var textFields1 = new List<TextView>() { View.FindViewById<TextView>(Resource.Id.textView3), View.FindViewById<TextView>(Resource.Id.TaskName), View.FindViewById<TextView>(Resource.Id.textView) };
            var textFields2 = new List<TextView>() { View.FindViewById<TextView>(Resource.Id.TaskStatusLabel), View.FindViewById<TextView>(Resource.Id.TaskStatus) };

            // One row layout and one id in each button array; the adapter also receives the
            // recycler view it serves and the MainLayout id.
            _buttonSwipeRecyclerViewAdapter = new ButtonSwipeRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new int[] { Resource.Layout.tasksListItem, },
                                                                                                                new int[] { Resource.Id.LeftButton, },
                                                                                                                new int[] { Resource.Id.MiddleButton, },
                                                                                                                new int[] { Resource.Id.middleButton1, },
                                                                                                                _buttonSwipeRecyclerView,
                                                                                                                null,
                                                                                                                 Resource.Id.MainLayout);

            _buttonSwipeRecyclerView.Adapter = _buttonSwipeRecyclerViewAdapter;
            // A left swipe sets the task done (or deletes a done one) with an undo snackbar.
            new Android.Support.V7.Widget.Helper.ItemTouchHelper(new SwipeToRemoveHelper()).AttachToRecyclerView(_buttonSwipeRecyclerView);
            // The first label group uses AntonRegular and the second HelveticaConDeuBd.
            SetFont(textFields1, ViewConstants.Fonts.AntonRegular);
            SetFont(textFields2, ViewConstants.Fonts.HelveticaConDeuBd);


            // Same resource id as _buttonSwipeRecyclerView, looked up again as MvxRecyclerView;
            // paging is wired only if this lookup is non-null.
            var recyclerView = v.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.recyclerView);
            if (recyclerView != null)
            {
                // HasFixedSize tells the RecyclerView that adapter changes don't alter its own
                // size, letting it skip a full relayout.
                recyclerView.HasFixedSize = true;
                // use a linear layout manager
                var layoutManager = new LinearLayoutManager(Activity);
                recyclerView.SetLayoutManager(layoutManager);
                // Passing lambdas rather than values lets the listener read whatever
                // NextPageNotifier and FetchNextPageCommand the view model holds each time it
                // evaluates them.
                recyclerView.AddOnScrollFetchItemsListener(layoutManager,
                                                            () => ViewModel.NextPageNotifier,
                                                            () => ViewModel.Paging.FetchNextPageCommand);
            }
            return v;
        }
        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            Android.Graphics.Typeface typeFace;
            // A font key absent from the dictionary leaves typeFace null, so no field is changed.
            AndroidResources.GetCustomFonts(this.ParentActivity.Assets).TryGetValue(font, out typeFace);
            foreach (TextView t in textFields)
            {
                if (typeFace != null)
                {
                    t.SetTypeface(typeFace, typeFace.Style);
                }
            }
        }
    }
}
