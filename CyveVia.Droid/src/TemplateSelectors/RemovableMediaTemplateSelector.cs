/*
 * Keeps the base selector's CREATE versus other-method choice but swaps in the removable row
 * layouts for both cases.
 */
using CyveVia.Droid;
using CyveVia.Droid.TemplateSelectors;

namespace CyveVia.Droid.TemplateSelectors
{
    public class RemovableMediaTemplateSelector : MediaTemplateSelector
    {
        protected override int MediaFromUrl => Resource.Layout.list_item_removable_media;

        protected override int MediaFromStream => Resource.Layout.list_item_removable_media_stream;
    }
}
