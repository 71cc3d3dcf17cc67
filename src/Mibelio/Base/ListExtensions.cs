using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Base
{
    public static class ListExtensions
    {
        /// <summary>
        /// A null sequence reads as an empty one.
        /// </summary>
        public static IEnumerable<T> Ensure<T>(this IEnumerable<T> self) => self ?? Enumerable.Empty<T>();

        /// <summary>
        /// Joins the non-blank texts; null when there are none.
        /// </summary>
        public static string CombineTexts(string separator, IEnumerable<string> texts)
        {
            var parts = texts.Ensure().Where(text => !string.IsNullOrWhiteSpace(text)).ToList();
            return parts.Any() ? string.Join(separator, parts) : null;
        }

        /// <summary>
        /// Each item replaces an equal one already in the list, or is appended.
        /// </summary>
        public static void AddSingleRange<T>(this List<T> self, IEnumerable<T> items)
        {
            foreach (var item in items.Ensure())
            {
                self.Remove(item);
                self.Add(item);
            }
        }
    }

    public static class NullableExtensions
    {
        public static T ToValue<T>(this T? self) where T : struct => self ?? default(T);

        /// <summary>
        /// The *Specified flag of a generated XML class tells whether the value is there.
        /// </summary>
        public static T? ToNullable<T>(this T self, bool specified) where T : struct => specified ? self : (T?)null;

        /// <summary>
        /// Two decimals, as the KLE schema's rates, hours and percentages take them.
        /// </summary>
        public static decimal Round(this decimal self) => Math.Round(self, 2, MidpointRounding.AwayFromZero);
    }
}
