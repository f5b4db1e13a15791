/*
 * Reply wrapping the invite details and an "isNew" flag, which is kept as a string.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class InviteUserResponseData
    {
        [JsonProperty(PropertyName = "invite")]
        public InviteUserData Invite { get; set; }

        [JsonProperty(PropertyName = "isNew")]
        public string IsNewUser { get; set; }
    }
}
