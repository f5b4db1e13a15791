/*
 * A scroll listener for paging that raises LoadMoreEvent, with null arguments, when a list using a
 * LinearLayoutManager is scrolled close to its end.
 */
using System;
using Android.Support.V7.Widget;

namespace CyveVia.Droid.CustomControls
{
    public class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        public delegate void LoadMoreEventHandler(object sender, EventArgs e);
        public event LoadMoreEventHandler LoadMoreEvent;

        private LinearLayoutManager LayoutManager;
        public int RemainingItemsToTriggerFetch { get; set; } = 8;
        public RecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            int visibleItemCount = recyclerView.ChildCount;
            int totalItemCount = recyclerView.GetAdapter().ItemCount;
            int firstVisibleItemPosition = LayoutManager.FindFirstVisibleItemPosition();

            // An empty adapter never raises the event.
            if (totalItemCount == 0)
                return;
            
            // Example with the default of 8: 50 items, with the first visible at 35 and 7 on
            // screen, give 35 + 7 + 8 = 50, so the event fires. It fires again on each scroll
            // callback while this holds, and always fires when the list has at most 8 items.
            if (RemainingItemsToTriggerFetch >= totalItemCount || visibleItemCount + firstVisibleItemPosition + RemainingItemsToTriggerFetch >= totalItemCount)
            {
                LoadMoreEvent?.Invoke(this, null);
            }
        }
    }
}
