/*
 * Sets up a WebView for the terms of service, in the same way as the privacy policy screen. It
 * turns on JavaScript and DOM storage, uses overview-mode loading, and attaches a
 * CustomWebViewClient. A binding drives the progress bar from IsBusy, and the flag is then
 * cleared. No page is loaded in this class.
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
    [Activity(Label = "Terms Of Service", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    internal class TermsOfServiceView : BaseActivity<TermsOfServiceViewModel>
    {
        WebView _pdfWebView;

        protected override int LayoutResource 
            {
            get
            {
                return Resource.Layout.TermsOfService;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _pdfWebView = FindViewById<WebView>(Resource.Id.webview_pdf);
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.Pd_indeterminate);

            WebSettings settings = _pdfWebView.Settings;
            settings.JavaScriptEnabled = true;
            settings.DomStorageEnabled = true;
            settings.LoadWithOverviewMode = true;
            
            // The web view client is set but no chrome client, which is the reverse of the invoice
            // viewer.
            _pdfWebView.SetWebViewClient(new CustomWebViewClient());

            var set = this.CreateBindingSet<TermsOfServiceView, TermsOfServiceViewModel>();
            set.Bind(progressBar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Apply();

            // Clearing IsBusy after the binding is applied hides the progress bar straight away,
            // and any later change to IsBusy shows or hides it again.
            ViewModel.IsBusy = false;
          
        }

    }
}
