/*
 * Keeps disposable values shared by key, with a count of holders, all under one lock on the
 * dictionary. Callers pair each successful TryGetValue, Add or GetOrAdd with one Release of the
 * same key, and the last Release removes the entry and disposes the value. The other types are
 * small helpers: an immutable set-or-add, a null filter, and an equality comparer built from a key
 * selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Alririo.Collections
{
	/// <summary>
	/// Disposable values shared by key and counted: each add or lookup takes a reference, each
	/// release gives one back, and the value is removed and disposed with its last reference.
	/// </summary>
	public class Repository<TKey, TValue> : IEnumerable<TValue> where TValue : IDisposable
	{
		public bool TryGetValue(TKey key, out TValue value)
		{
			lock (items)
			{
				if (items.TryGetValue(key, out var item))
				{
					// A hit counts as a new holder, so the caller owes a Release for it.
					item.Count++;
					value = item.Value;
					return true;
				}
				value = default;
				return false;
			}
		}

		public void Add(TKey key, TValue value)
		{
			lock (items)
				items.Add(key, new Item { Value = value, Count = 1 });
		}

		public TValue GetOrAdd(TKey key, Func<TKey, TValue> factory)
		{
			lock (items)
			{
				// The lock is reentrant, so TryGetValue and Add may lock again. Holding it across
				// both keeps two callers from creating the same key, and the factory runs under
				// the lock.
				if (!TryGetValue(key, out var value))
					Add(key, value = factory(key));
				return value;
			}
		}

		public void Release(TKey key)
		{
			TValue released = default;
			lock (items)
			{
				if (items.TryGetValue(key, out var item) && --item.Count == 0)
				{
					items.Remove(key);
					released = item.Value;
				}
			}
			// Dispose runs after the lock is left. An unknown key, or a count still above zero,
			// leaves released null, so nothing is disposed.
			released?.Dispose();
		}

		public IEnumerable<TValue> Values
		{
			get
			{
				lock (items)
					return items.Values.Select(i => i.Value).ToArray();
			}
		}

		public IEnumerator<TValue> GetEnumerator() => Values.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private class Item
		{
			public TValue Value;
			public int Count;
		}

		private readonly Dictionary<TKey, Item> items = new Dictionary<TKey, Item>();
	}
}

namespace Alririo.Collections.Immutable
{
	public static class AlririoCollectionsImmutable_Extensions
	{
		public static ImmutableDictionary<TKey, TValue> SetOrAdd<TKey, TValue>(this ImmutableDictionary<TKey, TValue> self, TKey key, TValue value) => self.SetItem(key, value);
	}
}

namespace Alririo.Linq
{
	public static class AlririoLinq_Extensions
	{
		public static IEnumerable<T> NonNull<T>(this IEnumerable<T> self) where T : class => self.Where(item => item != null);
	}
}

namespace Alririo.Collections
{
	/// <summary>
	/// Compares items by a key taken from each.
	/// </summary>
	public static class AnonymousEqualityComparer
	{
		public static IEqualityComparer<T> Create<T, TKey>(Func<T, TKey> keySelector) => new KeyComparer<T, TKey>(keySelector);

		private class KeyComparer<T, TKey> : IEqualityComparer<T>
		{
			public KeyComparer(Func<T, TKey> keySelector) => this.keySelector = keySelector;

			public bool Equals(T x, T y) => EqualityComparer<TKey>.Default.Equals(this.keySelector(x), this.keySelector(y));

			public int GetHashCode(T obj) => EqualityComparer<TKey>.Default.GetHashCode(this.keySelector(obj));

			private readonly Func<T, TKey> keySelector;
		}
	}
}
