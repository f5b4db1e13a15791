// Stand-in for MvvmCross's Color plugin, Android part (not served here): a platform-neutral colour as an Android colour.
using MvvmCross.UI;

namespace MvvmCross.Plugin.Color.Platforms.Android
{
    public static class MvxColorExtensions
    {
        public static global::Android.Graphics.Color ToNativeColor(this MvxColor color)
        {
            return new global::Android.Graphics.Color(color.R, color.G, color.B, color.A);
        }
    }
}
