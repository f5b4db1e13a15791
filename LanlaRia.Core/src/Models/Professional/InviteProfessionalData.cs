/*
 * Request body for inviting a professional: pro id, first and last name, business name, provider
 * type, email, phone and country code.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class InviteProfessionalData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        [JsonProperty("providerTypeId")]
        public string ProviderTypeId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// The property is PhoneNumber but the JSON key is phone.
        /// </summary>
        [JsonProperty("phone")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The country code travels apart from the phone text.
        /// </summary>
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
    }
}
