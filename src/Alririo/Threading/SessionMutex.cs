using System;
using System.Globalization;
using System.IO;
using System.Reactive.Disposables;
using System.Threading;
using Alririo.IO;

namespace Alririo.Threading
{
	/// <summary>
	/// A named lock shared by the processes of the session: an exclusively opened file in the
	/// company application data folder, which the system releases when its process ends.
	/// </summary>
	public class SessionMutex : IDisposable
	{
		/// <summary>
		/// Waits until the lock is acquired.
		/// </summary>
		public SessionMutex(bool shared, string name, bool initiallyOwned)
		{
			while (!TryOpen(name, out file))
				Thread.Sleep(10);
		}

		/// <summary>
		/// Takes the lock if no other process holds it, without waiting; created tells which.
		/// </summary>
		public SessionMutex(string name, bool shared, out bool created)
		{
			created = TryOpen(name, out file);
		}

		public void Dispose() => file?.Dispose();

		private static bool TryOpen(string name, out FileStream file)
		{
			try
			{
				file = new FileStream(Path.Combine(SpecialDirectories.CompanyApplicationData, "." + name.Replace('/', '_') + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				return true;
			}
			catch (IOException)
			{
				file = null;
				return false;
			}
		}

		private readonly FileStream file;
	}

	public static class AlririoThreading_ThreadExtensions
	{
		/// <summary>
		/// Makes a writable copy of the thread's culture current and lets the action edit it; the
		/// former culture comes back on dispose.
		/// </summary>
		public static IDisposable EditCurrentCulture(this Thread self, Action<CultureInfo> edit)
		{
			var previous = self.CurrentCulture;
			var culture = (CultureInfo)previous.Clone();
			self.CurrentCulture = culture;
			edit(culture);
			return Disposable.Create(() => self.CurrentCulture = previous);
		}

		public static IDisposable SetInvariantCulture(this Thread self)
		{
			var previous = self.CurrentCulture;
			self.CurrentCulture = CultureInfo.InvariantCulture;
			return Disposable.Create(() => self.CurrentCulture = previous);
		}
	}
}
