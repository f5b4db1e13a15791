// Stand-in for the Facebook SDK (not served here): plain; no saved token and no sign-in screen, so no callback is made.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Xamarin.Facebook
{
    public interface IFacebookCallback
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }

        private class CallbackManager : ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data)
            {
                return false;
            }
        }
    }

    public class FacebookException : Java.Lang.Exception
    {
        public FacebookException(string message) : base(message)
        {
        }
    }

    public class AccessToken : Java.Lang.Object
    {
        public static AccessToken CurrentAccessToken { get; }

        public string Token { get; }

        public Java.Util.Date Expires { get; }

        public bool IsExpired { get; }
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginManager : Java.Lang.Object
    {
        public static LoginManager Instance { get; } = new LoginManager();

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
        }
    }

    public class LoginResult : Java.Lang.Object
    {
        public AccessToken AccessToken { get; }
    }
}
