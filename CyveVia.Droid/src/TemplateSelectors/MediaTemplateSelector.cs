/*
 * Chooses the RecyclerView row layout for a media item. Items whose MediaMethod is CREATE get the
 * stream layout and every other item gets the URL layout. The chosen layout resource id also
 * serves as the view type, so GetItemLayoutId hands it back unchanged. Subclasses override the two
 * layout properties to reuse this choice with other layouts.
 */
using LanlaRia.Core.Models;
using CyveVia.Droid;
using CyveVia.Droid.TemplateSelectors;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CyveVia.Droid.TemplateSelectors
{
    public class MediaTemplateSelector : IMvxTemplateSelector
    {
        protected virtual int MediaFromUrl => Resource.Layout.list_item_media;

        protected virtual int MediaFromStream => Resource.Layout.list_item_media_stream;

        public int ItemTemplateId { get; set; }

        /// <summary>
        /// The view type from GetItemViewType is already a layout resource id, so no lookup is
        /// needed.
        /// </summary>
        public int GetItemLayoutId(int fromViewType) => fromViewType;

        public int GetItemViewType(object forItemObject)
        {
            // Any item that is not a MediaData makes this cast throw.
            switch (((MediaData)forItemObject).MediaMethod)
            {
                case MediaData.MediaDataMethod.CREATE:
                    return MediaFromStream;
                // Any method other than CREATE, including values added later, falls back to
                // the URL layout.
                case MediaData.MediaDataMethod.LOAD:
                default:
                    return MediaFromUrl;
            }
        }
    }
}
