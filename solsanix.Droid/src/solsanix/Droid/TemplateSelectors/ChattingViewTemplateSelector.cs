/*
 * Maps chat message view-model types to RecyclerView item layouts. GetItemViewType looks up the
 * item's runtime type and returns the layout resource id itself as the view type. GetItemLayoutId
 * hands that number straight back, so the view type and the layout id are the same value.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace solsanix.Droid.TemplateSelectors
{
    public class ChattingViewTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        /// <summary>
        /// Keys are exact runtime types, so a subclass of one of these message types is not
        /// matched.
        /// </summary>
        readonly Dictionary<Type, int> _itemsTypeDictionary = new Dictionary<Type, int>
        {
            [typeof(jalretor.Core.ViewModels.Messages.IncomingUserMessage)] = Resource.Layout.chattingview_item_incoming_usermessage,
            [typeof(jalretor.Core.ViewModels.Messages.IncomingFileMessage)] = Resource.Layout.chattingview_item_incoming_filemessage,
            [typeof(jalretor.Core.ViewModels.Messages.IncomingUrlPreviewMessage)] = Resource.Layout.chattingview_item_incoming_urlpreviewmessage,
            [typeof(jalretor.Core.ViewModels.Messages.OutgoingUserMessage)] = Resource.Layout.chattingview_item_outgoing_usermessage,
            [typeof(jalretor.Core.ViewModels.Messages.OutgoingFileMessage)] = Resource.Layout.chattingview_item_outgoing_filemessage,
            [typeof(jalretor.Core.ViewModels.Messages.OutgoingUrlPreviewMessage)] = Resource.Layout.chattingview_item_outgoing_urlpreviewmessage,
        };

        public int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }

        public int GetItemViewType(object forItemObject)
        {
            // An item whose type is not a key throws KeyNotFoundException from the dictionary
            // indexer.
            return this._itemsTypeDictionary[forItemObject.GetType()];
        }
    }
}
