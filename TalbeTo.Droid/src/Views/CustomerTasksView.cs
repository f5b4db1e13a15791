/*
 * Shows a task list in a swipe-enabled recycler view that asks for more rows as the user scrolls.
 * OnCreate calls the base OnCreate and then InitControls and InitFonts. InitControls adds a linear
 * layout manager and a scroll listener that pulls the next page from the view model. It also
 * attaches an adapter built from the row layout and the ids of its swipe background views.
 * InitFonts then sets the typefaces.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using TalbeTo.Core.ViewModels.Customers;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "CustomerTasks")]
    public class CustomerTasksView : BaseActivity<CustomerTasksViewModel>
    {
        private ButtonSwipeRecyclerView _buttonSwipeRecyclerView;
        private ButtonSwipeRecyclerViewAdapter _buttonSwipeRecyclerViewAdapter;

        protected override int LayoutResource => Resource.Layout.customer_tasks_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitControls();
            InitFonts();
        }

        private void InitControls()
        {
            _buttonSwipeRecyclerView = FindViewById<ButtonSwipeRecyclerView>(Resource.Id.tasksHeaderButtonSwipeRecyclerView);

            var listEmptyMessage = (TextView)FindViewById(Resource.Id.taskListEmptyMessage);
            // Uses the same id as the lookup above, but typed as MvxRecyclerView, so both
            // variables point to one view; paging setup is skipped if that view is not found.
            var recyclerView = FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.tasksHeaderButtonSwipeRecyclerView);

            if (recyclerView != null)
            {
                // Tells the RecyclerView that adapter changes never resize the view itself, so it
                // can skip a full relayout when items change.
                recyclerView.HasFixedSize = true;
                var layoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(layoutManager);

                // The notifier and command come in through lambdas, so they are read from the view
                // model when the scroll happens, not when the listener is attached.
                recyclerView.AddOnScrollFetchItemsListener(
                    layoutManager,
                    () => ViewModel.NextPageNotifier,
                    () => ViewModel.Paging.FetchNextPageCommand);

            }

            // Each array holds one id: the row layout, its swipe background, the left background
            // content and the right foreground content.
            _buttonSwipeRecyclerViewAdapter = new ButtonSwipeRecyclerViewAdapter(
                BindingContext,
                new[] { Resource.Layout.CustomerTaskRow },
                new[] { Resource.Id.customer_swipe_task_background },
                new[] { Resource.Id.customer_swipe_task_background_left_content },
                new[] { Resource.Id.customer_swipe_task_foreground_right_content },
                _buttonSwipeRecyclerView,
                null,
                Resource.Id.tasksHeaderLayout);

            _buttonSwipeRecyclerView.Adapter = _buttonSwipeRecyclerViewAdapter;
        }

        /// <summary>
        /// Only the empty-list message gets the regular font.
        /// </summary>
        private void InitFonts()
        {
            // light
            SetMessageFonts(ViewConstants.Fonts.AvenirLight);
            // regular
            SetMessageFonts(ViewConstants.Fonts.AvenirRoman, Resource.Id.taskListEmptyMessage);
        }
    }
}
