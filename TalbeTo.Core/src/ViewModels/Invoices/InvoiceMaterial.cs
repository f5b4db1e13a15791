/*
 * Binds one material line of an invoice. Id, name and price forward to the InvoiceLineData created
 * in the constructor. The price lives in two linked forms: MaterialPrice writes formatted text
 * into MaterialPriceString, and that setter parses the text back into InvoiceLineData.Price.
 * MaterialPrice therefore always reads the parsed value of the current text.
 */
using System;
using System.Globalization;
using LanlaRia.Core.Models.Invoice;
using TalbeTo.Core.ViewModels.Services;
using CyveVia.Core.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Invoices
{
	public class InvoiceMaterial : MvxViewModel
	{
		private decimal _materialPrice;
		private string _materialPriceString;
		private bool _IsViewMode;

		public InvoiceLineData InvoiceLineData { get; set; }

		public string InvoiceLineId
		{
			get
			{
				return InvoiceLineData.InvoiceLineId;
			}
			set
			{
				InvoiceLineData.InvoiceLineId = value;
			}
		}

		public string InvoiceId
		{
			get
			{
				return InvoiceLineData.InvoiceId;
			}
			set
			{
				InvoiceLineData.InvoiceId = value;
			}
		}

		public string MaterialName
		{
			get
			{
				return InvoiceLineData.Description;
			}
			set
			{
				InvoiceLineData.Description = value;
			}
		}

		/// <summary>
		/// Round trip example: setting 7.5 stores the text "7.50", which parses back to a Price of
		/// 7.50.
		/// </summary>
		public decimal MaterialPrice
		{
			get
			{
				return InvoiceLineData.Price;
			}
			set
			{
				_materialPrice = value;
				MaterialPriceString = value.ToString("0.00", CultureInfo.InvariantCulture);
				RaisePropertyChanged(() => MaterialPrice);
			}
		}

		public string MaterialPriceString
		{
			get
			{
				return _materialPriceString;
			}
			set
			{
				_materialPriceString = value;
				// An empty string or a lone "." counts as zero, so partial typing doesn't throw.
				// Other text is parsed with invariant culture, and input such as "-" or "1.2.3"
				// also counts as zero.
				if (string.IsNullOrEmpty(_materialPriceString) ||
					(_materialPriceString == "."))
				{
					InvoiceLineData.Price = decimal.Zero;
				}
				else
				{
					decimal price;
					decimal.TryParse(_materialPriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out price);
					InvoiceLineData.Price = price;
				}

				// Typing notifies only MaterialPriceString, not MaterialPrice or
				// MaterialTotalFormatted.
				RaisePropertyChanged(() => MaterialPriceString);
			}
		}

		public string MaterialTotalFormatted
		{
			get
			{
				// Uses the currency format of ViewConstants.CultureInfo, while the editable text
				// is always invariant "0.00".
				return string.Format(ViewConstants.CultureInfo, "{0:C}", MaterialPrice);
			}

		}

		public bool IsViewMode
		{
			get
			{
				return _IsViewMode;
			}

			// Plain storage that raises no change notification.
			set
			{
				_IsViewMode = value;
			}
		}

		public MvxAsyncCommand<InvoiceMaterial> DeleteInvoiceMaterialCommand { get; set; }

		public InvoiceMaterial()
		{
			// A fresh line here keeps the forwarding properties from hitting null.
			InvoiceLineData = new InvoiceLineData();
		}

		public void DeleteInvoiceMaterial()
		{
			// Does nothing when no delete command is attached.
			DeleteInvoiceMaterialCommand?.Execute(this);
		}

	}
}
