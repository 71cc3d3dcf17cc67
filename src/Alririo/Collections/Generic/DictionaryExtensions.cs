using System;
using System.Collections.Generic;

namespace Alririo.Collections.Generic
{
	public static class AlririoCollectionsGeneric_DictionaryExtensions
	{
		public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, Func<TKey, TValue> factory)
		{
			if (!self.TryGetValue(key, out var value))
				self.Add(key, value = factory(key));
			return value;
		}

		/// <summary>
		/// The value of the key, or the factory's value for it, which is not added.
		/// </summary>
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key, Func<TKey, TValue> defaultFactory) => self.TryGetValue(key, out var value) ? value : defaultFactory(key);
	}
}
