using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Alririo.Diagnostics
{
	/// <summary>
	/// Trace lines prefixed with the time and the managed thread id.
	/// </summary>
	public static class TraceMT
	{
		public static string Format() => $"{DateTime.Now:HH:mm:ss.fff} [{Thread.CurrentThread.ManagedThreadId,3}]";

		public static void WriteLine() => WriteLine(string.Empty);

		public static void WriteLine(string message) => Trace.WriteLine(Format() + " " + message);

		public static void WriteLine(string format, params object[] args) => WriteLine(string.Format(format, args));
	}

	public class TraceOptions
	{
		public static TraceOptions Instance { get; } = new TraceOptions();

		/// <summary>
		/// Whether traced observables also trace their subscriptions and disposals.
		/// </summary>
		public bool RxSubscription { get; set; } = true;
	}

	/// <summary>
	/// A text writer whose lines go to TraceMT.
	/// </summary>
	public class TraceWriter : TextWriter
	{
		public override Encoding Encoding => Encoding.UTF8;

		public override void Write(char value)
		{
			lock (line)
			{
				if (value == '\n')
					Flush();
				else if (value != '\r')
					line.Append(value);
			}
		}

		public override void Flush()
		{
			lock (line)
			{
				if (line.Length > 0)
					TraceMT.WriteLine(line.ToString());
				line.Clear();
			}
		}

		private readonly StringBuilder line = new StringBuilder();
	}

	public static class ProcessEx
	{
		public static ProcessStartInfo CreateStartInfo(string fileName, string arguments) => new ProcessStartInfo(fileName, arguments);
	}
}
