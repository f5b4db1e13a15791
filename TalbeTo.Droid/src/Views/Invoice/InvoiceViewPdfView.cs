/*
 * Sets up a WebView screen for viewing an invoice, together with a progress bar that is bound to
 * the view model's IsBusy flag. OnCreate turns on JavaScript, overview-mode loading, single-column
 * layout and built-in zoom, and sets access for pages loaded from file URLs. No page is loaded in
 * this class.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using View = Android.Views.View;

namespace TalbeTo.Droid.Views.Invoice
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentation]
    [Activity(Label = "View Invoice", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    internal class InvoiceViewPdfView : BaseActivity<InvoiceViewPdfViewModel>
    {
        WebView _pdfWebView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.InvoicesViewPdf;
            }
        }

        protected override void  OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _pdfWebView = FindViewById<WebView>(Resource.Id.webview_pdf);
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.Pd_indeterminate);

            WebSettings settings = _pdfWebView.Settings;
            settings.JavaScriptEnabled = true;
            settings.LoadWithOverviewMode = true;
            // Lets file-scheme pages read other local files, which matters only when the invoice
            // is loaded from a file URL.
            settings.AllowFileAccessFromFileURLs = true;
            settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            // Universal access is off, so file-scheme pages are limited to what the setting above
            // allows and cannot reach other origins.
            settings.AllowUniversalAccessFromFileURLs = false;
            settings.BuiltInZoomControls = true;

            // A plain WebChromeClient is set, and no WebViewClient is set for this view.
            _pdfWebView.SetWebChromeClient(new WebChromeClient());

            var set = this.CreateBindingSet<InvoiceViewPdfView, InvoiceViewPdfViewModel>();
            set.Bind(progressBar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Apply();
        }
    }
}
