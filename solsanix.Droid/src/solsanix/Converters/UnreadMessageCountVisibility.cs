/*
 * Two MvvmCross visibility converters for bindings. UnreadMessageCountVisibility shows a channel's
 * badge only when MemberCount is non-empty and the trimmed UnreadMessageCount is not "0".
 * EmptyTextVisibility collapses a view whose bound string is null or empty and shows it otherwise.
 */
using System;
using System.Globalization;
using sendbirdconnect.Models;

namespace solsanix.Converters
{
    public class UnreadMessageCountVisibility : MvvmCross.Plugin.Visibility.MvxBaseVisibilityValueConverter<ChannelInfo>
        {
            protected override MvvmCross.UI.MvxVisibility Convert(ChannelInfo e, object parameter, CultureInfo culture)
            {
                // Both conditions must hold. A count of " 0 " trims to "0" and collapses, while
                // "3" with a non-empty MemberCount is Visible.
                if (!string.IsNullOrEmpty(e.MemberCount) && e.UnreadMessageCount.Trim() != "0")
                {
                    return MvvmCross.UI.MvxVisibility.Visible;
                }
                return MvvmCross.UI.MvxVisibility.Collapsed;

            }
        }

        public class EmptyTextVisibility : MvvmCross.Plugin.Visibility.MvxBaseVisibilityValueConverter<string>
        {
            protected override MvvmCross.UI.MvxVisibility Convert(string e, object parameter, CultureInfo culture)
            {
                if (string.IsNullOrEmpty(e))
                {
                    return MvvmCross.UI.MvxVisibility.Collapsed;
                }
                return MvvmCross.UI.MvxVisibility.Visible;
            }
        }

      
}
