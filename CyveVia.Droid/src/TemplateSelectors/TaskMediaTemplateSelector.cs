/*
 * Keeps the base selector's choice between stream and URL rows, and substitutes the task media
 * layouts in both cases.
 */
using LanlaRia.Core.Models;
using CyveVia.Droid;
using CyveVia.Droid.TemplateSelectors;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace CyveVia.Droid.TemplateSelectors
{
    public class TaskMediaTemplateSelector : MediaTemplateSelector
    {
        protected override int MediaFromUrl => Resource.Layout.task_media_item;

        protected override int MediaFromStream => Resource.Layout.task_media_stream_item;
    }
}
