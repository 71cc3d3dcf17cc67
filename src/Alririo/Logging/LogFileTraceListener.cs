using System;
using System.Diagnostics;
using System.IO;
using Alririo.IO;

namespace Alririo.Logging
{
	/// <summary>
	/// Appends the trace to NAME.log in the company application data folder; client and server
	/// processes share the file.
	/// </summary>
	public class LogFileTraceListener : TraceListener
	{
		public LogFileTraceListener(string name)
			: base(name)
		{
			var path = Path.Combine(SpecialDirectories.CompanyApplicationData, name + ".log");
			writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) { AutoFlush = true };
		}

		public override void Write(string message)
		{
			lock (writer)
				writer.Write(message);
		}

		public override void WriteLine(string message)
		{
			lock (writer)
				writer.WriteLine($"{Environment.ProcessId,6} {message}");
		}

		public override void Close()
		{
			lock (writer)
				writer.Dispose();
		}

		private readonly StreamWriter writer;
	}
}
