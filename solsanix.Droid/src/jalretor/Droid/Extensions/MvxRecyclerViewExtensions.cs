/*
 * Attaches a scroll listener to a recycler view that executes a fetch command when the list nears
 * its end, unless the previous fetch is still running.
 */
using System;
using Android.Support.V7.Widget;
using jalretor.Droid.Controls;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.ViewModels;

namespace jalretor.Droid.Extensions
{
    public static class MvxRecyclerViewExtensions
    {
        public static void AddOnScrollFetchItemsListener(this MvxRecyclerView recyclerView, LinearLayoutManager linearLayoutManager,
                                                         Func<MvxNotifyTask> fetchItemsTaskCompletionFunc, Func<System.Windows.Input.ICommand> fetchItemsCommandFunc)
        {
            var loadMoreListener = new RecyclerViewOnScrollListener(linearLayoutManager);
            loadMoreListener.LoadMoreEvent += (sender, e) =>
            {
                var fetchItemsTask = fetchItemsTaskCompletionFunc();
                // The task is read fresh on each event; only a null or finished task allows a new
                // fetch, so repeated scroll events don't start overlapping requests.
                if (fetchItemsTask == null || !fetchItemsTask.IsNotCompleted)
                {
                    fetchItemsCommandFunc().Execute(null);
                }
            };
            recyclerView.AddOnScrollListener(loadMoreListener);
        }
    }
    }
