/*
 * Sign-up entry screen with several sign-up options and a sign-in link. OnCreate sends taps on the
 * sign-in text to the view model's ShowSignInViewModelCommand and sets fonts. OnNewIntent
 * navigates to the URL-decoded data string of an incoming intent. Back finishes this activity and
 * the ones below it that share its affinity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid;
using CyveVia.Droid.Views;
using MvvmCross.Commands;
using CyveVia.Core.Constants;
using System.Net;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SignupLanding")]
    public class SignupLanding : BaseActivity<SignUpLandingViewModel>
    {
        private TextView signinLanding;
        protected override int LayoutResource => Resource.Layout.SignupLandingView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            signinLanding = FindViewById<TextView>(Resource.Id.signinLanding);
            signinLanding.Click += signinLandingClick;

            InitFonts();
        }

        private void InitFonts()
        {
            // regular
            SetMessageFonts(ViewConstants.Fonts.AvenirRoman,
                            Resource.Id.emailLanding,
                            Resource.Id.signinLanding,
                            Resource.Id.phoneLanding,
                            Resource.Id.socialLanding);
            // medium
            SetMessageFonts(ViewConstants.Fonts.AvenirMedium,
                            Resource.Id.signinLanding);
        }

        /// <summary>
        /// The click is handled by a named method rather than a lambda.
        /// </summary>
        private void signinLandingClick(object sender, EventArgs e)
        {
            this.ViewModel.ShowSignInViewModelCommand.Execute();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // If the navigation service is not registered yet, the incoming intent is ignored.
            if (!Mvx.IoCProvider.CanResolve<IMvxNavigationService>())
            {
                return;
            }

            // The intent's data string is URL-decoded before navigation; for example "tasks%2F12"
            // becomes "tasks/12".
            var pushUrlPath = WebUtility.UrlDecode(intent.DataString);
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(pushUrlPath);
        }

        /// <summary>
        /// FinishAffinity closes this activity and those below it with the same affinity, so back
        /// does not return to an earlier screen.
        /// </summary>
        public override void OnBackPressed()
        {
            this.FinishAffinity();
        }
    }
}
