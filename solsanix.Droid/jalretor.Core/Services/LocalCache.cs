using System.Collections.Generic;

namespace jalretor.Core.Services
{
    public enum CacheKey
    {
        SendBirdAppId,
        AppName,
        AppVersion,
        ApiUrl,
        SendBirdLoginAuthToken
    }

    /// <summary>The chat settings of the process and the user connected to the chat.</summary>
    public class LocalCache
    {
        private readonly Dictionary<CacheKey, string> _values = new Dictionary<CacheKey, string>();

        public static LocalCache Instance { get; } = new LocalCache();

        public bool PlatformTypeAndroid { get; set; }
        public string CurrentUserId { get; set; }
        public string CurrentNickName { get; set; }

        public void AddValue(CacheKey key, string value)
        {
            _values[key] = value;
        }

        public string GetValue(CacheKey key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }
    }
}
