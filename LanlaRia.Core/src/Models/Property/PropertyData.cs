/*
 * A property as the API sends it: user id and role, type, external media reference, value and
 * mortgage balance as strings, address, coordinates and avatar media.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class PropertyData
	{
        [JsonProperty("userId")]
		public string UserId { get; set; }

		[JsonProperty("propertyId")]
		public string PropertyId;

        [JsonProperty("role")]
		public string Role;

		[JsonProperty("propertyTypeId")]
		public string PropertyTypeId;

		[JsonProperty("externalMediaId")]
		public string ExternalMediaId;

		[JsonProperty("externalMediaType")]
		public string ExternalMediaType;

		[JsonProperty("estimatedValue")]
		public string EstimatedValue;

		[JsonProperty("mortgageBalance")]
		public string MortgageBalance;

		[JsonProperty("address")]
		public AddressData Address;

		[JsonProperty("coordinates")]
		public LocationData Coordinates;

        /// <summary>
        /// Starts as an empty SignedCookieUrl, so it is non-null unless JSON supplies null.
        /// </summary>
        [JsonProperty("avatarMedia")]
        public SignedCookieUrl AvatarMedia = new SignedCookieUrl();
    }
}
