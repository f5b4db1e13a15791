// Stand-in for XamarinShortcutBadger (not served here): plain; there is no launcher icon to badge.
using Android.Content;

namespace XamarinShortcutBadger
{
    public static class ShortcutBadger
    {
        public static bool ApplyCount(Context context, int badgeCount)
        {
            return true;
        }

        public static bool RemoveCount(Context context)
        {
            return true;
        }
    }
}
