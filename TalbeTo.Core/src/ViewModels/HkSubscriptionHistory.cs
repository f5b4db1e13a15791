/*
 * Wraps one payment transaction for display. Id, date and price are recomputed on each read. The
 * date uses the current culture with a full month name, and the price formats Amount as currency
 * in ViewConstants.CultureInfo.
 */
using LanlaRia.Core.Models.Payment;
using CyveVia.Core.Constants;

namespace TalbeTo.Core.ViewModels
{
    public class HkSubscriptionHistory
    {
        public TransactionHistoryData Transaction { get; set; }
        public string SubscriptionHistoryId => Transaction.Id;
        public string SubscriptionDate => Transaction.CreatedAt.ToString("MMMM dd, yyyy");
        public string SubscriptionPrice => string.Format(ViewConstants.CultureInfo, "{0:C}", Transaction.Amount);
        public HkSubscriptionHistory(TransactionHistoryData transaction)
        {
            Transaction = transaction;
        }
    }
}
