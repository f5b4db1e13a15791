// Stand-in for Plugin.SecureStorage (not served here): values kept in secure-storage.json (see PluginFileStore), written from the callers in TalbeTo.Core.
using Plugin.SecureStorage.Abstractions;

namespace Plugin.SecureStorage
{
    public static class CrossSecureStorage
    {
        public static ISecureStorage Current { get; } = new FileSecureStorage();
    }

    /// <summary>The Android part's password setting (TalbeTo.Droid's SplashScreen sets it); kept, not used by the file store.</summary>
    public static class ProtectedFileImplementation
    {
        public static string StoragePassword { get; set; }
    }

    internal class FileSecureStorage : ISecureStorage
    {
        private const string FileName = "secure-storage.json";

        public string GetValue(string key, string defaultValue = null)
        {
            return PluginFileStore.TryGet(FileName, key, out var value) ? value : defaultValue;
        }

        public bool SetValue(string key, string value)
        {
            return PluginFileStore.Set(FileName, key, value);
        }

        public bool DeleteKey(string key)
        {
            return PluginFileStore.Remove(FileName, key);
        }
    }
}

namespace Plugin.SecureStorage.Abstractions
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);

        bool SetValue(string key, string value);

        bool DeleteKey(string key);
    }
}
