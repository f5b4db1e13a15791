/*
 * Scroll listener that raises LoadMoreEvent whenever, after a scroll, the end of the list is
 * within a set number of items, so a handler can fetch more.
 */
using System;
using Android.Support.V7.Widget;

namespace jalretor.Droid.Controls
{
    public class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        private LinearLayoutManager LayoutManager;

        public delegate void LoadMoreEventHandler(object sender, EventArgs e);
        public event LoadMoreEventHandler LoadMoreEvent;

        /// <summary>
        /// Threshold: a fetch triggers once this many or fewer items remain beyond the visible
        /// ones.
        /// </summary>
        public int RemainingItemsToTriggerFetch { get; set; } = 8;
        /// <summary>
        /// Initializes a new instance of the <see cref="RecyclerViewOnScrollListener"/> class.
        /// </summary>
        /// <param name="layoutManager">Layout manager.</param>
        public RecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            var visibleItemCount = recyclerView.ChildCount;
            var totalItemCount = recyclerView.GetAdapter().ItemCount;
            var pastVisiblesItems = LayoutManager.FindFirstVisibleItemPosition();

            // An empty adapter never triggers the event.
            if (totalItemCount > 0)
            {
                // With the default 8, 50 items, 10 visible children and first visible position 32
                // give 10+32+8=50, which is at least 50, so it fires; with 5 items in total it
                // fires on every scroll. Scroll direction is not checked and the event repeats, so
                // handlers must tolerate duplicates.
                if ((RemainingItemsToTriggerFetch >= totalItemCount) || visibleItemCount + pastVisiblesItems + RemainingItemsToTriggerFetch >= totalItemCount)
                {
                    LoadMoreEvent?.Invoke(this, null);
                }
            }
        }
    }
}
