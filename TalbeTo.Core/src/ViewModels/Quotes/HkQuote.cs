/*
 * Wraps one quote record as a list row, exposing the owner name, task name, status and viewed and
 * customer flags straight from the wrapped object, so the setters write through to it. The display
 * date and the badge key are worked out again from the status on every read. Swipe actions are not
 * handled here: each action method passes the row itself to a command supplied by the owning list,
 * and a command left null turns that action into a no-op.
 */
using System.Collections.Generic;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Models.Quotes;
using CyveVia.Core.ViewModels.Base;
using TalbeTo.Core.Constants;
using TalbeTo.Core.ViewModels.Interfaces;

using MvvmCross.Commands;

namespace TalbeTo.Core.ViewModels.Quotes
{
    /// <summary>
    /// Row model for one quote in the list. It wraps ElsaRiaQuote and hands swipe, undo and delete
    /// actions to commands supplied by the owning list.
    /// </summary>
    public class HkQuote : IUndoActionModelInterface
    {
        public ElsaRiaQuote ElsaRiaQuote { get; set; }
        public MvxAsyncCommand<HkQuote> DeleteCommand { get; set; }
        public MvxAsyncCommand<HkQuote> RemoveItemCommand { get; set; }
        public MvxAsyncCommand<HkQuote> UndoRemoveItemCommand { get; set; }
        public MvxAsyncCommand<HkQuote> UpdateServerCommand { get; set; }
        public string SnackMessage => "Quote deleted";
        public bool UpdateToServer { get; set; }

        public string Name
        {
            // Null, empty or whitespace-only owner names read back as an empty string, so "  "
            // gives "".
            get { return string.IsNullOrWhiteSpace(ElsaRiaQuote.Task.RelatedInfo.OwnerName) ? string.Empty : ElsaRiaQuote.Task.RelatedInfo.OwnerName; }
            set { ElsaRiaQuote.Task.RelatedInfo.OwnerName = value; }
        }

        public string Description
        {
            get { return ElsaRiaQuote.Task.Name; }
            set { ElsaRiaQuote.Task.Name = value; }
        }

        public string Date
        {
            get
            {
                // Only QUOTED uses the sent date; REQUESTED, ACCEPTED and any other status show
                // the requested date, all formatted as dd/MM/yy.
                switch (QuoteStatus)
                {
                    case "REQUESTED":
                        return string.Format("{0:dd/MM/yy}", ElsaRiaQuote.Quote.QuoteRequested);
                    case "QUOTED":
                        return string.Format("{0:dd/MM/yy}", ElsaRiaQuote.Quote.QuoteSend);
                    case "ACCEPTED":
                        return string.Format("{0:dd/MM/yy}", ElsaRiaQuote.Quote.QuoteRequested);
                    default:
                        return string.Format("{0:dd/MM/yy}", ElsaRiaQuote.Quote.QuoteRequested);
                }
            }
        }

        public string QuoteStatus
        {
            get { return ElsaRiaQuote.Quote.Status; }
            set { ElsaRiaQuote.Quote.Status = value; }
        }

        public string AvatarUrl { get; set; }
        public string ErrorUrl { get; set; }
        public string LoadingUrl { get; set; }
       

        public bool IsViewed => ElsaRiaQuote.Quote.Viewed;
        public bool IsNotViewed => !ElsaRiaQuote.Quote.Viewed;
        public bool IsCustomer => ElsaRiaQuote.Task.RelatedInfo.OwnerIsExistingCustomer;

        public List<ITransformation> CircleTransform { get; set; }
        


        /// <summary>
        /// Only the delete command is required; the others default to null, which makes RemoveItem,
        /// UndoRemoveItem and UpdateServer do nothing for this row.
        /// </summary>
        public HkQuote(ElsaRiaQuote elsaRiaQuote, MvxAsyncCommand<HkQuote> deleteCommand, MvxAsyncCommand<HkQuote> removeItemCommand = null, MvxAsyncCommand<HkQuote> undoRemoveItemCommand = null, MvxAsyncCommand<HkQuote> updateServerCommand = null)
        {
            ElsaRiaQuote = elsaRiaQuote;
            CircleTransform = new List<ITransformation>() { new CircleTransformation() };
            // ErrorUrl is assigned before AvatarUrl because an empty or whitespace media URL falls
            // back to it.
            ErrorUrl = ViewConstants.AvatarLoadingUrl;
            AvatarUrl = string.IsNullOrWhiteSpace(ElsaRiaQuote.Task.RelatedInfo.OwnerAvatarMedia.Url) ? ErrorUrl : ElsaRiaQuote.Task.RelatedInfo.OwnerAvatarMedia.Url;
            LoadingUrl = ViewConstants.AvatarLoadingUrl;
            DeleteCommand = deleteCommand;
            UndoRemoveItemCommand = undoRemoveItemCommand;
            UpdateServerCommand = updateServerCommand;
            RemoveItemCommand = removeItemCommand;
        }

        public void Delete()
        {
            // Execute is the ICommand entry point, so the command's async work is not awaited
            // here, and callers get control back before it finishes.
            DeleteCommand?.Execute(this);
        }

        public void RemoveItem()
        {
            RemoveItemCommand?.Execute(this);
        }

        public void UndoRemoveItem()
        {
            UndoRemoveItemCommand?.Execute(this);
        }

        public void UpdateServer()
        {
            UpdateServerCommand?.Execute(this);
        }

        /// <summary>
        /// DECLINED takes priority over customer status; otherwise existing customers get the
        /// customer badge key and everyone else gets the prospect key.
        /// </summary>
        public  string QuoteBadgeString => (QuoteStatus == "DECLINED" ? "quote_declined_badge" : IsCustomer ? "quote_customer_badge" : "quote_prospect_badge");
    }
}
