/*
 * Builds one typed accessor per table over a single IStorage and shares that storage and one
 * change stream among them. Each accessor receives this object and calls OnChange after a write,
 * which pushes the DataChange to every subscriber of GetChanges. EnumerateTables lists the table
 * names the factory hands to storage, so it must be kept in step with the set of accessors when a
 * table is added.
 */
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Mibelio.DataAccess
{
    public class Accessors : IDisposable
    {
        public Accessors(IStorage storage)
        {
            Storage = storage;
            // The subject is created before the accessors, so it already exists when any of them
            // could report a change.
            changesSubject = new Subject<DataChange>();

            Companies = new Companies(storage, this);
            Institutions = new Institutions(storage, this);
            Persons = new Persons(storage, this);
            Workplaces = new Workplaces(storage, this);
            Incidents = new Incidents(storage, this);
            ReceivedStories = new ReceivedStories(storage, this);
            SentStories = new SentStories(storage, this);
            Documents = new Documents(storage, this);
        }

        public static IEnumerable<string> EnumerateTables()
        {
            yield return Mibelio.DataAccess.Companies.TableName;
            yield return Mibelio.DataAccess.Incidents.TableName;
            yield return Mibelio.DataAccess.Institutions.TableName;
            yield return Mibelio.DataAccess.Persons.TableName;
            yield return Mibelio.DataAccess.ReceivedStories.TableName;
            yield return Mibelio.DataAccess.SentStories.TableName;
            yield return Mibelio.DataAccess.Workplaces.TableName;
            yield return Mibelio.DataAccess.Documents.TableName;
        }

        public Companies Companies { get; }

        public Incidents Incidents { get; }

        public Institutions Institutions { get; }

        public Persons Persons { get; }

        public ReceivedStories ReceivedStories { get; }

        public SentStories SentStories { get; }

        public Workplaces Workplaces { get; }

        public Documents Documents { get; }

        public IStorage Storage { get; }

        public void Dispose()
        {
            // The change stream is shut down before the storage it reports on is disposed.
            changesSubject.Dispose();
            Storage.Dispose();
        }

        public IObservable<DataChange> GetChanges()
        {
            // AsObservable hides the subject, so callers can subscribe but cannot push changes;
            // only OnChange does.
            return changesSubject.AsObservable();
        }

        public void OnChange(DataChange change)
        {
            changesSubject.OnNext(change);
        }

        private readonly Subject<DataChange> changesSubject;
    }
}
