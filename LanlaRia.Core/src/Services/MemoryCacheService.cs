/*
 * Typed wrapper over an in-process MemoryCache, keyed by the string name of each Keys value, with
 * optional absolute expiry and a Clear that replaces the whole cache.
 */
using System;
using LanlaRia.Core.Services.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace LanlaRia.Core.Services
{
	public class MemoryCacheService : IMemoryCacheService
	{
		private IMemoryCache _cache;


		public MemoryCacheService()
		{
			Create();
		}

		private void Create()
		{
			_cache = new MemoryCache(new MemoryCacheOptions());

		}

        public void Set<T>(Keys key, T value, DateTimeOffset? absoluteExpiry = null)
		{
            // Without an expiry, an entry stays until Clear or until the cache evicts it.
            if (absoluteExpiry == null)
            {
                _cache.Set(key.ToString(), value);
            }
            else
            {
                _cache.Set(key.ToString(), value, (DateTimeOffset)absoluteExpiry);

            }
		}

		public T Get<T>(Keys key)
		{
			T value;
            // A missing key returns default(T), such as null or 0, so a stored default value
            // cannot be told apart from an absent one.
            if (_cache.TryGetValue(key.ToString(), out value))
			{
				return value;
			}
			return default(T);
		}

		public void Clear()
		{
			// The old cache is disposed and a new empty one is built through Create, so every
			// entry is dropped at once.
			_cache.Dispose();
			_cache = null;
			Create();
		}
	}
}
