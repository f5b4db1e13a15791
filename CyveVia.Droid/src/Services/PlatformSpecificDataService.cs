/*
 * Builds a PlatformDeviceInfo from Android Build values. DeviceName holds Build.Device, DeviceOS
 * holds Build.Model, and OsVersion joins BaseOs, Release and SdkInt with slashes; both flags start
 * false.
 */
using System;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using Android.OS;

namespace CyveVia.Droid.Services
{
    public class PlatformSpecificDataService : IPlatformSpecificDataService
    {
        public PlatformSpecificDataService()
        {
        }

        public PlatformDeviceInfo GetDeviceInfo()
        {
            var baseOs = "";

            // Any exception while reading BaseOs leaves it empty, so OsVersion then begins with a
            // slash.
            try
            {
                baseOs = Build.VERSION.BaseOs;
            }
            catch (Exception)
            {

            }

            var version = baseOs + "/" + Build.VERSION.Release + "/" + Build.VERSION.SdkInt;

            var info = new PlatformDeviceInfo
            {
                DeviceName = Build.Device,
                DeviceOS = Build.Model,
                OsVersion = version,
                Active = false,
                PreferredDevice = false,

            };

            return info;
        }
    }
}
