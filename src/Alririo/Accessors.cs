using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alririo
{
	public interface IAccessor<T>
	{
		T Value { get; set; }
	}

	public enum Indent
	{
		Zero = 0
	}
}

namespace Alririo.Collections
{
	/// <summary>
	/// The items of a list as accessors: setting an accessor's value replaces the item in the list.
	/// </summary>
	public class ListIndexer<T> : IEnumerable<IAccessor<T>>
	{
		public List<T> List { get; } = new List<T>();

		public IEnumerator<IAccessor<T>> GetEnumerator() => Enumerable.Range(0, List.Count).Select(i => new Item(List, i)).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private sealed class Item : IAccessor<T>
		{
			private readonly List<T> list;
			private readonly int index;

			public Item(List<T> list, int index)
			{
				this.list = list;
				this.index = index;
			}

			public T Value
			{
				get => list[index];
				set => list[index] = value;
			}
		}
	}
}
