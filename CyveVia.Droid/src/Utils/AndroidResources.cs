/*
 * Loads the app's custom typefaces from the asset folder on the first call and caches them in one
 * static dictionary keyed by font enum. Every later call returns that same dictionary without
 * reading the assets again, whichever AssetManager is passed.
 */
using Android.Content.Res;
using Android.Graphics;
using CyveVia.Core.Constants;
using System.Collections.Generic;

namespace CyveVia.Droid.Utils
{
    public static class AndroidResources
    {
        /// <summary>
        /// Process-wide cache that is shared by all callers. It is empty until the first
        /// GetCustomFonts call fills it.
        /// </summary>
        private static readonly Dictionary<ViewConstants.Fonts, Typeface> CustomFonts = new Dictionary<ViewConstants.Fonts, Typeface>();

        public static Dictionary<ViewConstants.Fonts, Typeface> GetCustomFonts(AssetManager assets)
        {
            // A non-empty dictionary is the only sign that the fonts were already loaded.
            if(CustomFonts.Count > 0)
            {
                return CustomFonts;
            }

            // The six fonts are added in a single pass, so after the first call the dictionary
            // holds exactly these keys.
            CustomFonts.Add(ViewConstants.Fonts.Avenir_Book, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Book.otf"));
            CustomFonts.Add(ViewConstants.Fonts.Avenir_Light, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Light.otf"));
            CustomFonts.Add(ViewConstants.Fonts.Avenir_Roman, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Roman.otf"));
            CustomFonts.Add(ViewConstants.Fonts.Avenir_Medium, Typeface.CreateFromAsset(assets, "Fonts/AvenirLTStd-Medium.otf"));
            CustomFonts.Add(ViewConstants.Fonts.Avenir_Black, Typeface.CreateFromAsset(assets, "Fonts/Avenir-Black.otf"));
            CustomFonts.Add(ViewConstants.Fonts.PlayfairDisplay_Bold, Typeface.CreateFromAsset(assets, "Fonts/PlayfairDisplay-Bold.ttf"));

            return CustomFonts;
        }
    }
}
