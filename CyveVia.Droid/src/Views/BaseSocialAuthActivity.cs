/*
 * Adds Google and Facebook sign-in to an activity whose view model finishes the login. Setup wires
 * the two subclass-supplied buttons and builds an auto-managed Google client. Each button starts
 * its provider's flow, and the resulting token is stored on the view model before its Google or
 * Facebook completion command runs. Activity results are routed by request code: the Google code
 * goes to the Google handler and all other codes to the Facebook callback manager. Cancellations
 * and errors are shown as alert dialogs.
 */
using Android.App;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Views;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using static Android.Gms.Auth.Api.Auth;
using static Android.Gms.Common.Apis.GoogleApiClient;
using AndroidAppResult = Android.App.Result;
using AndroidIntent = Android.Content.Intent;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using CyveVia.Core;

namespace CyveVia.Droid.Views
{
    public abstract class BaseSocialAuthActivity<TViewModel> :
        BaseActivity<TViewModel>,
        global::Android.Gms.Common.Apis.GoogleApiClient.IOnConnectionFailedListener,
        global::Xamarin.Facebook.IFacebookCallback
        where TViewModel : BaseSocialAuthViewModel, IMvxViewModel
    {
        /// <summary>
        /// Tags the Google sign-in intent so OnActivityResult can tell its result from Facebook's.
        /// </summary>
        private const int RC_SIGN_IN = 9001;
        private ICallbackManager mCallbackManager;
        private GoogleApiClient mGoogleApiClient;

        protected abstract View GoogleLogin { get; }
        protected abstract string GoogleClientId { get; }
        protected abstract View FacebookLogin { get; }
        protected abstract List<string> FacebookScope { get; }

        /// <summary>
        /// base.OnCreate sets the content view first, so the buttons can be wired afterwards. The
        /// Play Services check only logs and never stops the setup that follows.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            IsPlayServicesAvailable();
            InitSocialAuthControls();
            GoogleSigninSetup();
        }

        private void InitSocialAuthControls()
        {
            FacebookLogin.Click += (sender, e) => SignInWithFacebookAction();
            GoogleLogin.Click += (sender, e) => SignInWithGoogleAction();
        }

        private void GoogleSigninSetup()
        {
            // Asks for the user's email and a server auth code for GoogleClientId.
            var gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                .RequestEmail()
                .RequestServerAuthCode(GoogleClientId)
                .Build();

            // EnableAutoManage ties the client's connection to this activity's lifecycle and
            // reports failures to OnConnectionFailed.
            mGoogleApiClient = new GoogleApiClient.Builder(this)
                .EnableAutoManage(this, this)
                .AddApi(Android.Gms.Auth.Api.Auth.GOOGLE_SIGN_IN_API, gso)
                .Build();
        }

        public void IsPlayServicesAvailable()
        {
            string tag = "Google Services Availability Result : ";
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            // Three outcomes are logged: available, a user-resolvable error with its description,
            // or unsupported.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    tag += GoogleApiAvailability.Instance.GetErrorString(resultCode);
                }
                else
                {
                    tag += "This device is not supported";
                }
            }
            else
            {
                tag += "Google Play Services is available.";
            }

            Logs.Write(tag, "CyveVia");
        }

        private void SignInWithGoogleAction()
        {
            AndroidIntent signInIntent = Android.Gms.Auth.Api.Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            StartActivityForResult(signInIntent, RC_SIGN_IN);
        }

        private void SignInWithFacebookAction()
        {
            // mCallbackManager is created only here, so OnFacebookResult relies on a Facebook
            // click having happened first.
            mCallbackManager = CallbackManagerFactory.Create();
            LoginManager.Instance.RegisterCallback(mCallbackManager, this);

            // A stored, unexpired token is reused directly and skips the Facebook login dialog.
            bool isLoggedIn = AccessToken.CurrentAccessToken != null && !AccessToken.CurrentAccessToken.IsExpired;

            if (isLoggedIn)
            {
                // Expires is a Java Date, so the expiry passed on is its milliseconds since the
                // epoch, as text.
                FacebookApiLogin(AccessToken.CurrentAccessToken.Token, AccessToken.CurrentAccessToken.Expires.Time.ToString());
            }
            else
            {
                LoginManager.Instance.LogInWithReadPermissions(this, FacebookScope);
            }
        }

        public void OnCancel()
        {
            new AlertDialog.Builder(this).SetTitle("Authentication cancelled").SetMessage("You didn't completed the authentication process").Show();
        }

        public void OnError(FacebookException error)
        {
            new AlertDialog.Builder(this).SetTitle("Login error").SetMessage(error.Message).Show();
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            var loginResult = result as LoginResult;
            FacebookApiLogin(loginResult.AccessToken.Token, loginResult.AccessToken.Expires.Time.ToString());
        }

        private void FacebookApiLogin(string token, string expiry)
        {
            // Token and expiry are placed on the view model before the command runs.
            ViewModel.socialAuthToken = token;
            ViewModel.socialAuthTokenExpiry = expiry;
            ViewModel.CompleteFacebookAuthCommand.Execute();
        }

        protected override void OnActivityResult(int requestCode, AndroidAppResult resultCode, AndroidIntent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any request code other than RC_SIGN_IN is treated as a Facebook result.
            if (requestCode == RC_SIGN_IN)
            {
                OnGoogleResult(requestCode, resultCode, data);
            }
            else
            {
                OnFacebookResult(requestCode, resultCode, data);
            }
        }

        private void OnGoogleResult(int requestCode, AndroidAppResult resultCode, AndroidIntent data)
        {
            var result = GoogleSignInApi.GetSignInResultFromIntent(data);
            if (result.IsSuccess)
            {
                // The ID token is used when present; otherwise the server auth code takes its
                // place in the same field.
                if (result.SignInAccount.IdToken != null)
                {
                    ViewModel.socialAuthToken = result.SignInAccount.IdToken;
                }
                else
                {
                    ViewModel.socialAuthToken = result.SignInAccount.ServerAuthCode;
                }

                ViewModel.CompleteGoogleAuthCommand.Execute();
            }
            else
            {
                // Every unsuccessful result, including a user cancel, shows the same login error.
                OnError("Unable to authenticate.");
            }
        }

        private void OnFacebookResult(int requestCode, AndroidAppResult resultCode, AndroidIntent data)
        {
            var responseCode = 0;
            // Maps the result to an int: -1 (Ok), 0 (Canceled) and 1 (FirstUser) keep their value,
            // and any other code, e.g. 2, becomes 0.
            switch ((int)resultCode)
            {
                case -1:
                    responseCode = -1;
                    break;
                case 0:
                    responseCode = 0;
                    break;
                case 1:
                    responseCode = 1;
                    break;
            }

            mCallbackManager.OnActivityResult(requestCode, responseCode, data);
        }

        /// <summary>
        /// Receives failures from the auto-managed Google client set up in GoogleSigninSetup.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            global::Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            alert.SetTitle("Connection error");
            alert.SetMessage(result.ErrorMessage);
            alert.Show();
        }

        /// <summary>
        /// Shows the same dialog as the FacebookException overload, for a plain message.
        /// </summary>
        public void OnError(string error)
        {
            new AlertDialog.Builder(this).SetTitle("Login error").SetMessage(error).Show();
        }
    }
}
