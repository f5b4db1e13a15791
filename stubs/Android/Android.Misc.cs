// Stand-in for Mono.Android (not served here): Android.Net, .Provider, .Media, .Locations, .Webkit, .Database, .Util,
// Android.Manifest and Android.Resource. Plain members: keep a value, return an empty object.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        }
    }

    public static class Resource
    {
        public static class Color
        {
            public const int Transparent = 17170445;
        }

        public static class Layout
        {
            public const int SimpleDropDownItem1Line = 17367050;
        }
    }
}

namespace Android.Net
{
    /// <summary>An address kept as written; its parts are read with System.Uri when it is absolute.</summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text ?? string.Empty;
        }

        private System.Uri Parsed => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri : null;

        public string Scheme => Parsed?.Scheme;
        public string Path => Parsed == null ? _text : System.Uri.UnescapeDataString(Parsed.AbsolutePath);

        public Uri NormalizeScheme() => new Uri(Parsed == null ? _text : Scheme.ToLowerInvariant() + _text.Substring(Scheme.Length));

        public override string ToString() => _text;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(string path) => new Uri(new System.Uri(System.IO.Path.GetFullPath(path)).AbsoluteUri);

        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);
    }
}

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject, IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    /// <summary>One row: the "_data" column holds the path given.</summary>
    internal sealed class Cursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly string _path;

        public Cursor(string[] columns, string path)
        {
            _columns = columns;
            _path = path;
        }

        public int Count => 1;
        public bool MoveToFirst() => true;
        public int GetColumnIndexOrThrow(string columnName) => Math.Max(0, Array.IndexOf(_columns, columnName));
        public string GetString(int columnIndex) => columnIndex >= 0 && columnIndex < _columns.Length && _columns[columnIndex] == "_data" ? _path : null;
        public void Close() { }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraDurationLimit = "android.intent.extra.durationLimit";
        public const string ExtraVideoQuality = "android.intent.extra.videoQuality";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");

                /// <summary>The picture in the file the uri points at (null when there is none).</summary>
                public static Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url) => BitmapFactory.DecodeFile(url?.Path);
            }
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(bool handled, MediaPlayer mp, MediaError what, int extra)
            {
                Handled = handled;
                Mp = mp;
                What = what;
                Extra = extra;
            }

            public bool Handled { get; set; }
            public MediaPlayer Mp { get; }
            public MediaError What { get; }
            public int Extra { get; }
        }
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }
}

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        public string Locality { get; set; }
        public string CountryName { get; set; }
        public string SubThoroughfare { get; set; }
        public string Thoroughfare { get; set; }
        public string AdminArea { get; set; }
        public string PostalCode { get; set; }
        public string GetAddressLine(int index) => null;
    }

    /// <summary>The device has no geocoding service: no address is found.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context)
        {
        }

        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) => new List<Address>();
    }
}

namespace Android.Webkit
{
    /// <summary>Keeps the address it was asked to load; nothing is rendered.</summary>
    public class WebView : Android.Widget.FrameLayout
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs)
        {
        }

        protected WebView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Url { get; private set; }
        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }

        public void LoadUrl(string url) => Url = url;
        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public void SetLayoutAlgorithm(LayoutAlgorithm l) { }

        public enum LayoutAlgorithm
        {
            Normal = 0,
            SingleColumn = 1,
            NarrowColumns = 2,
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }

    /// <summary>The device stand-in's screen: 1080 x 1920 pixels at density 3.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }

        internal static DisplayMetrics Device() => new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f };

        internal void CopyFrom(DisplayMetrics other)
        {
            WidthPixels = other.WidthPixels;
            HeightPixels = other.HeightPixels;
            Density = other.Density;
        }
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => 0;
        public static int Info(string tag, string msg) => 0;
        public static int Warn(string tag, string msg) => 0;
        public static int Error(string tag, string msg) => 0;
    }
}
