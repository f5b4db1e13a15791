// Stand-in support for Plugin.SecureStorage and Plugin.Settings (not served here): string values kept in a JSON file
// in the folder named by TALBETO_DATA_DIR (default <LocalApplicationData>/TalbeTo), re-read on every call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace Plugin
{
    internal static class PluginFileStore
    {
        public const string DataDirVariable = "TALBETO_DATA_DIR";

        private static readonly object _lock = new object();

        public static bool TryGet(string fileName, string key, out string value)
        {
            string found = null;
            var has = Use(fileName, false, values => values.TryGetValue(key, out found));
            value = found;
            return has;
        }

        public static bool Set(string fileName, string key, string value)
        {
            return Use(fileName, true, values =>
            {
                values[key] = value;
                return true;
            });
        }

        public static bool Remove(string fileName, string key)
        {
            return Use(fileName, true, values => values.Remove(key));
        }

        private static T Use<T>(string fileName, bool write, Func<Dictionary<string, string>, T> action)
        {
            var folder = Environment.GetEnvironmentVariable(DataDirVariable);
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalbeTo");
            }

            var path = Path.Combine(folder, fileName);
            lock (_lock)
            {
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        if (write)
                        {
                            Directory.CreateDirectory(folder);
                        }

                        // Other processes may use the same file: writers hold it alone, readers share it only with readers.
                        using (var stream = new FileStream(path, write ? FileMode.OpenOrCreate : FileMode.Open,
                            write ? FileAccess.ReadWrite : FileAccess.Read, write ? FileShare.None : FileShare.Read))
                        {
                            var values = ReadValues(stream);
                            var result = action(values);
                            if (write)
                            {
                                var bytes = JsonSerializer.SerializeToUtf8Bytes(values);
                                stream.SetLength(0);
                                stream.Write(bytes, 0, bytes.Length);
                            }

                            return result;
                        }
                    }
                    catch (Exception e) when (!write && (e is FileNotFoundException || e is DirectoryNotFoundException))
                    {
                        return action(new Dictionary<string, string>());
                    }
                    catch (IOException) when (attempt < 100)
                    {
                        Thread.Sleep(20);
                    }
                }
            }
        }

        private static Dictionary<string, string> ReadValues(Stream stream)
        {
            if (stream.Length > 0)
            {
                try
                {
                    return JsonSerializer.Deserialize<Dictionary<string, string>>(stream) ?? new Dictionary<string, string>();
                }
                catch (JsonException)
                {
                }
            }

            return new Dictionary<string, string>();
        }
    }
}
