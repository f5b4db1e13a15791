/*
 * Holds a shared static Xamarin.Auth OAuth2 authenticator for the social login dialog, created
 * once with its client id, scopes, authorize URL and redirect URL. It also defines a small
 * token/expiry holder.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Xamarin.Auth;

namespace TalbeTo.Core.Utils
{
    public class SocialAuthenticationHelper
    {
        /// <summary>
        /// Static, so every caller shares one authenticator instance and its event handlers.
        /// </summary>
        public static OAuth2Authenticator facebookAuthenticator = new OAuth2Authenticator(
            "YOUR_FACEBOOK_APP_ID",
            "public_profile, email",
            new Uri("https://www.facebook.com/v2.11/dialog/oauth"),
            new Uri("http://www.facebook.com/connect/login_success.html"));
    }

    /// <summary>
    /// Plain holder for a token string and its expiry, both kept as strings.
    /// </summary>
    class SocialAuthInfo
    {
        public string token { get; set; }
        public string expiresOn { get; set; }
    }

}
