/*
 * Applies one fixed Typeface to a run of text, setting it on the paint both when the text is
 * measured and when it is drawn.
 */
using Android.Graphics;
using Android.Text.Style;
using Android.Text;

namespace TalbeTo.Droid.CustomControls
{
    public class CustomTypefaceSpan : MetricAffectingSpan
    {
        private readonly Typeface typeFace;

        public CustomTypefaceSpan(Typeface typeFace)
        {
            this.typeFace = typeFace;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(typeFace);
        }

        /// <summary>
        /// Measuring uses the same typeface as drawing, so the widths laid out match the glyphs
        /// that are drawn.
        /// </summary>
        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(typeFace);
        }
    }
}
