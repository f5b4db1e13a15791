/*
 * Adds endless-scroll paging to an MvxRecyclerView. A RecyclerViewOnScrollListener tied to the
 * layout manager raises LoadMoreEvent, and the handler runs the fetch command only when no earlier
 * fetch task is still running.
 */
using Android.Support.V7.Widget;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels;
using CyveVia.Droid.CustomControls;
using MvvmCross.ViewModels;
using System;
using System.Windows.Input;

namespace CyveVia.Droid.Utils
{
    public static class MvxRecyclerViewExtensions
    {
        public static void AddOnScrollFetchItemsListener(
            this MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView recyclerView,
            LinearLayoutManager linearLayoutManager,
            Func<MvxNotifyTask> fetchItemsTaskCompletionFunc,
            Func<ICommand> fetchItemsCommandFunc)
        {
            var recyclerViewOnScrollListener = new RecyclerViewOnScrollListener(linearLayoutManager);

            recyclerViewOnScrollListener.LoadMoreEvent += (object sender, EventArgs e) =>
            {
                // Both delegates are invoked on every event, so the current task and command are
                // read at that moment rather than captured once.
                var fetchMoreTaskCompletion = fetchItemsTaskCompletionFunc();
                // A null task, or one that has completed, allows a new fetch. A task that is still
                // running suppresses the fetch, so fetches do not overlap.
                if (fetchMoreTaskCompletion == null || !fetchMoreTaskCompletion.IsNotCompleted)
                {
                    fetchItemsCommandFunc().Execute(null);
                }

                return;
            };

            recyclerView.AddOnScrollListener(recyclerViewOnScrollListener);
        }
    }
}
