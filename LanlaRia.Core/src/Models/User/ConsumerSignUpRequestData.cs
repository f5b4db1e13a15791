using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    /// <summary>
    /// ConsumerSignUp request paramaters.
    /// </summary>
    public class ConsumerSignUpRequestData
    {
        ///<summary>
        /// User's first name.
        /// </summary>
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        ///<summary>
        /// User's last name.
        /// </summary>
        [JsonProperty("lastName")]
        public string LastName { get; set; }

        ///<summary>
        /// User's email address.
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }

        ///<summary>
        /// User's numeric phone number.
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        ///<summary>
        /// User's password new account password.
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; }

        ///<summary>
        /// Device information used to instantiate login.
        /// </summary>
        [JsonProperty("device")]
        public DeviceInformationData Device { get; set; }
    }
}
