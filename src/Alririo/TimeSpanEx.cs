using System;
using System.Diagnostics;
using System.Globalization;

namespace Alririo
{
	public static class TimeSpanEx
	{
		/// <summary>
		/// Ten times longer while a debugger is attached, so that stepping through code does not
		/// run into timeouts and poll periods.
		/// </summary>
		public static TimeSpan DebugAware(this TimeSpan value) => Debugger.IsAttached ? TimeSpan.FromTicks(value.Ticks * 10) : value;

		/// <summary>
		/// Milliseconds below one second ("12 ms"), else [-][d:]h:mm:ss[.fffffff].
		/// </summary>
		public static string Format(this TimeSpan self) => self.Duration() < TimeSpan.FromSeconds(1)
			? $"{self.TotalMilliseconds.ToString("0", CultureInfo.InvariantCulture)} ms"
			: self.ToString("g", CultureInfo.InvariantCulture);

		public static string ToStringFullDateTimeWithMilliseconds(this DateTimeOffset self) => self.ToString("yyyy-MM-dd HH:mm:ss.fff zzz", CultureInfo.InvariantCulture);
	}
}
