/*
 * Links a professional to one employee account by pro id, email and user id, each read from JSON
 * as text.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class AdminEmployeeData
    {
        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }
    }
}
