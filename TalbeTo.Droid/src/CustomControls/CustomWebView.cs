/*
 * Provides a WebView whose bindable GotoUrl property loads a page whenever it changes, and a
 * WebViewClient that hides parts of each loaded page. After every page finishes loading, the
 * client injects script that hides the header, footer and menu icon and shifts content upward.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace TalbeTo.Droid.CustomControls
{
    /// <summary>
    /// Registering under this name lets Android layouts and Java code refer to the class by that
    /// name.
    /// </summary>
    [Register("CustomWebView")]
    public class CustomWebView : Android.Webkit.WebView
    {

        private string _gotoUrl;
        public CustomWebView(Context context) : base(context) { }

        public CustomWebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CustomWebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public CustomWebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected CustomWebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string GotoUrl
        {
            get
            {
                return _gotoUrl;
            }
            set
            {
                // Setting the same URL again, as a repeated binding update would, does not reload
                // the page.
                if (_gotoUrl == value) return;

                _gotoUrl = value;
                LoadUrl(value);

            }
        }

    }

    public class CustomWebViewClient : WebViewClient
    {
        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // This runs after every finished page, including later navigations. Each statement
            // takes only the first element with the given class name.
            view.LoadUrl("javascript:(function() { var head = document.getElementsByClassName('header')[0].style.display='none'; var footer = document.getElementsByClassName('footer')[0].style.display='none'; var hamburger = document.getElementsByClassName('fixedHeader__icon')[0].style.display='none'; var bgColor = document.getElementsByClassName('starter-template')[0].style.backgroundColor = 'white !important'; var privContent = document.getElementsByClassName('priv-content')[0].style.marginTop = '-70px';})()");
        }
    }
}
