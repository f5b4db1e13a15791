/*
 * A professional's profile: ids and provider types, business name, address and coordinates,
 * contact and extra info, accolades, promotion, profile type, share and avatar links, claim date,
 * status and licence number.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class ProfessionalData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("providerTypeIds")]
        public List<string> ProviderTypeIds { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        /// <summary>
        /// The property name is lower-case address, matching the JSON key.
        /// </summary>
        [JsonProperty("address")]
        public AddressData address { get; set; }

        [JsonProperty("coordinates")]
        public LocationData Coordinates { get; set; }

        [JsonProperty("contactInfo")]
        public ContactData ContactInfo { get; set; }

        [JsonProperty("additionalInfo")]
        public AdditionalData AdditionalInfo { get; set; }

        [JsonProperty("accolades")]
        public AccoladesData Accolades { get; set; }

        [JsonProperty("promotion")]
        public PromotionData Promotion { get; set; }

        [JsonProperty("profileType")]
        public string ProfileType { get; set; }

        [JsonProperty("shareURL")]
        public string ShareURL { get; set; }

        [JsonProperty("avatarURL")]
        public string AvatarURL { get; set; }

        /// <summary>
        /// Starts as an empty SignedCookieUrl, so a missing avatarMedia key leaves it non-null;
        /// AvatarURL is a separate plain string.
        /// </summary>
        [JsonProperty("avatarMedia")]
        public SignedCookieUrl AvatarMedia { get; set; } = new SignedCookieUrl();

        /// <summary>
        /// Kept as a raw string, unlike the dates that other models pass through
        /// ElsaRiaDateTimeConverter.
        /// </summary>
        [JsonProperty("claimDate")]
        public string ClaimDate { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("licenseNumber")]
        public string LicenseNumber { get; set; }
    }
}
