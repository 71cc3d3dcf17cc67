/*
 * Stores revision sets as sorted, disjoint, non-adjacent closed intervals. The Intervals
 * constructor gives every result that shape, so Intersect, Add and Subtract only produce raw pairs
 * and let it drop, sort and merge them. Each operation casts the other range to Intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alririo
{
	public interface IRange : IEquatable<IRange>, IComparable<IRange>, IComparable
	{
		bool Contains(int revision);
		IRange Intersect(IRange other);
		IRange Add(IRange other);
		IRange Subtract(IRange other);
	}

	/// <summary>
	/// Sets of revisions, kept as sorted disjoint closed intervals. Declared in Alririo so that it
	/// shadows System.Range in the Alririo namespaces.
	/// </summary>
	public static class Range
	{
		public static readonly IRange Empty = new Intervals(new (int, int)[0]);
		public static readonly IRange Infinity = new Intervals(new[] { (int.MinValue, int.MaxValue) });

		public static IRange Create(int revision) => new Intervals(new[] { (revision, revision) });

		public static bool IsEmpty(IRange range) => range == null || ((Intervals)range).Items.Length == 0;

		/// <summary>
		/// A range is infinite when it has no upper end.
		/// </summary>
		public static bool IsInfinite(IRange range) => range != null && range.Contains(int.MaxValue);

		public static string ToStringSafe(IRange range) => range?.ToString() ?? "null";

		private sealed class Intervals : IRange
		{
			public Intervals(IEnumerable<(int Min, int Max)> items)
			{
				var merged = new List<(int Min, int Max)>();
				foreach (var item in items.Where(i => i.Min <= i.Max).OrderBy(i => i.Min))
				{
					// Touching intervals merge too: [1..3] then [4..6] gives [1..6]. The long cast
					// keeps Max + 1 from overflowing when Max is int.MaxValue.
					if (merged.Count > 0 && (long)merged[^1].Max + 1 >= item.Min)
						merged[^1] = (merged[^1].Min, Math.Max(merged[^1].Max, item.Max));
					else
						merged.Add(item);
				}
				Items = merged.ToArray();
			}

			public (int Min, int Max)[] Items { get; }

			public bool Contains(int revision) => Items.Any(i => i.Min <= revision && revision <= i.Max);

			/// <summary>
			/// Each pair of intervals is clipped to its overlap, so [1..5] with [3..8] gives
			/// [3..5]. Pairs that do not overlap come out with Min above Max, and the constructor
			/// drops them.
			/// </summary>
			public IRange Intersect(IRange other) => new Intervals(
				from a in Items
				from b in ((Intervals)other).Items
				select (Math.Max(a.Min, b.Min), Math.Min(a.Max, b.Max)));

			public IRange Add(IRange other) => new Intervals(Items.Concat(((Intervals)other).Items));

			public IRange Subtract(IRange other)
			{
				IEnumerable<(int Min, int Max)> rest = Items;
				foreach (var b in ((Intervals)other).Items)
					rest = rest.SelectMany(a => Cut(a, b)).ToArray();
				return new Intervals(rest);
			}

			/// <summary>
			/// Cutting [1..10] by [4..6] leaves [1..3] and [7..10]. The minus and plus one cannot
			/// overflow, since b.Min lies above a.Min and b.Max lies below a.Max.
			/// </summary>
			private static IEnumerable<(int, int)> Cut((int Min, int Max) a, (int Min, int Max) b)
			{
				if (b.Max < a.Min || b.Min > a.Max)
				{
					yield return a;
					yield break;
				}
				if (b.Min > a.Min)
					yield return (a.Min, b.Min - 1);
				if (b.Max < a.Max)
					yield return (b.Max + 1, a.Max);
			}

			/// <summary>
			/// Orders by the highest revision, then the lowest; the empty range comes first.
			/// </summary>
			public int CompareTo(IRange other)
			{
				var o = (Intervals)other;
				if (Items.Length == 0 || o.Items.Length == 0)
					return Items.Length.CompareTo(o.Items.Length);
				// [1..4] sorts before [0..5] because its highest revision is lower. With equal
				// highest revisions, [3..5] sorts before [1..5], so the wider range counts as
				// greater.
				var c = Items[^1].Max.CompareTo(o.Items[^1].Max);
				return c != 0 ? c : o.Items[0].Min.CompareTo(Items[0].Min);
			}

			public int CompareTo(object obj) => CompareTo((IRange)obj);

			public bool Equals(IRange other) => other is Intervals o && Items.SequenceEqual(o.Items);

			public override bool Equals(object obj) => Equals(obj as IRange);

			public override int GetHashCode() => Items.Aggregate(17, (h, i) => h * 31 + i.GetHashCode());

			public override string ToString() => Items.Length == 0 ? "[]" : string.Join(",", Items.Select(i => $"[{Bound(i.Min)}..{Bound(i.Max)}]"));

			private static string Bound(int value) => value == int.MinValue || value == int.MaxValue ? "*" : value.ToString();
		}
	}
}
