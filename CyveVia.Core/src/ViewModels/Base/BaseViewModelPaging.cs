/*
 * Drives a list that loads in pages, using a cursor kept in PagingInfo.NextId. Refresh clears the
 * cursor and reloads, fetch-next runs only while a cursor exists, and UpdateViewItems adds each
 * page of results and stores the next cursor.
 */
using LanlaRia.Core.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System;

namespace CyveVia.Core.ViewModels.Base
{
    public class BaseViewModelPaging : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// An empty NextId means no further page, which CanPage checks.
        /// </summary>
        public PagingInfo PagingInfo = new PagingInfo() { FetchSize = 50, NextId = "" };

        public IMvxCommand RefreshItemsCommand { get; private set; }
        public IMvxCommand FetchNextPageCommand { get; private set; }

        public BaseViewModelPaging(Pager pager)
        {
            RefreshItemsCommand = new MvxCommand(() => RefreshItems(pager));

            FetchNextPageCommand = new MvxCommand(() =>
            {
                if (CanPage())
                {
                    pager.SetNextPageNotifier(MvxNotifyTask.Create(() => pager.GetLoadMethod()));
                }

            });
        }


        #region Paging Helpers

        private MvxNotifyTask RefreshItems(Pager pager)
        {
            // The cursor is cleared before reloading, so the UpdateViewItems call that follows
            // sees CanPage false and replaces the items instead of adding to them.
            this.PagingInfo.NextId = "";
            return pager.SetRefreshNotifier(MvxNotifyTask.Create(() => pager.GetLoadMethod(), null));
        }

        public bool CanPage()
        {
            return this.PagingInfo != null && !String.IsNullOrEmpty(PagingInfo.NextId);
        }

        public void UpdateViewItems<T>(MvxObservableCollection<T> items, List<T> newItems, string nextId)
        {
            // With no cursor, which is the case for the first page or a refresh, the old items are
            // dropped before the new ones are added.
            if (!this.CanPage())
            {
                items.Clear();
            }
            items.AddRange(newItems);
            // An empty or null nextId here stops further fetch-next calls.
            this.PagingInfo.NextId = nextId;
        }

        #endregion

    }
}
