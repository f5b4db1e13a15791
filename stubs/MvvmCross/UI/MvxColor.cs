// Stand-in for MvvmCross core (not served here): a platform-neutral colour and visibility.
using System.Globalization;

namespace MvvmCross.UI
{
    public class MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public int R { get; }

        public int G { get; }

        public int B { get; }

        public int A { get; }

        public int ARGB => (A << 24) | (R << 16) | (G << 8) | B;

        /// <summary>
        /// "#RRGGBB" (opaque) or "#AARRGGBB".
        /// </summary>
        public static MvxColor ParseHexString(string hexString)
        {
            var hex = hexString.TrimStart('#');
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length <= 6)
            {
                value |= 0xFF000000;
            }
            return new MvxColor((int)(value >> 16) & 0xFF, (int)(value >> 8) & 0xFF, (int)value & 0xFF, (int)(value >> 24) & 0xFF);
        }
    }

    public enum MvxVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
