/*
 * Runs the login screen against LoginViewModel. On creation it binds the email and password
 * fields, the login button and the field error messages to the view model, sets the fonts, and
 * logs whether Google Play Services is usable. Facebook sign-in opens the Xamarin.Auth UI and, on
 * success, saves the account and passes its token and expiry to the view model before running its
 * completion command.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using TalbeTo.Core.ViewModels;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Android.Support.Design.Widget;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;
using Android.Gms.Common;
using TalbeTo.Core;
using Xamarin.Auth;
using TalbeTo.Core.Utils;
using System.Linq;
using Android.Content;

namespace TalbeTo.Droid.Views.Authentication
{
    [MvxActivityPresentation]
    [Activity(Label = "View for LoginViewModel")]
    public class LoginView : BaseActivity<LoginViewModel>
    {
        /// <summary>
        /// This layout supplies every view id looked up below.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.fragment_onboarding_login;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // AdjustPan and AdjustResize are two modes of one setting and cannot be combined,
            // so only AdjustResize is set.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            // InitControls looks views up by id, so it runs only after base.OnCreate.
            InitControls();
            InitFonts();
            IsPlayServicesAvailable();
        }

        private void InitControls()
        {

            var emailTextLayout = FindViewById<TextInputLayout>(Resource.Id.textInputEmailLogin);
            var passwordTextLayout = FindViewById<TextInputLayout>(Resource.Id.textInputPasswordLogin);
            var emailText = FindViewById<EditText>(Resource.Id.et_email_login);
            var passwordText = FindViewById<EditText>(Resource.Id.et_password_login);
            var loginButton = FindViewById<Button>(Resource.Id.btnLogIn_login);

            var set = this.CreateBindingSet<LoginView, LoginViewModel>();
            set.Bind(emailText).To(vm => vm.Username);
            set.Bind(passwordText).To(vm => vm.Password);
            set.Bind(loginButton).To(vm => vm.NextButtonCommand);
            // The button stays disabled while EnableButton is false, even though its command is
            // bound.
            set.Bind(loginButton).For(v => v.Enabled).To(vm => vm.EnableButton);
            // TextInputLayout.Error shows the bound message under the field, and a null value
            // clears it.
            set.Bind(emailTextLayout).For(v => v.Error).To(vm => vm.UsernameError);
            set.Bind(passwordTextLayout).For(v => v.Error).To(vm => vm.PasswordError);
            // None of the bindings above take effect until Apply is called.
            set.Apply();

            // Hints come from static LoginViewModel strings and are set directly rather than
            // bound, so they are set once.
            emailText.Hint = LoginViewModel.StringEmailAddress;
            passwordText.Hint = LoginViewModel.StringPassword;
        }

        void InitFonts()
        {
            SetMessageFonts(ViewConstants.Fonts.LatoBold, Resource.Id.forgotPassword_login,
            Resource.Id.tvSignUp_login, Resource.Id.btnLogIn_login);

            SetMessageFonts(ViewConstants.Fonts.LatoRegular, Resource.Id.et_email_login,
            Resource.Id.et_password_login);

            SetMessageFonts(ViewConstants.Fonts.LatoBlack, Resource.Id.txt_or_login);

        }

        /// <summary>
        /// This only logs the result; it neither prompts the user nor blocks login.
        /// </summary>
        public void IsPlayServicesAvailable()
        {
            string msg = "Google Services Availability Result : ";
            var availabilty = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            // Three outcomes are logged: success, a user-resolvable error with its description, or
            // an unsupported device.
            if (availabilty != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(availabilty))
                    msg += GoogleApiAvailability.Instance.GetErrorString(availabilty);
                else
                    msg += "This device is not supported";
            }
            else
                msg += "Google Play Services is available.";
            Logs.Write(msg);
        }

        private void SignInWithFacebookButtonAction(object sender, EventArgs e)
        {
            var account = AccountStore.Create().FindAccountsForService("Facebook").FirstOrDefault();

            var authenticator = SocialAuthenticationHelper.facebookAuthenticator;

            // The handler is attached on each call, before the authentication UI starts.
            authenticator.Completed += FacebookAuthCompleted;

            // GetUI returns an Intent for the authenticator's sign-in screen, which StartActivity
            // then shows.
            var intent = authenticator.GetUI(this);

            StartActivity(intent);
        }

        private void FacebookAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (e.IsAuthenticated)
            {
                // The account is stored under the "Facebook" service name, the same name used when
                // looking accounts up.
                AccountStore.Create().Save(e.Account, "Facebook");

                // The token and expiry are read from the account's "access_token" and "expires_in"
                // properties before the command runs, because the command runs with these values.
                ViewModel.socialAuthToken = e.Account.Properties["access_token"];
                ViewModel.socialAuthTokenExpiry = e.Account.Properties["expires_in"];
                ViewModel.CompleteFacebookAuthCommand.Execute();

            }
            // The activity finishes whether or not authentication succeeded.
            Finish();
        }
    }
}
