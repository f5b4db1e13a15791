/*
 * Binds one service line of an invoice: id, name, price and quantity forward to InvoiceLineData.
 * The price uses the same text round trip as the material line: ServicePrice writes "0.00" text,
 * and ServicePriceString parses it into InvoiceLineData.Price. The display totals recompute from
 * the quantity text and price on every read.
 */
using System;
using System.Globalization;
using LanlaRia.Core.Models.Invoice;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Invoices
{
	public class InvoiceServiceItem : MvxViewModel
	{
		private decimal _servicePrice;
		private string _servicePriceString;
		private bool _IsViewMode;

		public InvoiceLineData InvoiceLineData { get; set; }

		public string ServiceId
		{
			get
			{
				return InvoiceLineData.ProServiceId;
			}
			set
			{
				InvoiceLineData.ProServiceId = value;
			}
		}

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

		public string ServiceName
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

		public decimal ServicePrice
		{
			get
			{
				return InvoiceLineData.Price;
			}
			set
			{
				_servicePrice = value;
				// Setting 12.5 stores the text "12.50", which parses back to a Price of 12.50.
				ServicePriceString = value.ToString("0.00", CultureInfo.InvariantCulture);
				RaisePropertyChanged(() => ServicePrice);
			}
		}

		public string ServicePriceString
		{
			get
			{
				return _servicePriceString;
			}
			set
			{
				_servicePriceString = value;
				if (string.IsNullOrEmpty(_servicePriceString) ||
					(_servicePriceString == "."))
				{
					InvoiceLineData.Price = decimal.Zero;
				}
				else
				{
					decimal price;
					// Text that fails to parse, such as "-" or "1.2.3", leaves the price at 0.
					decimal.TryParse(_servicePriceString, NumberStyles.Number, CultureInfo.InvariantCulture, out price);
					InvoiceLineData.Price = price;
				}

				RaisePropertyChanged(() => ServicePriceString);
			}
		}



		public string ServiceQuantity
		{
			get
			{
				// An empty quantity reads as "1" but stays empty in the data, so totals use 1
				// until a quantity is set.
				return string.IsNullOrEmpty(InvoiceLineData.Quantity) ? "1" : InvoiceLineData.Quantity;
			}
			set
			{
				InvoiceLineData.Quantity = value;
			}
		}

		public bool IsViewMode { get => _IsViewMode; set => _IsViewMode = value; }

		public string ServiceQuantityAndPrice
		{
			get
			{
				// For example, "2 x $12.50", with the currency part in ViewConstants.CultureInfo.
				return ServiceQuantity + " x " + string.Format(ViewConstants.CultureInfo, "{0:C}", ServicePrice);
			}
		}

		public decimal ServiceTotal
		{
			get
			{
				// Quantity is parsed with invariant culture on every read, so "2" with 12.50 gives
				// 25.00. A non-numeric quantity gives 0.
				decimal quantity;
				decimal.TryParse(ServiceQuantity, NumberStyles.Number, CultureInfo.InvariantCulture, out quantity);
				return quantity * ServicePrice;
			}
		}

		public string ServiceTotalFormatted
		{
			get
			{
				decimal quantity;
				// Same arithmetic as ServiceTotal, but printed with "$" and invariant "0.00". For
				// example, quantity "3" at 4.20 gives "$12.60".
				decimal.TryParse(ServiceQuantity, NumberStyles.Number, CultureInfo.InvariantCulture, out quantity);
				decimal ServiceTotal = quantity * ServicePrice;
				return "$" + ServiceTotal.ToString("0.00", CultureInfo.InvariantCulture);
			}

		}

		public string TaskTotalFormatted
		{
			get
			{
				// Shows the unit price only, ignoring quantity.
				return "$" + ServicePrice.ToString("0.00", CultureInfo.InvariantCulture);
			}

		}

		public InvoiceServiceItem()
		{
			// A fresh line here keeps the forwarding properties from hitting null.
			InvoiceLineData = new InvoiceLineData();
		}

	}
}
