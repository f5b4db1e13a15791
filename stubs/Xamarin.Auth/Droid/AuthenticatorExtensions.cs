// Stand-in for Xamarin.Auth's Android part (not served here): plain; the sign-in screen is an empty intent.
using Android.Content;

namespace Xamarin.Auth
{
    public static class AuthenticatorExtensions
    {
        public static Intent GetUI(this OAuth2Authenticator authenticator, Context context)
        {
            return new Intent();
        }
    }
}
