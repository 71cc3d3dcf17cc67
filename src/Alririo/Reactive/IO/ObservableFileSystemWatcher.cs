/*
 * Merges the watcher's change, create, delete and rename events into one stream of their
 * arguments, optionally moved onto a scheduler. Start turns raising on and its disposable turns it
 * off again, while Dispose releases the watcher.
 */
using System;
using System.IO;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Alririo.Reactive.IO
{
	/// <summary>
	/// The changes to the files of a folder that match the filter, as an observable; nothing is
	/// raised before Start.
	/// </summary>
	public class ObservableFileSystemWatcher : IDisposable
	{
		public ObservableFileSystemWatcher(string path, string filter, IScheduler scheduler)
		{
			// Creating the folder first lets the watcher be built for a folder that does not exist
			// yet.
			Directory.CreateDirectory(path);
			watcher = new FileSystemWatcher(path, filter);

			var changes = new[]
			{
				Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(h => watcher.Changed += h, h => watcher.Changed -= h),
				Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(h => watcher.Created += h, h => watcher.Created -= h),
				Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(h => watcher.Deleted += h, h => watcher.Deleted -= h),
				Observable.FromEventPattern<RenamedEventHandler, FileSystemEventArgs>(h => watcher.Renamed += h, h => watcher.Renamed -= h),
			}.Merge().Select(e => e.EventArgs);

			Changed = scheduler == null ? changes : changes.ObserveOn(scheduler);
		}

		public IObservable<FileSystemEventArgs> Changed { get; }

		public IDisposable Start()
		{
			watcher.EnableRaisingEvents = true;
			// Stopping leaves the watcher usable, so Start may be called again.
			return Disposable.Create(() => watcher.EnableRaisingEvents = false);
		}

		public void Dispose() => watcher.Dispose();

		private readonly FileSystemWatcher watcher;
	}
}
