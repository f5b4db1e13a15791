/*
 * Holds one invoice as a consumer sees it, pairing the ElsaRiaInvoice with the business's name,
 * description and avatar media for JSON exchange.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class ElsaRiaConsumerInvoice
    {
        [JsonProperty("invoice")]
        public ElsaRiaInvoice Invoice { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Starts as an empty SignedResourceUrl, so a reply without an avatarMedia key leaves it
        /// non-null.
        /// </summary>
        [JsonProperty("avatarMedia")]
        public SignedResourceUrl ResourceUrl { get; set; } = new SignedResourceUrl();
    }
}
