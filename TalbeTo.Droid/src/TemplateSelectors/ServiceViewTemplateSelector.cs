/*
 * Picks between two invoice-view row layouts by whether the item's invoice line carries a task id.
 * A null or empty id means a plain service row.
 */
using TalbeTo.Core.ViewModels.Invoices;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace TalbeTo.Droid.TemplateSelectors
{
	public class ServiceViewTemplateSelector : IMvxTemplateSelector
	{
		public int ItemTemplateId { get; set; }

		/// <summary>
		/// View types are the layout ids themselves, so no lookup is needed.
		/// </summary>
		public int GetItemLayoutId(int fromViewType)
		{
			return fromViewType;
		}

		static int serviceTemplate = Resource.Layout.custom_invoice_view_service;
		static int taskTemplate = Resource.Layout.custom_invoice_view_service_task;
		public int GetItemViewType(object forItemObject)
		{
			var item = forItemObject as InvoiceServiceItem;

			if (string.IsNullOrEmpty(item.InvoiceLineData.TaskId))
			{
				return serviceTemplate;
			}

			return taskTemplate;
		}
	}
}
