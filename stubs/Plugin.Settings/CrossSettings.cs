// Stand-in for Plugin.Settings (not served here): values kept in settings.json (see PluginFileStore), written from the callers in CyveVia.Core.
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    internal class FileSettings : ISettings
    {
        private const string FileName = "settings.json";

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            return PluginFileStore.TryGet(FileName, key, out var value) && bool.TryParse(value, out var result) ? result : defaultValue;
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return PluginFileStore.TryGet(FileName, key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, bool value)
        {
            return PluginFileStore.Set(FileName, key, value.ToString());
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            return PluginFileStore.Set(FileName, key, value);
        }
    }
}

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);

        string GetValueOrDefault(string key, string defaultValue);

        bool AddOrUpdateValue(string key, bool value);

        bool AddOrUpdateValue(string key, string value);
    }
}
