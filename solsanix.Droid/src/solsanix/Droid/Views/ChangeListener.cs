/*
 * Keeps a recycler view's items anchored to the bottom while they all fit on screen, and
 * top-anchored once they overflow.
 */
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System;

namespace solsanix.Droid.Views
{
    internal class ChangeListener : Java.Lang.Object, View.IOnLayoutChangeListener
    {
        MvxRecyclerView _recyclerView;

        public ChangeListener(MvxRecyclerView recyclerView)
        {
            _recyclerView = recyclerView;
        }

        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Example: a scroll range of 800 with a height of 1200 fits, so StackFromEnd becomes
            // true; a range of 1500 sets it false. This assumes a LinearLayoutManager and is
            // rechecked on each layout change.
            var isContentLargerThanFrame = _recyclerView.ComputeVerticalScrollRange() > _recyclerView.Height;

            ((Android.Support.V7.Widget.LinearLayoutManager)_recyclerView.GetLayoutManager()).StackFromEnd = !isContentLargerThanFrame;
        }
    }
}
