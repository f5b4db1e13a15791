/*
 * Login request body with email, password and device details. The constructor stores its three
 * arguments as given, without checks, so nulls pass through. Under Json.NET's default settings
 * they are written as JSON null.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class LoginRequestData
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("device")]
        public DeviceInformationData Device { get; set; }

        public LoginRequestData(string email, string password, DeviceInformationData deviceInformation)
        {
            this.Email = email;
            this.Password = password;
            this.Device = deviceInformation;
        }
    }
}
