/*
 * Sign-up request that extends AddressData, so the address members sit in the same object as the
 * names, credentials, business, category ids, phones, device and coordinates. Members marked
 * JsonIgnore hold form state that is never sent. One constructor is empty, for setting fields one
 * by one; the other fills most fields at once.
 */
namespace LanlaRia.Core.Models.User
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class SignUpRequestData : AddressData
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        /// <summary>
        /// A list despite the singular key, written as a JSON array of category id strings.
        /// </summary>
        [JsonProperty("categoryId")]
        public List<string> CategoryId { get; set; }

        [JsonProperty("providerTypeId")]
        public string ProviderTypeId { get; set; }

        [JsonProperty("primaryPhone")]
        public string PrimaryPhone { get; set; }

        [JsonProperty("primaryPhoneType")]
        public string PrimaryPhoneType { get; set; }

        [JsonProperty("otherPhone")]
        public string OtherPhone { get; set; }

        [JsonProperty("otherPhoneType")]
        public string OtherPhoneType { get; set; }

        [JsonProperty("device")]
        public DeviceInformationData Device { get; set; }

        [JsonProperty("coordinates")]
        public LocationData LocationData { get; set; }

        /// <summary>
        /// This member and the next three are JsonIgnore, so they stay local. StreetAddress is
        /// separate from the inherited Street that the constructor fills.
        /// </summary>
        [JsonIgnore]
        public List<Professional.CategoryData> ProCategories { get; set; }

        [JsonIgnore]
        public string StreetAddress { get; set; }

        [JsonIgnore]
        public AddressData UpdateAddress { get; set; }

        [JsonIgnore]
        public LocationData ChosenCoordinates { get; set; }

        public SignUpRequestData()
        {
        }
        /// <summary>
        /// Stores each argument as given, without checks, and keeps the list argument by reference
        /// rather than copying it. Device is not a parameter, so it stays null until set, as do the
        /// JsonIgnore members.
        /// </summary>
        public SignUpRequestData(string firstName, string lastName, string email,
            string password, string businessName, List<string> categoryId,
            string providerTypeId, string street, string city,
            string state, string zip, string countryCode,
            string primaryPhone, string primaryPhoneType, string otherPhone,
            string otherPhoneType, LocationData locationData)
        {
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Email = email;
            this.Password = password;
            this.BusinessName = businessName;
            this.CategoryId = categoryId;
            this.ProviderTypeId = providerTypeId;
            // Street through CountryCode are inherited from AddressData, not declared in this
            // class.
            this.Street = street;
            this.City = city;
            this.State = state;
            this.Zip = zip;
            this.CountryCode = countryCode;
            this.PrimaryPhone = primaryPhone;
            this.PrimaryPhoneType = primaryPhoneType;
            this.OtherPhone = otherPhone;
            this.OtherPhoneType = otherPhoneType;
            this.LocationData = locationData;
        }
    }
}
