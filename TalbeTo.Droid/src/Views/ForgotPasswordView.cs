/*
 * Shows the forgot-password screen with the view_forgot_password layout; both overrides only call
 * the base implementations.
 */
using Android.App;
using Android.Content.PM;
using TalbeTo.Core.ViewModels;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
	[MvxActivityPresentation, Activity(Label = "ForgotPasswordView")]
    public class ForgotPasswordView : BaseActivity<ForgotPasswordViewModel>
    {
        protected override int LayoutResource => Resource.Layout.view_forgot_password;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
    }
}
