/*
 * Launcher activity that shows the splash layout while MvvmCross starts up, and it also receives
 * deep links with the "talbetoapp" scheme. On creation it finishes when it is not the task root,
 * clears the launcher badge count, and handles any link in the intent. When app start is already
 * registered, it navigates to the decoded link at once. Otherwise it stores the raw link in
 * SharedAppSettings.DeepLinkPostLogin. MainApplication ties Setup to the core App.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using MvvmCross.Platforms.Android.Views;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

using Plugin.SecureStorage;
using Android.Gms.Common.Apis;
using Xamarin.Auth;
using System.Net;
using CyveVia.Core.Utils;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid
{
    [Activity(Label = "TalbeTo", MainLauncher = true, Icon = "@mipmap/ic_launcher", Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    [MvxActivityPresentation]
    [IntentFilter(new[] { Intent.ActionView },
       Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
       DataScheme = "talbetoapp", //app schema
       DataHost = "deeplink.example")]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {

            // Set during construction, so the value is already in place before OnCreate runs.
            ProtectedFileImplementation.StoragePassword = "ThePassword";
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // If another activity already roots this task, this extra splash instance closes
            // itself.
            if (!this.IsTaskRoot)
            {
                this.Finish();

            }

            XamarinShortcutBadger.ShortcutBadger.RemoveCount(this);
            // A resolvable IMvxAppStart shows that setup has finished, so navigation can run now.
            if (Mvx.IoCProvider.CanResolve<IMvxAppStart>())
            {
                if (Intent != null && Intent.Data != null)
                {
                    // The link is URL-decoded before it is passed to the navigation service.
                    var uri = WebUtility.UrlDecode(this.Intent.DataString);
                    Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(uri);
                }
            }
            else if (Intent != null && Intent.Data != null)
            {
                // The undecoded link is saved for use after login.
                SharedAppSettings.DeepLinkPostLogin = Intent.DataString;
            }
           
        }







        protected override void OnResume()
        {
            base.OnResume();
           
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

           
        }
    }

    /// <summary>
    /// Application entry point that makes MvvmCross run Setup together with the core App at
    /// startup.
    /// </summary>
    [Application]
    public class MainApplication : MvxAppCompatApplication<Setup, TalbeTo.Core.App>
    {
        public MainApplication() { }

        /// <summary>
        /// Xamarin.Android uses this constructor to wrap an existing Java instance.
        /// </summary>
        public MainApplication(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference,transfer)

        { }

        public override void OnTerminate()
        {
            base.OnTerminate();
           
           


        }
    }
}
