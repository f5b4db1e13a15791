/*
 * Static access to the Plugin.Settings store for values kept between launches. Each getter returns
 * a default when nothing is stored. DeepLinkPostLogin lives only in a static field, so it is lost
 * when the process ends.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Constants;
using System.Collections.Generic;

namespace CyveVia.Core.Utils
{
    public static class SharedAppSettings
    {
        /// <summary>
        /// The store is fetched from CrossSettings.Current on every access, not cached here.
        /// </summary>
        static ISettings AppSettings => CrossSettings.Current;

        public static bool WalkthroughComplete
        {
            // nameof turns the key into the text "WalkthroughComplete", not the value of
            // Keys.WalkthroughComplete. Renaming that member changes the key and orphans the
            // stored value.
            get => AppSettings.GetValueOrDefault(nameof(Keys.WalkthroughComplete), false);
            set => AppSettings.AddOrUpdateValue(nameof(Keys.WalkthroughComplete), value);
        }

        public static string Platform
        {
            // The value defaults to ViewConstants.IOS until something is saved.
            get => AppSettings.GetValueOrDefault(ViewConstants.Platform, ViewConstants.IOS);
            set => AppSettings.AddOrUpdateValue(ViewConstants.Platform, value);
        }

        public static bool RequiresDeviceRegistration
        {
            // The key is the property's own name. CommonSignOut sets this to true.
            get => AppSettings.GetValueOrDefault(nameof(RequiresDeviceRegistration), false);
            set => AppSettings.AddOrUpdateValue(nameof(RequiresDeviceRegistration), value);
        }

        public static bool IsProApp
        {
            // The key is the text "IsProApp", as with WalkthroughComplete.
            get => AppSettings.GetValueOrDefault(nameof(Keys.IsProApp), false);
            set => AppSettings.AddOrUpdateValue(nameof(Keys.IsProApp), value);
        }

        private static string _deepLinkPostLogin = null;
        public static string DeepLinkPostLogin
        {
            get => _deepLinkPostLogin;
            set => _deepLinkPostLogin = value;
        }
    }
}
