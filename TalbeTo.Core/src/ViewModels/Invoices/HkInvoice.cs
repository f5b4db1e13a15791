/*
 * Wraps an ElsaRiaInvoice with its lines, customer, task and service for display. Name,
 * Description and Total forward straight to the wrapped invoice, so they need Invoice to be set.
 * The badge properties turn the invoice's send date, paid date and payment type into a badge key.
 * Delete hands the object to its delete command.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.User;
using TalbeTo.Core.ViewModels.Services;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.Constants;
using MvvmCross.Commands;

namespace TalbeTo.Core.ViewModels.Invoices
{
	public class HkInvoice
	{
		public ElsaRiaInvoice Invoice { get; set; }
		public List<InvoiceLineData> InvoiceLineData { get; set; }
		public ProCustomerData ProCustomer { get; set; }
		public HkTask Task { get; set; }
		public HkService ProService { get; set; }
		public MvxAsyncCommand<HkInvoice> DeleteCommand { get; set; }

		/// <summary>
		/// Reading or writing this, Description or Total throws NullReferenceException while
		/// Invoice is null.
		/// </summary>
		public string Name
		{
			set
			{
				Invoice.CustomerName = value;
			}
			get
			{
				return Invoice.CustomerName;
			}
		}

		public string Description
		{
			set
			{
				Invoice.InvoiceLineDescription = value;
			}
			get
			{
				return Invoice.InvoiceLineDescription;
			}
		}

		public decimal Total
		{
			set
			{
				Invoice.Total = value;
			}
			get
			{
				return Invoice.Total;
			}
		}
		public string TotalFormatted
		{
			get
			{
				// Currency format follows ViewConstants.CultureInfo, not the device culture.
				return string.Format(ViewConstants.CultureInfo, "{0:C}", Invoice.Total);
			}
		}

		public string Date
		{
			get
			{
				return string.Format("{0:dd/MM/yy}", Invoice.LastUpdated);
			}
		}

		/// <summary>
		/// Leaves Invoice null. Set Invoice before reading any forwarding property.
		/// </summary>
		public HkInvoice()
		{

		}


		/// <summary>
		/// Starts a new, unsaved invoice that holds only the pro id.
		/// </summary>
		public HkInvoice(string proId)
		{
			Invoice = new ElsaRiaInvoice();
			Invoice.ProId = proId;
		}

		public HkInvoice(ElsaRiaInvoice elsaRiaInvoice, MvxAsyncCommand<HkInvoice> deleteCommand)
		{
			Invoice = elsaRiaInvoice;
			DeleteCommand = deleteCommand;
		}

		/// <summary>
		/// The list passes false, so paid invoices there always show the generic paid badge.
		/// </summary>
		public string InvoiceListBadgeString
		{
			get
			{
				return ReturnPaymentTypeBadge(false);
			}
		}

		public string InvoiceBadgeString
		{
			get
			{
				return ReturnPaymentTypeBadge(true);
			}
		}

		/// <summary>
		/// An invoice with no id gets an empty string. No dates gives draft, and sent-but-unpaid
		/// gives sent. Both dates give a paid badge, made specific to the method only when
		/// ConsiderPaidBy is true and PaymentType is one of the three known strings. Paid but never
		/// sent gives an empty string, so a cash payment on an unsent invoice shows no badge.
		/// </summary>
		private string ReturnPaymentTypeBadge(bool ConsiderPaidBy)
		{
			if (string.IsNullOrEmpty(Invoice.InvoiceId)) { return string.Empty; }

			if (!Invoice.PaidDate.HasValue && !Invoice.SendDate.HasValue)
			{
				return "invoice_draft_badge";
			}
			else if (Invoice.SendDate.HasValue && !Invoice.PaidDate.HasValue)
			{
				return "invoice_sent_badge";
			}
			else if (Invoice.PaidDate.HasValue && Invoice.SendDate.HasValue)
			{
				if (Invoice.PaymentType != null)
				{
					if (ConsiderPaidBy)
					{
						switch (Invoice.PaymentType)
						{
							case "CASH":
								return "paid_cash_badge";
							case "CREDIT CARD":
								return "paid_cc_badge";
							case "CHEQUE":
								return "paid_check_badge";
						}
					}
				}
				return "invoice_paid_badge";
			}
			else
			{
				return string.Empty;
			}
		}

		public void Delete()
		{
			// Does nothing when no delete command was given.
			DeleteCommand?.Execute(this);
		}

	}

}
