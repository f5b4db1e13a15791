/*
 * Contract for an in-memory cache keyed by Keys, where Set may take an optional absolute expiry.
 */
using System;
using LanlaRia.Core.Models;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IMemoryCacheService
	{
		void Set<T>(Keys key, T value, DateTimeOffset? absoluteExpiry = null);

		T Get<T>(Keys key);

		void Clear();
	}
}
