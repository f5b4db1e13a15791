/*
 * Maps one payment transaction from JSON: its id and type, amount and currency code, masked card
 * and image URL, escrow status, merchant and customer, recurring flag, status text, refund link
 * and billing period. All three dates go through ElsaRiaDateTimeConverter.
 */
using System;
using Newtonsoft.Json;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Models.Payment
{
    public class TransactionHistoryData
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "transactionType")]
        public string TransactionType { get; set; }

        /// <summary>
        /// CreatedAt is non-nullable, so a missing key leaves default(DateTime) rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "createdAt")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Amount carries no currency of its own; pair it with CurrencyIsoCode when showing it.
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        [JsonProperty(PropertyName = "maskedNumber")]
        public string MaskedNumber { get; set; }

        [JsonProperty(PropertyName = "paymentMethodImageUrl")]
        public string PaymentMethodImageUrl { get; set; }

        [JsonProperty(PropertyName = "currencyIsoCode")]
        public string CurrencyIsoCode { get; set; }

        [JsonProperty(PropertyName = "escrowStatus")]
        public string EscrowStatus { get; set; }

        [JsonProperty(PropertyName = "merchantName")]
        public string MerchantName { get; set; }

        [JsonProperty(PropertyName = "customerId")]
        public string CustomerId { get; set; }

        /// <summary>
        /// Stays false when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "recurring")]
        public bool Recurring { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "responseText")]
        public string ResponseText { get; set; }

        [JsonProperty(PropertyName = "refundTransactionId")]
        public string RefundTransactionId { get; set; }

        /// <summary>
        /// The billing period dates are also non-nullable and keep default(DateTime) when absent,
        /// so check them before showing a period.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "billingPeriodStart")]
        public DateTime BillingPeriodStart { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "billingPeriodEnd")]
        public DateTime BillingPeriodEnd { get; set; }
    }
}
