/*
 * An MvvmCross recycler adapter that applies custom typefaces to item views as each holder's view
 * is inflated. The dictionary maps a font key to the ids of the TextViews that receive that font.
 * Subclasses extend SetupRecyclerView and must call the base to keep the fonts.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.CustomControls
{
    public class FontRecyclerViewAdapter : MvxRecyclerAdapter
    {
        protected View inflatedView;
        protected Dictionary<CyveVia.Core.Constants.ViewConstants.Fonts, int[]> _fontDictionary;

        public FontRecyclerViewAdapter(IMvxAndroidBindingContext context, Dictionary<CyveVia.Core.Constants.ViewConstants.Fonts, int[]> fontDictionary) :
            base(context)
        {
            _fontDictionary = fontDictionary;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Holds only the most recently inflated view and is replaced on every holder creation.
            inflatedView = base.InflateViewForHolder(parent, viewType, bindingContext);
            SetupRecyclerView(inflatedView);
            return inflatedView;
        }

        protected virtual void SetupRecyclerView(View view)
        {
            if (_fontDictionary != null)
                foreach (var item in _fontDictionary)
                {
                    Typeface typeface;
                    // A key missing from the font table leaves typeface null, and that null is
                    // still assigned to the matching views.
                    Utils.AndroidResources.GetCustomFonts(view.Context.Assets).TryGetValue(item.Key, out typeface);
                    foreach (var pieceId in item.Value)
                    {
                        // Ids not present in this layout are skipped.
                        var piece = view.FindViewById<TextView>(pieceId);
                        if (piece != null)
                        {
                            piece.Typeface = typeface;
                        }
                    }
                }
        }
    }
}
