/*
 * Chooses the row layout for an invoice service item. Rows whose invoice line has no task id get
 * the service layout, and the rest get the task layout. The layout id doubles as the view type,
 * which is why GetItemLayoutId returns its input.
 */
using Android.Support.V7.Widget;
using TalbeTo.Core.ViewModels.Invoices;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace TalbeTo.Droid.TemplateSelectors
{
	public class ServiceTemplateSelector : IMvxTemplateSelector
	{
		public int ItemTemplateId { get; set; }

		public int GetItemLayoutId(int fromViewType)
		{
			return fromViewType;
		}
		static int serviceTemplate = Resource.Layout.invoice_service;
		static int taskTemplate = Resource.Layout.invoice_service_task;

		public int GetItemViewType(object forItemObject)
		{
			var item = forItemObject as InvoiceServiceItem;

			return string.IsNullOrEmpty(item.InvoiceLineData.TaskId) ? serviceTemplate : taskTemplate;

		}
	}
}
