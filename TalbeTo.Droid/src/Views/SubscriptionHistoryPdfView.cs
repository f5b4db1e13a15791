/*
 * Hosts a WebView set up for viewing a subscription receipt, with zoom and fit-to-width layout,
 * and binds a progress bar to the view model's IsBusy flag.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
	[MvxActivityPresentation, Activity(Label = "View Receipt", LaunchMode = LaunchMode.SingleTop)]
	internal class SubscriptionHistoryPdfView : BaseActivity<SubscriptionHistoryPdfViewModel>
    {
        private WebView _pdfWebView;
        protected override int LayoutResource => Resource.Layout.activity_subscription_pdf;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _pdfWebView = FindViewById<WebView>(Resource.Id.pdfWebView);
            ProgressBar progressBar = FindViewById<ProgressBar>(Resource.Id.progressbar);

            var webSettings = _pdfWebView.Settings;
            // JavaScript is switched on and file-scheme pages may read other local files, but not
            // reach any origin; changing these affects what pages loaded into this view can reach.
            webSettings.JavaScriptEnabled = true;
            // Starts zoomed out so the page's full width fits the screen.
            webSettings.LoadWithOverviewMode = true;
            webSettings.AllowFileAccessFromFileURLs = true;
            webSettings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
            webSettings.AllowUniversalAccessFromFileURLs = false;
            // A WebChromeClient lets the view handle browser UI events such as JavaScript dialogs
            // and progress.
            _pdfWebView.SetWebChromeClient(new WebChromeClient());
            // Allows pinch zoom on the receipt.
            webSettings.BuiltInZoomControls = true;

            var bindingSet = this.CreateBindingSet<SubscriptionHistoryPdfView, SubscriptionHistoryPdfViewModel>();

            // The "Visibility" converter maps the IsBusy flag to the progress bar's visibility.
            bindingSet.Bind(progressBar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            bindingSet.Apply();
        }
    }
}
