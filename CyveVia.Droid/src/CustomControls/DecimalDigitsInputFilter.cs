/*
 * An input filter that rebuilds the text the edit would produce. It rejects the edit, by returning
 * an empty string, when that text has more than one dot or more than two characters after the dot.
 */
using System;
using Android.Text;
using Java.Lang;

namespace CyveVia.Droid.CustomControls
{
    public class DecimalDigitsInputFilter : Java.Lang.Object, IInputFilter
    {
        public int decimal_place_length;
        string regex = "[0-9]+((\\.[0-9]{0," + 1 + "})?)||(\\.)?";

        public DecimalDigitsInputFilter(int digitsAfterZero)
        {
            regex = "^[0-9]+(.[0-9]{0," + (digitsAfterZero - 1) + "})?$";
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart,
            int dend)
        {
            // Example: dest "12.3" with "4" typed at the end gives "12.34", which is accepted;
            // typing "5" next gives "12.345", which is rejected.
            var text = dest.ToString().Remove(dstart, dend - dstart).Insert(dstart, source.ToString());
            var parts = text.Split('.');
            if (parts.Length == 1) return new Java.Lang.String(source.ToString());

            if (parts.Length > 2) return new Java.Lang.String(string.Empty);

            if (parts[parts.Length - 1].Length > 2)
                return new Java.Lang.String(string.Empty);

            return new Java.Lang.String(source.ToString());
        }
    }
}
