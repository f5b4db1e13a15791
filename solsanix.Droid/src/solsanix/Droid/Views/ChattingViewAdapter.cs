/*
 * Scroll listener for the chat list that asks for older messages near the end of the loaded items.
 * It also resets the new-message state when the list stops at the bottom. The file also defines an
 * adapter observer whose overrides only call the base.
 */
using System;
using System.Windows.Input;
using Android.Text;
using Android.Views;
using Android.Widget;
using jalretor.Core.Constants;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Support.V7.Widget;

namespace solsanix.Droid.Views
{
    public class ChattingRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        LinearLayoutManager LayoutManager;

        public delegate void LoadMoreEventHandler(object sender, EventArgs e);

        public ICommand FetchCommand { get; set; }
        public ICommand ResetNewMessageCommand { get; set; }

        public bool IsLoading { get; set; }

        public ChattingRecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            // Zero deltas, such as the call RecyclerView makes after a layout pass, are ignored.
            if (dx == 0 && dy == 0)
            {
                return;
            }
            base.OnScrolled(recyclerView, dx, dy);

            // A negative dy is the scroll direction that moves toward higher positions in the
            // reversed list.
            if (dy < 0)
            {
                var lastVisibleItem = this.LayoutManager.FindLastVisibleItemPosition();
                // A fetch happens when the last visible item is within 10 of the end. With 50
                // items, a last visible position of 40 triggers it and 39 does not. IsLoading
                // blocks repeat fetches.
                if (!this.IsLoading && lastVisibleItem >= recyclerView.GetAdapter().ItemCount - 10)
                {
                    FetchCommand?.Execute(null);
                }
            }
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);

            if (newState == RecyclerView.ScrollStateIdle) {
                // CanScrollVertically(1) returning false means no further downward scroll is
                // possible.
                if (!recyclerView.CanScrollVertically (1)) {
                    // This means recyclerview is on bottom.
                    this.ResetNewMessageCommand?.Execute (null);
                }
            }
        }
    }

    class CustomObserver : RecyclerView.AdapterDataObserver
    {
        public override void OnItemRangeChanged(int positionStart, int itemCount)
        {
            base.OnItemRangeChanged(positionStart, itemCount);
        }

        public override void OnChanged()
        {
            base.OnChanged();
        }

        public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
        {
            base.OnItemRangeMoved(fromPosition, toPosition, itemCount);
        }

        public override void OnItemRangeInserted(int positionStart, int itemCount)
        {
            base.OnItemRangeInserted(positionStart, itemCount);
        }
    }
}
