/*
 * Console-writing abstraction with optional foreground and background colours; a null colour
 * leaves the current console colour in effect.
 */
using System;

namespace Alririo.ConsoleUI
{
	public interface IConsole
	{
		void Write(string value);

		void Write(ConsoleColor? foregroundColor, string value);

		void Write(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value);

		void WriteLine();

		void WriteLine(string value);

		void WriteLine(ConsoleColor? foregroundColor, string value);

		void WriteLine(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value);
	}
}
