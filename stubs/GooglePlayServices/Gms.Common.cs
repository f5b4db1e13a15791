// Stand-in for Google Play services (not served here): plain; services report available, Google sign-in never succeeds.
using Android.App;
using Android.Content;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;

        public string ErrorMessage { get; }
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        public bool IsUserResolvableError(int errorCode)
        {
            return false;
        }

        public string GetErrorString(int errorCode)
        {
            return string.Empty;
        }
    }

    public class GooglePlayServicesRepairableException : Java.Lang.Exception
    {
    }

    public class GooglePlayServicesNotAvailableException : Java.Lang.Exception
    {
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    public abstract class GoogleApiClient : Java.Lang.Object
    {
        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder EnableAutoManage(Activity activity, IOnConnectionFailedListener listener)
            {
                return this;
            }

            public Builder AddApi(Api api, Java.Lang.Object options)
            {
                return this;
            }

            public GoogleApiClient Build()
            {
                return new Client();
            }
        }

        private class Client : GoogleApiClient
        {
        }
    }
}

namespace Android.Gms.Auth.Api
{
    public static class Auth
    {
        public static Android.Gms.Common.Apis.Api GOOGLE_SIGN_IN_API { get; } = new Android.Gms.Common.Apis.Api();

        public static Android.Gms.Auth.Api.SignIn.IGoogleSignInApi GoogleSignInApi { get; } = new Android.Gms.Auth.Api.SignIn.GoogleSignInApi();
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public interface IGoogleSignInApi
    {
        Intent GetSignInIntent(Android.Gms.Common.Apis.GoogleApiClient client);

        GoogleSignInResult GetSignInResultFromIntent(Intent data);
    }

    internal class GoogleSignInApi : Java.Lang.Object, IGoogleSignInApi
    {
        public Intent GetSignInIntent(Android.Gms.Common.Apis.GoogleApiClient client)
        {
            return new Intent();
        }

        public GoogleSignInResult GetSignInResultFromIntent(Intent data)
        {
            return new GoogleSignInResult();
        }
    }

    public class GoogleSignInResult : Java.Lang.Object
    {
        public bool IsSuccess { get; }

        public GoogleSignInAccount SignInAccount { get; }
    }

    public class GoogleSignInAccount : Java.Lang.Object
    {
        public string IdToken { get; }

        public string ServerAuthCode { get; }
    }

    public class GoogleSignInOptions : Java.Lang.Object
    {
        public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions();

        public class Builder : Java.Lang.Object
        {
            public Builder(GoogleSignInOptions options)
            {
            }

            public Builder RequestEmail()
            {
                return this;
            }

            public Builder RequestServerAuthCode(string serverClientId)
            {
                return this;
            }

            public GoogleSignInOptions Build()
            {
                return new GoogleSignInOptions();
            }
        }
    }
}
