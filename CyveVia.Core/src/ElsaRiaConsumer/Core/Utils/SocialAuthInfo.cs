/*
 * Carries a token and its expiry time, both held as plain strings.
 */
namespace ElsaRiaConsumer.Core.Utils
{
    public class SocialAuthInfo
    {
        public string token { get; set; }
        public string expiresOn { get; set; }
    }
}
