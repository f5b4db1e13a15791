/*
 * Response to removing a family contact: the user id under user.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
    public class RemoveFamilyContactResponseData
    {
        [JsonProperty(PropertyName = "user")]
        public string UserId { get; set; }
    }
}
