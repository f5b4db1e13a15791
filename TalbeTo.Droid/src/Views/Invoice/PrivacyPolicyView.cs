/*
 * Sets up a WebView for the privacy policy, with JavaScript and DOM storage turned on and a
 * CustomWebViewClient attached. A progress bar follows the view model's IsBusy flag through a
 * binding, and right after the binding is applied the flag is set to false. No page is loaded in
 * this class.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;
using Xamarin.Auth;
using MvvmCross.Binding.BindingContext;
using View = Android.Views.View;

namespace TalbeTo.Droid.Views.Invoice
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentation]
    [Activity(Label = "Privacy Policy", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    internal class PrivacyPolicyView : BaseActivity<PrivacyPolicyViewModel>
    {
        WebView _pdfWebView;

        protected override int LayoutResource 
            {
            get
            {
                return Resource.Layout.PrivacyPolicy;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _pdfWebView = FindViewById<WebView>(Resource.Id.webview_pdf);
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.Pd_indeterminate);

            WebSettings settings = _pdfWebView.Settings;
            settings.JavaScriptEnabled = true;
            // DOM storage is on here as well as JavaScript, which the invoice viewer does not
            // enable.
            settings.DomStorageEnabled = true;
            settings.LoadWithOverviewMode = true;
            
            _pdfWebView.SetWebViewClient(new CustomWebViewClient());

            var set = this.CreateBindingSet<PrivacyPolicyView, PrivacyPolicyViewModel>();
            set.Bind(progressBar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Apply();

            // Because this runs after Apply, setting the flag goes through the binding and hides
            // the progress bar as soon as the screen is created.
            ViewModel.IsBusy = false;
          
        }

    }
}
