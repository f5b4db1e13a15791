/*
 * Request body carrying the current and new password under camel-case keys.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class ChangePasswordRequestData
    {
        [JsonProperty("currentPassword")]
        public string CurrentPassword { get; set; }

        [JsonProperty("newPassword")]
        public string NewPassword { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so callers must supply both passwords when
        /// creating it.
        /// </summary>
        public ChangePasswordRequestData(string currentPassword, string newPassword)
        {
            CurrentPassword = currentPassword;
            NewPassword = newPassword;
        }
    }
}
