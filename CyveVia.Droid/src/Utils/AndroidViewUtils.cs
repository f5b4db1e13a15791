/*
 * Static helpers for Android views. They convert between pixels and dp, decode bitmaps at a
 * reduced sample size, download an image into a bitmap, apply cached custom fonts to TextViews and
 * tab labels, and wire scroll targets into an edit control. Both bitmap decoders make a
 * bounds-only pass and then a real decode, and share CalculateInSampleSize between the two passes.
 * The font helpers take their typefaces from AndroidResources.GetCustomFonts.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels;
using CyveVia.Droid.CustomControls;
using System.Net;

namespace CyveVia.Droid.Utils
{
    public static class AndroidViewUtils
    {
        public static int ConvertPixelsToDp(DisplayMetrics metrics, float pixelValue)
        {
            // The cast truncates toward zero. For example, 301 px at density 2.0 gives 150.5,
            // which becomes 150 dp.
            int dp = (int)(pixelValue / metrics.Density);
            return dp;
        }

        public static int ConvertDpToPixels(DisplayMetrics metrics, float dpValue)
        {
            // This also truncates. For example, 10.5 dp at density 1.5 gives 15.75, which becomes
            // 15 px.
            int px = (int)(metrics.Density * dpValue);
            return px;
        }

        public static Bitmap DecodeSampledBitmapFromResource(Resources res, int resId, int reqWidth, int reqHeight,
    int maxWidth = 0, int maxHeight = 0)
        {
            // First decode with inJustDecodeBounds=true to check dimensions
            var options = new BitmapFactory.Options();
            // With InJustDecodeBounds set, DecodeResource allocates no bitmap and only fills
            // OutWidth and OutHeight, which CalculateInSampleSize reads next.
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeResource(res, resId, options);

            // A max of 0 means no cap. Otherwise the requested size is clamped, so a request of
            // 2000 with a max of 1024 becomes 1024.
            if (maxWidth > 0 && reqWidth > maxWidth)
            {
                reqWidth = maxWidth;
            }

            if (maxHeight > 0 && reqHeight > maxHeight)
            {
                reqHeight = maxHeight;
            }

            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

            // Decode bitmap with inSampleSize set
            options.InJustDecodeBounds = false;
            // This second decode uses the same options object, now with the sample size set and
            // the bounds-only flag cleared.
            return BitmapFactory.DecodeResource(res, resId, options);
        }

        /// <summary>
        /// Works the same as the resource overload, but both passes decode from a file path.
        /// </summary>
        public static Bitmap DecodeSampledBitmapFromResource(string path, int reqWidth, int reqHeight,
            int maxWidth = 0, int maxHeight = 0)
        {
            // First decode with inJustDecodeBounds=true to check dimensions
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            BitmapFactory.DecodeFile(path, options);

            if (maxWidth > 0 && reqWidth > maxWidth)
            {
                reqWidth = maxWidth;
            }

            if (maxHeight > 0 && reqHeight > maxHeight)
            {
                reqHeight = maxHeight;
            }

            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

            // Decode bitmap with inSampleSize set
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile(path, options);
        }

        /// <summary>
        /// DownloadData is synchronous, so this blocks the calling thread until the whole body has
        /// arrived.
        /// </summary>
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                // An empty body makes the method return null instead of a bitmap.
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        public static void SetTextViewFonts(View parentView, ViewConstants.Fonts fontType, params int[] resourceIds)
        {
            // If the font key is missing, TryGetValue leaves font null, and each found TextView
            // then gets a null Typeface.
            AndroidResources.GetCustomFonts(parentView.Context.Assets).TryGetValue(fontType, out var font);
            foreach (int resourceId in resourceIds)
            {
                // Ids that do not resolve to a view under parentView are skipped silently.
                var view = parentView.FindViewById<TextView>(resourceId);
                if (view != null)
                {
                    view.Typeface = font;
                }
            }            
        }

        public static void SetTabLayoutFonts(TabLayout tabLayout, ViewConstants.Fonts fontType)
        {
            AndroidResources.GetCustomFonts(tabLayout.Context.Assets).TryGetValue(fontType, out var font);

            // The TabLayout's first child, cast to ViewGroup, is treated as the container of the
            // tab views. Each tab's direct TextView children receive the font.
            ViewGroup vg = (ViewGroup)tabLayout.GetChildAt(0);
            int vgTabCount = vg.ChildCount;

            for (int j = 0; j < vgTabCount; j++)
            {
                ViewGroup vgTab = (ViewGroup)vg.GetChildAt(j);

                int tabChildsCount = vgTab.ChildCount;
                for (int i = 0; i < tabChildsCount; i++)
                {
                    View tabViewChild = vgTab.GetChildAt(i);
                    if (tabViewChild is TextView)
                    {
                        (tabViewChild as TextView).Typeface = font;
                    }
                }
            }
        }

        private static int CalculateInSampleSize(BitmapFactory.Options options, 
            int reqWidth, int reqHeight)
        {
            // A requested dimension of 0 means no scaling, so the image decodes at full size.
            if(reqHeight == 0 || reqWidth == 0)
            {
                return 1;
            }

            // Raw height and width of image
            int height = options.OutHeight;
            int width = options.OutWidth;
            int inSampleSize = 1;

            // For example, a 1000x2000 image with a 250x500 request gives halves of 500 and 1000.
            // The loop passes at sample size 1 and 2 and stops at 4, because 1000/4 = 250 is less
            // than 500. The result is 4, which decodes to 250x500.
            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = height / 2;
                int halfWidth = width / 2;

                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while ((halfHeight / inSampleSize) >= reqHeight
                        && (halfWidth / inSampleSize) >= reqWidth)
                {
                    // Only powers of two are produced, and the result stays 1 when the image is
                    // already within the request.
                    inSampleSize *= 2;
                }
            }

            return inSampleSize;
        }

        public static void AddScrollToErrorOnEditTextInit(
            ClearableTextEditView editText,
            LinearLayout focusLayout,
            TextInputLayout textInputLayout, 
            NestedScrollView nestedScrollView = null,
            ScrollView scrollView = null)
        {
            // Copies the references onto the control's fields. Either scroll view may stay null,
            // depending on which kind the layout uses.
            editText._nestedScrollView = nestedScrollView;
            editText._scrollView = scrollView;
            editText._textInputLayout = textInputLayout;
            editText._focusLayout = focusLayout;           
        }
    }
}
