/*
 * Session token with its expiresOn value as a long, as returned inside consumer sign-up responses.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class AuthInfoData
    {
        [JsonProperty(PropertyName = "token")]
        public string AuthToken { set; get; }

        [JsonProperty(PropertyName = "expiresOn")]
        public long ExpiresOn { set; get; }
    }
}
