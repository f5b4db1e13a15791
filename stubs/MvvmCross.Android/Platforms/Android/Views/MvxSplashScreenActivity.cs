// Stand-in for MvvmCross Android (not served here): the application class that names the setup, and the launcher
// activity that runs it. Its OnCreate makes the setup; as on a phone, where the setup finishes off the UI thread, the
// setup is not done yet while the launcher's own OnCreate runs: it runs when the launcher resumes, then the app start
// shows the first view model and the launcher finishes.
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : Application
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication()
        {
            MvxAndroidSetupSingleton.RegisterSetupType(typeof(TMvxAndroidSetup));
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            MvxAndroidSetupSingleton.RegisterSetupType(typeof(TMvxAndroidSetup));
        }
    }

    public abstract class MvxAppCompatApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication<TMvxAndroidSetup, TApplication>
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAppCompatApplication()
        {
        }

        protected MvxAppCompatApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public abstract class MvxSplashScreenActivity : Activity
    {
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_resourceId);
            MvxAndroidSetupSingleton.EnsureSingletonAvailable();
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidSetupSingleton.EnsureSingletonAvailable().Initialize();
            var appStart = Mvx.IoCProvider.Resolve<IMvxAppStart>();
            if (!appStart.IsStarted)
            {
                appStart.Start();
            }
            Finish();
        }
    }
}
