/*
 * Routes every IConsole call to the matching static Con method, so writes through this instance
 * take Con's lock and colour handling. Con.Instance holds one of these and is also the object that
 * Con.Lock monitors.
 */
using System;

namespace Alririo.ConsoleUI
{
	public class ConsoleInstance : IConsole
	{
		public void Write(string value) => Con.Write(value);

		public void Write(ConsoleColor? foregroundColor, string value) => Con.Write(foregroundColor, value);

		public void Write(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value) => Con.Write(foregroundColor, backgroundColor, value);

		public void WriteLine() => Con.WriteLine();

		public void WriteLine(string value) => Con.WriteLine(value);

		public void WriteLine(ConsoleColor? foregroundColor, string value) => Con.WriteLine(foregroundColor, value);

		public void WriteLine(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value) => Con.WriteLine(foregroundColor, backgroundColor, value);
	}
}
