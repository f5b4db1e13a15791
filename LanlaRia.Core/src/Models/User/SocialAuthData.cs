/*
 * Token data from a social sign-in, sent to the server with an optional lifetime and a secret. The
 * constructor copies the three values as given. A null ExpiresIn is written as JSON null by
 * default.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class SocialAuthData
    {
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "expiresIn")]
        public int? ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "secret")]
        public string Secret { get; set; }

        public SocialAuthData(string token, int? expiresIn, string secret)
        {
            this.Token = token;
            this.ExpiresIn = expiresIn;
            this.Secret = secret;
        }
    }
}
