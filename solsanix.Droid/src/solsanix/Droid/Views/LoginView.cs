/*
 * Activity that hands the LoginView layout to BaseView through LayoutResource; OnCreate adds
 * nothing beyond the base setup.
 */
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace solsanix.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "LoginView")]
    public class LoginView : BaseView
    {
        protected override int LayoutResource => Resource.Layout.LoginView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

    }
}
