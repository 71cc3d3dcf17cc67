/*
 * Runs named commands one at a time from a queue, each inside a storage transaction, and answers
 * named queries. Both are found by reflection on Commands and Queries. RunCommand feeds the queue,
 * and the subscription set up by ExecuteCommands takes each entry and calls ExecuteCommand, which
 * commits or rolls back and reports the outcome on the notification subject. GetNotifications
 * merges those outcomes with throttled data-change events. Commands, Queries and the storage share
 * one Accessors instance.
 */
using Alririo.Diagnostics;
using System.Collections.Generic;
using Mibelio.Base;
using Mibelio.DataAccess;
using Mibelio.Storage;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;

namespace Mibelio.Api
{
	public class APICommunication : IDisposable
	{
		/// <summary>
		/// Builds its own accessors for the storage type; an unsupported type throws before the
		/// other constructor runs.
		/// </summary>
		public APICommunication
		(
			StorageType storageType,
			string folder,
			string monitoringId = "quanotra",
			bool enableLifetimeManagement = false,
			bool defaultTestCase = false
		)
			: this
			(
				CreateAccessors (storageType, folder),
				monitoringId,
				enableLifetimeManagement,
				defaultTestCase
			)
		{
			// Accessors created here belong to this instance, so they join the disposables;
			// accessors passed to the other constructor are not added.
			this.disposable.Add (this.accessors);
		}

		public APICommunication
		(
			Accessors accessors,
			string monitoringId = "quanotra",
			bool enableLifetimeManagement = false,
			bool defaultTestCase = false
		)
		{
			this.accessors = accessors;
			this.Commands = new Commands (this.accessors, defaultTestCase, monitoringId, enableLifetimeManagement);
			this.commandsQueue = new DispatchQueue<Tuple<string, object>> ();
			this.Queries = new Queries (this.accessors);
			this.notificationSubject = new Subject<INotification> ();

			// CompositeDisposable disposes in the order added: the subject, Queries, the
			// command-loop subscription, and last any accessors added above.
			this.disposable = new CompositeDisposable
			{
				this.notificationSubject,
				this.Queries,
				ExecuteCommands ()
			};
		}

		public IStorage Storage => this.accessors.Storage;

		/// <summary>
		/// Each call builds a new merged stream. The throttle keeps only the last change of a
		/// burst: with the one-second default, changes 200 ms apart emit a single DataChanged one
		/// second after the last. Command and rollback notifications are not throttled.
		/// </summary>
		public IObservable<INotification> GetNotifications(IScheduler scheduler = null)
		{
			if (scheduler == null)
				scheduler = Scheduler.Default;

			return Observable.Merge
			(
				this.notificationSubject,
				this.accessors.GetChanges ()
					.Throttle (NotificationsThrottlingTime, scheduler)
					.Select (change => new DataChanged (change))
			);
		}

		public void Dispose ()
		{
			this.disposable.Dispose ();
		}
		public void RunCommand(string command, object args = null)
		{
			// The command is run by the subscription from ExecuteCommands, not here; the caller
			// waits on what Feed returns.
			this.commandsQueue.Feed (Tuple.Create (command, args)).Wait ();
		}
		/// <summary>
		/// The lookup runs only on subscribe. An unknown name, a wrong argument count, or a result
		/// that is not IObservable&lt;object&gt; reaches the subscriber through OnError instead of
		/// being thrown here.
		/// </summary>
		public IObservable<object> RunQuery(string name, object[] args = null)
		{
			return Observable.Create
			(
				delegate (IObserver<object> observer)
				{
					try
					{
						var arguments = args.Ensure ().ToArray ();
						var methodInfo = this.Queries.GetType ().GetMethod (name);
						var query = methodInfo.Invoke (this.Queries, arguments);
						var queryObservable = query as IObservable<object>;

						return queryObservable.Subscribe (observer);
					}
					catch (TargetInvocationException ex)
					{
						observer.OnError (ex.InnerException);
						return Disposable.Empty;
					}
					catch (Exception ex)
					{
						observer.OnError (ex);
						return Disposable.Empty;
					}
				}
			);
		}

		public Commands Commands { get; }
		public Queries Queries { get; }

		/// <summary>
		/// PrepareIncidentCase has a string and a typed overload but is listed once after Distinct.
		/// Extension methods from CommandsEx are declared on another type and are never listed.
		/// </summary>
		public static IEnumerable<string> GetCommands()
		{
			return typeof (Commands)
				.GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Select (method => method.Name)
				.Where (methodName => (methodName != "Dispose") &&
						(methodName != "GetXmlRequests") &&
						(methodName != "PushXmlRequests"))
				.Distinct ()
				.ToList ();
		}

		public static IEnumerable<string> GetQueries()
		{
			return typeof (Queries)
				.GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				.Select (method => method.Name)
				.Where (methodName => methodName != "Dispose")
				.Distinct ()
				.ToList ();
		}

		/// <summary>
		/// The loop ends only when the queue's stream completes or fails. On completion it disposes
		/// the queue, Commands and accessors, logging any failure there, and still completes.
		/// Exceptions from a command are caught in ExecuteCommand and do not take the error path.
		/// </summary>
		private IDisposable ExecuteCommands()
		{
			return Observable.Create
			(
				delegate (IObserver<Unit> observer)
				{
					return this.commandsQueue.Get ()
							.Do (command => ExecuteCommand (command.Item1, command.Item2))
							.Subscribe
					(
						notification => { },
						ex => observer.OnError (ex),
						() => 
						{
							try
							{
								this.commandsQueue.Dispose ();
								this.Commands.Dispose ();
								this.accessors.Dispose ();
							}
							catch (Exception ex)
							{
								TraceMT.WriteLine ("Exception disposing resources");
								TraceMT.WriteLine (ex.Message);
								TraceMT.WriteLine (ex.StackTrace);
							}
							finally
							{
								observer.OnCompleted ();
							}
						}
					);
				}
			).Subscribe ();
		}
		/// <summary>
		/// One command is one transaction: a commit is followed by CommandExecuted. Any exception,
		/// including one from the commit or from a name with no matching method, is logged and the
		/// transaction aborted. RollbackExecuted is sent with that exception even when the abort
		/// fails.
		/// </summary>
		private void ExecuteCommand(string command, object args)
		{
			try
			{
				this.accessors.Storage.BeginTransaction ();

				try
				{
					// Picks the overload by the runtime type of args, for example string JSON
					// versus a typed parameter object; null args picks the overload without parameters.
					var methodInfo = this.Commands.GetType ().GetMethod (command, args == null ? Type.EmptyTypes : new Type[] { args.GetType () });

					methodInfo.Invoke (this.Commands, args == null ? null : new object[] { args });
				}
				catch (TargetInvocationException ex)
				{
					// Rethrows the command's own exception so the log and RollbackExecuted carry
					// it rather than the reflection wrapper.
					throw ex?.InnerException ?? ex;
				}

				this.accessors.Storage.CommitTransaction ();

				this.notificationSubject.OnNext (new CommandExecuted (command));
			}
			catch (Exception e)
			{
				TraceMT.WriteLine ("Exception executing command {0}, rolling back", command);
				TraceMT.WriteLine (e.Message);
				TraceMT.WriteLine (e.StackTrace);

				try
				{
					this.accessors.Storage.AbortTransaction ();
				}
				catch (Exception ex)
				{
					TraceMT.WriteLine ("Exception rolling back transaction");
					TraceMT.WriteLine (ex.Message);
					TraceMT.WriteLine (ex.StackTrace);
				}
				finally
				{
					this.notificationSubject.OnNext (new RollbackExecuted (command, e));
				}
			}
		}
		private static Accessors CreateAccessors(StorageType storageType, string folder)
		{
			switch (storageType)
			{
				case StorageType.Memory:
					return AccessorsFactory.CreateMemory ();

				case StorageType.SQLite:
					return AccessorsFactory.CreateSQLite (folder, "Kle.sqlite");

				default:
					throw new ArgumentException ($"Storage of type {storageType} is unsupported");
			}
		}

		/// <summary>
		/// One second. It is read on each GetNotifications call, so a change only affects streams
		/// created afterwards.
		/// </summary>
		public static TimeSpan NotificationsThrottlingTime = new TimeSpan (0, 0, 1);

		private readonly DispatchQueue<Tuple<string, object>> commandsQueue;
		private readonly Accessors accessors;
		private readonly CompositeDisposable disposable;
		private readonly Subject<INotification> notificationSubject;
	}
}
