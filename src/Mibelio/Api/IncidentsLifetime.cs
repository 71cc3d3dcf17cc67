/*
 * Keeps a set of company case ids and turns them into a stream of polling requests. GetXmlRequests
 * collects ids from items added to the collection, from incidents open at subscription and from
 * later incident upserts. For each id it starts a timer that rereads the incident and emits the
 * requests the incident generates. Polling for a case stops when its incident leaves Open or
 * Relapsed, or when its id is removed or the collection is reset, which Dispose does by clearing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Alririo.Diagnostics;
using Mibelio.Data.KLE;
using Mibelio.DataAccess;

namespace Mibelio.Api
{
    public class IncidentsLifetime : ObservableCollection<Guid>, IDisposable
    {
        private readonly Accessors accessors;
        private readonly bool defaultTestCase;
        private readonly string monitoringId;

        public IncidentsLifetime(Accessors accessors, bool testCase, string monitoringId)
        {
            this.accessors = accessors;
            defaultTestCase = testCase;
            this.monitoringId = monitoringId;
        }

        public IObservable<XmlRequest> GetXmlRequests(TimeSpan timeOffset = default(TimeSpan))
        {
            return GetCompanyCaseIds().SelectMany(companyCaseId =>
            {
                // A zero or omitted offset means two minutes, because TimeSpan.Zero equals
                // default(TimeSpan); for example, GetXmlRequests() and
                // GetXmlRequests(TimeSpan.Zero) both poll each case at 0, 2, 4 minutes and so on.
                return GetIncidentXmlRequests(companyCaseId, timeOffset.Equals(default(TimeSpan)) ? new TimeSpan(0, 2, 0) : timeOffset);
            });
        }

        public void Dispose()
        {
            ClearItems();
        }

        private IObservable<XmlRequest> GetIncidentXmlRequests(Guid companyCaseId, TimeSpan timeOffset)
        {
            // The first tick fires at once and later ones fire every timeOffset, and each tick
            // uses the latest incident seen. WithLatestFrom drops ticks that arrive before any
            // incident value. Polling is held back while the declaration is Prepared or Sending,
            // but once a tick passes that check SkipWhile never holds it back again. TakeWhile
            // ends the stream at the first tick whose incident is neither Open nor Relapsed.
            return Observable
                .Concat(Observable.Return(0L), Observable.Interval(timeOffset))
                .WithLatestFrom(GetIncident(companyCaseId), (tick, incident) => incident)
                .SkipWhile(
                    incident => incident.History.DeclarationStory.Status == StoryStatus.Prepared ||
                                incident.History.DeclarationStory.Status == StoryStatus.Sending)
                .TakeWhile(
                    incident => incident.Status == IncidentStatus.Open || incident.Status == IncidentStatus.Relapsed)
                .TakeUntil(OnRemovedCompanyCaseId(companyCaseId))
                .SelectMany(incident => GetIncidentPollingRequests(incident));
        }

        private IObservable<XmlRequest> GetIncidentPollingRequests(Incident incident)
        {
            // Observable.Create turns an exception thrown by GeneratePollingRequests into OnError
            // on this sequence, and through SelectMany that error also ends the sequence returned
            // by GetXmlRequests.
            return Observable.Create<XmlRequest>(observer =>
            {
                try
                {
                    return incident.GeneratePollingRequests(defaultTestCase, monitoringId, accessors)
                        .Select(xmlData => new XmlRequest(XmlOperation.Polling, XmlExtensions.Serialize(xmlData.RequestType), xmlData.StoryIds, xmlData.IncidentId, xmlData.InsuranceIds))
                        .ToObservable()
                        .Do(xmlRequest =>
                        {
                            TraceMT.WriteLine("Sending polling request of incident {0} to {1}", xmlRequest.IncidentId, String.Join(", ", xmlRequest.InsuranceIds));
                        })
                        .Subscribe(observer);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                }

                // Reached only after a caught exception; on success the subscription to the
                // generated requests is returned above, so disposing it stops them.
                return Disposable.Empty;
            });
        }

		private IObservable<Incident> GetIncident(Guid companyCaseId)
        {
            // The incident is read once when this method runs and read again after every upsert of
            // this case in the incidents table; other entities, other cases and other operations
            // are filtered out.
            return Observable.Concat(Observable.Return(accessors.Incidents.Get(companyCaseId)),
                accessors.GetChanges()
                    .Where(change =>
                        change.EntityName == Incidents.TableName && change.EntityId == companyCaseId &&
                        change.Operation == DataOperation.Upsert)
                    .Select(change => accessors.Incidents.Get(companyCaseId)));
        }

        private IObservable<Unit> OnRemovedCompanyCaseId(Guid companyCaseId)
        {
            return GetEvents()
                .Where(change => change.EventArgs.Action == NotifyCollectionChangedAction.Remove ||
                                 change.EventArgs.Action == NotifyCollectionChangedAction.Reset)
                .SelectMany(change =>
                {
                    // A Reset carries no old items, so it counts as removing this case and stops
                    // its polling; a Remove stops it only when this id is among the removed items.
                    if (change.EventArgs.Action != NotifyCollectionChangedAction.Remove)
                    {
                        return new List<Guid> { companyCaseId }.ToObservable();
                    }

                    return change.EventArgs.OldItems.OfType<Guid>().ToObservable();
                })
                .Where(item => item == companyCaseId)
                .Select(_ => Unit.Default);
        }

        private IObservable<Guid> GetCompanyCaseIds()
        {
            // Distinct starts one polling stream per id for each subscription, even when the same
            // id arrives from more than one of these three sources, such as an open incident that
            // is later upserted.
            return GetAddedCompanyIds()
                .Merge(accessors.Incidents.GetOpen().Select(incident => incident.CompanyCaseID).ToObservable())
                .Merge(
                    accessors.GetChanges()
                        .Where(change => change.EntityName == Incidents.TableName &&
                                         change.Operation == DataOperation.Upsert)
                        .Select(change => change.EntityId))
                .Distinct();
        }

        private IObservable<Guid> GetAddedCompanyIds()
        {
            return GetEvents()
                .Where(
                    change => change.EventArgs.Action == NotifyCollectionChangedAction.Add ||
                              change.EventArgs.Action == NotifyCollectionChangedAction.Reset)
                .TakeWhile(change => change.EventArgs.Action == NotifyCollectionChangedAction.Add)
                .SelectMany(change => change.EventArgs.NewItems.OfType<Guid>().ToObservable());
        }

        private IObservable<EventPattern<NotifyCollectionChangedEventArgs>> GetEvents()
        {
            return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                handler => CollectionChanged += handler, handler => CollectionChanged -= handler);
        }
    }
}
