/*
 * Loads five typefaces from the app's assets into a static cache keyed by font enum, and returns
 * that same dictionary on every later call.
 */
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics;
using jalretor.Core.Constants;

namespace jalretor.Droid.Utils
{
    public static class AndroidResources
    {
        // Cache custom fonts
        private static readonly Dictionary<ChatConstants.Fonts, Android.Graphics.Typeface> CustomFonts = new Dictionary<ChatConstants.Fonts, Android.Graphics.Typeface>();

        /// <summary>
        /// Only the assets passed on the first call are used; later calls ignore the argument.
        /// Callers receive the cache itself, so changes one caller makes are seen by all.
        /// </summary>
        public static Dictionary<ChatConstants.Fonts, Android.Graphics.Typeface> GetCustomFonts(AssetManager assets)
        {
            // A non-empty cache is returned as it is, so the entries below are added once rather
            // than on every call.
            if (CustomFonts.Count > 0)
            {
                return CustomFonts; // If fonts are already loaded, we don't reload it
            }

            CustomFonts.Add(ChatConstants.Fonts.AvenirBody, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Book.otf")); // Add Avenir1
            CustomFonts.Add(ChatConstants.Fonts.AvenirTime, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Light.otf")); // Add Avenir2
            CustomFonts.Add(ChatConstants.Fonts.AvenirGroupName, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Roman.otf")); // Add Avenir3
            CustomFonts.Add(ChatConstants.Fonts.AvenirDate, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Medium.otf")); // Add Avenir4
            CustomFonts.Add(ChatConstants.Fonts.AvenirChannels, Typeface.CreateFromAsset(assets, "Fonts/Avenir-Black.otf")); // Add Avenir5

            return CustomFonts;
        }
    }
}
