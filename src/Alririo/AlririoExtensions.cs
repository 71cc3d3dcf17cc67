using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Alririo
{
	public static class AlririoExtensions
	{
		/// <summary>
		/// The type and message of the exception and of each inner one, on one line.
		/// </summary>
		public static string FormatTree(this Exception self) => string.Join(" ---> ", self.Exceptions().Select(e => e.FormatMessage()));

		public static string FormatMessage(this Exception self) => $"{self.GetType().Name}: {self.Message}";

		/// <summary>
		/// The messages of the exception and of all its inner exceptions, outermost first.
		/// </summary>
		public static IEnumerable<string> FormatMessageTree(this Exception self) => self.Exceptions().Select(e => e.Message).Distinct();

		/// <summary>
		/// The exception itself, then its inner exceptions, aggregated ones included, depth first.
		/// </summary>
		public static IEnumerable<Exception> Exceptions(this Exception self)
		{
			if (self == null)
				yield break;

			yield return self;

			var inner = self is AggregateException a ? a.InnerExceptions : (IEnumerable<Exception>)new[] { self.InnerException };
			foreach (var e in inner.Where(e => e != null).SelectMany(e => e.Exceptions()))
				yield return e;
		}

		public static void Rethrow(this Exception self) => ExceptionDispatchInfo.Capture(self).Throw();

		public static string ToStringInline(this object self) => self?.ToString().Replace(Environment.NewLine, " ").Replace('\n', ' ') ?? "null";

		/// <summary>
		/// The arguments as typed on a command line, quoting those with blanks.
		/// </summary>
		public static string ToStringEx(this string[] self) => string.Join(" ", self.Select(a => a.Any(char.IsWhiteSpace) ? $"\"{a}\"" : a));

		public static TEnum ToEnum<TEnum>(this string self, bool ignoreCase = true) where TEnum : struct => (TEnum)Enum.Parse(typeof(TEnum), self, ignoreCase);

		public static Uri WithPort(this Uri self, int port) => new UriBuilder(self) { Port = port }.Uri;

		/// <summary>
		/// Host and path, without the port, which changes from one server run to the next.
		/// </summary>
		public static string ServiceName(this Uri self) => self.Host + self.AbsolutePath.TrimEnd('/');

		public static void Dispose<T>(this IEnumerable<T> self) where T : IDisposable
		{
			foreach (var item in self.ToArray())
				item?.Dispose();
		}
	}

	public static class EnumEx
	{
		/// <summary>
		/// Every declared value whose bits are all set in the given value, zero and combinations included.
		/// </summary>
		public static IEnumerable<TEnum> GetFlags<TEnum>(TEnum value) where TEnum : struct, Enum => Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Where(v => value.HasFlag(v));

		public static IEnumerable<TEnum> GetValues<TEnum>() where TEnum : struct => Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
	}
}

namespace Alririo.Core
{
	public static class Actions
	{
		public static void Nop()
		{
		}
	}
}
