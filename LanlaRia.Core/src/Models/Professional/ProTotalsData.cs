/*
 * Holds per-status counts of customers, tasks, invoices and quotes, read by Json.NET from a flat
 * object with one integer per camelCase key.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    /// <summary>
    /// Dashboard counters for a professional; a missing key reads as 0.
    /// </summary>
    public class ProTotalsData
    {
        /// <summary>
        /// A JSON null cannot go into a non-nullable int, so Json.NET throws instead of reading 0;
        /// this holds for every counter here.
        /// </summary>
        [JsonProperty("customerCount")]
        public int CustomerCount { get; set; }

        [JsonProperty("taskOpenCount")]
        public int TaskOpenCount { get; set; }

        [JsonProperty("taskDoneCount")]
        public int TaskDoneCount { get; set; }

        [JsonProperty("invoiceDraftCount")]
        public int InvoiceDraftCount { get; set; }

        /// <summary>
        /// The key reads "Send", not "Sent"; changing it would stop the value from binding.
        /// </summary>
        [JsonProperty("invoiceSendCount")]
        public int InvoiceSendCount { get; set; }

        [JsonProperty("invoicePaidCount")]
        public int InvoicePaidCount { get; set; }

        [JsonProperty("quoteReceivedCount")]
        public int QuoteReceivedCount { get; set; }

        [JsonProperty("quoteQuotedCount")]
        public int QuoteQuotedCount { get; set; }

        [JsonProperty("quoteAcceptedCount")]
        public int QuoteAcceptedCount { get; set; }

        [JsonProperty("quoteReceivedNotViewedCount")]
        public int QuoteReceivedNotViewedCount { get; set; }
    }
}
