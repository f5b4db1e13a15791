/*
 * Holds fixed build settings as compile-time constants. LogInfo prints them to the console and
 * then runs a secure-storage check. The check writes a "test" key through CrossSecureStorage,
 * removes it, and reports whether the write succeeded.
 */
using System;
using Plugin.SecureStorage;
namespace TalbeTo.Core.Constants
{
    /// <summary>
    /// Configuration constants Setup different build variants.
    /// SendBirdAPIKey, ApiServerUrl, EnableHttpLogging
    /// </summary>
#pragma warning disable format
    public static class ConfigurationConstants
    {
        public const string SendBirdAPIKey = "YOUR_SENDBIRD_APP_ID";
        public const string ApiServerUrl = "https://api.provider.example/api";
        public const string AppVersion = "1.0";

        public const bool EnableHttpLogging = false;
        public const string BuildMode = "RELEASE";

        public const bool StubServerApi = false;

        public static void LogInfo()
        {
            Console.WriteLine("AppVersion - " + AppVersion);
            Console.WriteLine("ApiServerUrl - " + ApiServerUrl);
            // Only "set" or "not set" is printed here, never the key itself.
            Console.WriteLine("SendBirdAPIKey - " + (string.IsNullOrEmpty(SendBirdAPIKey) ? "not set" : "set"));
            Console.WriteLine("StubServerApi - " + StubServerApi);
            Console.WriteLine("BuildMode - " + BuildMode);

            SecureStorageHealthCheck();
        }

        private static void SecureStorageHealthCheck()
        {
            // The result of SetValue is kept before DeleteKey runs, so the message reflects the
            // write alone; the outcome of DeleteKey is ignored.
            var value = CrossSecureStorage.Current.SetValue("test", "test");
            CrossSecureStorage.Current.DeleteKey("test");

            if (!value)
            {
                Console.WriteLine("Cannot access keychain/keystore.");
            }
            else
            {
                Console.WriteLine("Keychain/keystore Healthy.");
            }
        }
    }
#pragma warning restore format
}
