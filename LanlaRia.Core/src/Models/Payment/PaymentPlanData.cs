/*
 * A subscription plan with id, name, price and currency symbol; GetPaymentPlanType maps the id
 * onto the PaymentPlanType enum.
 */
using System;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentPlanData
    {
        [AliasAs("id")]
        public string Id { get; set; }

        [AliasAs("name")]
        public string Name { get; set; }

        [AliasAs("price")]
        public decimal Price { get; set; }

        [AliasAs("currencySymbol")]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// Checks the FREEMIUM name first, then parses Id as an enum name with case-sensitive
        /// Enum.Parse, which throws on null or unmatched text.
        /// </summary>
        public PaymentPlanType GetPaymentPlanType()
        {
            if (PaymentPlanType.FREEMIUM.ToString().Equals(Id))
            {
                return PaymentPlanType.FREEMIUM;
            }
            return (PaymentPlanType)Enum.Parse(typeof(PaymentPlanType), Id);
        }
    }
}
