using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Alririo
{
	public static class TypeNameExtensions
	{
		/// <summary>
		/// The type name as written in C#, e.g. "KleMessage&lt;Ack&gt;", without namespaces.
		/// </summary>
		public static string GetSmartName(this Type self)
		{
			if (!self.IsGenericType)
				return self.Name;

			var name = self.Name.Remove(self.Name.IndexOf('`'));
			var args = self.IsGenericTypeDefinition ? self.GetGenericArguments().Select(_ => "") : self.GenericTypeArguments.Select(GetSmartName);
			return $"{name}<{string.Join(", ", args)}>";
		}

		public static string ToCamelCase(this string self) => string.IsNullOrEmpty(self) ? self : char.ToLowerInvariant(self[0]) + self.Substring(1);

		/// <summary>
		/// "IncidentCase" gives "incident_case".
		/// </summary>
		public static string ToSnakeCase(this string self) => Regex.Replace(self, "(?<=[a-z0-9])([A-Z])", "_$1").ToLowerInvariant();

		/// <summary>
		/// The string without its last count characters.
		/// </summary>
		public static string TrimEnd(this string self, int count) => self.Substring(0, self.Length - count);

		public static string ToStringInline<T>(this IEnumerable<T> self) => string.Join(", ", self);
	}
}
