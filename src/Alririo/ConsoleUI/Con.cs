/*
 * Static console helpers that serialise writes with a process-wide monitor on Con.Instance. They
 * set colours temporarily and restore the previous colour when the returned IDisposable is
 * disposed. The plain Write/WriteLine methods take the lock themselves while the Unsafe variants
 * do not, so a caller can hold Lock() across several Unsafe writes to keep them together. The
 * class also computes separators from the buffer width and exposes Ctrl+C presses as an observable
 * that keeps the process running.
 */
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Alririo.Diagnostics;

namespace Alririo.ConsoleUI
{
	/// <summary>
	/// <see cref="Console"/> methods with easy color choice and in a lock.
	/// </summary>
	public static class Con
	{
		public static readonly IConsole Instance = new ConsoleInstance();

		public const int MediumColumnWidth = 20;

		public const ConsoleColor SuccessColor = ConsoleColor.Green;
		public const ConsoleColor ErrorColor = ConsoleColor.Red;
		public const ConsoleColor WarningColor = ConsoleColor.Yellow;
		public const ConsoleColor InfoColor = ConsoleColor.Cyan;
		
		/// <summary>
		/// Monitor.Enter blocks until the lock is free and is reentrant on one thread; the result
		/// must be disposed on the same thread to release the lock.
		/// </summary>
		public static IDisposable Lock()
		{
			Monitor.Enter(Instance);
			
			return Disposable.Create(() => Monitor.Exit(Instance));
		}

		/// <summary>
		/// Skipped under a debugger; any failure setting the encoding or colours is ignored so the
		/// class still initialises.
		/// </summary>
		static Con()
		{
			if (!Debugger.IsAttached)
			{
				try
				{
					Console.OutputEncoding = System.Text.Encoding.UTF8;
					Console.ForegroundColor = ConsoleColor.Gray;
					Console.BackgroundColor = ConsoleColor.Black;
				}
				catch { }
			}
		}

		public static int BufferWidth
		{
			get
			{
				// A zero or throwing BufferWidth falls back to 80 columns.
				try { return Console.BufferWidth != 0 ? Console.BufferWidth : 80; }
				catch { return 80; }
			}
		}
		
		public static IDisposable SetForegroundColor(ConsoleColor color)
		{
			var previousColor = Console.ForegroundColor;
			Console.ForegroundColor = color;

			return Disposable.Create(() => Console.ForegroundColor = previousColor);
		}

		public static IDisposable SetBackgroundColor(ConsoleColor color)
		{
			var previousColor = Console.BackgroundColor;
			Console.BackgroundColor = color;
			
			return Disposable.Create(() => Console.BackgroundColor = previousColor);
		}

		/// <summary>
		/// Width minus one minus margin, with a minimum of 1: width 80 and margin 10 give 69
		/// characters.
		/// </summary>
		public static string GetSeparator(char c = '-', int margin = 0) => new (c, Math.Max(1, BufferWidth - 1 - margin));

		/// <summary>
		/// With messageOnly, only e.Message is written; otherwise the full ToString with its stack
		/// trace is written. Both appear in red after 'ERROR: '.
		/// </summary>
		public static void WriteLine(Exception e, bool messageOnly = false)
		{
			WriteLine(ConsoleColor.Red, "ERROR: " + (messageOnly ? e.Message : e.ToString()));
		}

		public static void WriteLine(ConsoleColor? foregroundColor, string value)
		{
			using (Lock())
				WriteLineUnsafe(foregroundColor, value);
		}

		public static void WriteLine(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value)
		{
			using (Lock())
				WriteLineUnsafe(foregroundColor, backgroundColor, value);
		}

		public static void Write(ConsoleColor? foregroundColor, string value)
		{
			using (Lock())
				WriteUnsafe(foregroundColor, value);
		}

		public static void Write(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value)
		{
			using (Lock())
				WriteUnsafe(foregroundColor, backgroundColor, value);
		}

		public static void WriteLine(string value)
		{
			using (Lock())
				Console.WriteLine(value);
		}
		
		public static void Write(string value)
		{
			using (Lock())
				Console.Write(value);
		}

		public static void WriteLine()
		{
			using (Lock())
				Console.WriteLine();
		}

		public static void WriteLineUnsafe(ConsoleColor? foregroundColor, string value)
		{
			if (foregroundColor.HasValue)
			{
				using (SetForegroundColor(foregroundColor.Value))
					Console.WriteLine(value);
			}
			else
			{
				Console.WriteLine(value);
			}
		}

		/// <summary>
		/// Background is set outside the foreground, so disposal restores the foreground first and
		/// then the background.
		/// </summary>
		public static void WriteLineUnsafe(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value)
		{
			if (backgroundColor.HasValue)
			{
				using (SetBackgroundColor(backgroundColor.Value))
					WriteLineUnsafe(foregroundColor, value);
			}
			else
			{
				WriteLineUnsafe(foregroundColor, value);
			}
		}

		public static void WriteUnsafe(ConsoleColor? foregroundColor, string value)
		{
			if (foregroundColor.HasValue)
			{
				using (SetForegroundColor(foregroundColor.Value))
					Console.Write(value);
			}
			else
			{
				Console.Write(value);
			}
		}

		public static void WriteUnsafe(ConsoleColor? foregroundColor, ConsoleColor? backgroundColor, string value)
		{
			if (backgroundColor.HasValue)
			{
				using (SetBackgroundColor(backgroundColor.Value))
					WriteUnsafe(foregroundColor, value);
			}
			else
			{
				WriteUnsafe(foregroundColor, value);
			}
		}

		public static void WriteThinSeparator() => WriteLine(ThinSeparator);

		public static void WriteThickSeparator() => WriteLine(ThickSeparator);

		public static string ThinSeparator => GetSeparator('-', TraceMTMargin);

		public static string ThickSeparator => GetSeparator('=', TraceMTMargin);

		/// <summary>
		/// The margin is the length of TraceMT.Format() plus one, so separators leave that many
		/// columns free.
		/// </summary>
		private static int TraceMTMargin => TraceMT.Format().Length + 1;

		public static IObservable<System.ConsoleCancelEventArgs> Canceled { get; } = CreateCanceledObservable();

		public static IObservable<Unit> Stopping => Canceled.Select(_ => Unit.Default);

		private static IObservable<System.ConsoleCancelEventArgs> CreateCanceledObservable()
		{
			// Take(1) ends the stream after the first press. PublishLast shares one event
			// subscription and hands that press to anyone who subscribes after it. RefCount
			// attaches the handler on the first subscription and detaches it when the subscriber
			// count drops to zero.
			return Observable
				.FromEvent<ConsoleCancelEventHandler, ConsoleCancelEventArgs>(handler => WrapCanceledHandler(handler), handler => Console.CancelKeyPress += handler, handler => Console.CancelKeyPress -= handler, TaskPoolScheduler.Default)
				.Take(1)
				.PublishLast()
				.RefCount();
		}

		private static ConsoleCancelEventHandler WrapCanceledHandler(Action<ConsoleCancelEventArgs> handler) => (sender, e) =>
		{
			// Setting Cancel to true stops Ctrl+C from ending the process, leaving shutdown to
			// subscribers.
			e.Cancel = true;
			handler.Invoke(e);
		};
	}
}
