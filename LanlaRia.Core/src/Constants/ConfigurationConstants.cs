/*
 * Holds app-wide settings: static properties that any code can reassign at run time, beside const
 * values fixed at build time. LogInfo writes the current values to the console.
 */
using System;
namespace LanlaRia.Core.Constants
{
    public static class ConfigurationConstants
    {

        public static string AppVersion { get; set; } = "1.0-Dev";
        public static string ApiServerUrl { get; set; } = "http://dev-api.example/api/v1";
        public const string SendBirdAPIKey = "<SENDBIRD_APP_ID>";
        public static string BuildMode { get; set; } = "DEBUG";
        public static bool StubServerApi { get; set; } = false;
        /// <summary>
        /// As a const, this value is compiled into each caller, and LogInfo does not print it.
        /// </summary>
        public const bool EnableHttpLogging = true;

        public static void LogInfo()
        {
            Console.WriteLine("LanlaRia.AppVersion - " + ConfigurationConstants.AppVersion);
            Console.WriteLine("LanlaRia.ApiServerUrl - " + ConfigurationConstants.ApiServerUrl);
            // Reports only whether the key is null or empty, so the key itself never reaches the
            // console.
            Console.WriteLine("LanlaRia.SendBirdAPIKey - " + (string.IsNullOrEmpty(ConfigurationConstants.SendBirdAPIKey) ? "not set" : "set"));
            Console.WriteLine("LanlaRia.StubServerApi - " + ConfigurationConstants.StubServerApi.ToString());
            Console.WriteLine("LanlaRia.BuildMode - " + ConfigurationConstants.BuildMode);
        }
    }
}
