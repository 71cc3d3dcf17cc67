/*
 * Read-side queries over the accessors, each returning a one-element observable. The value is
 * computed when the method is called, not on subscription, so lookup and parsing errors come from
 * the call itself; for example, a malformed id makes Guid.Parse throw FormatException before any
 * observable exists.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Alririo;
using Mibelio.Data.KLE;
using Mibelio.DataAccess;
using Mibelio.Views.Lanralin;

namespace Mibelio.Api
{
    public class Queries : IDisposable
    {
        private readonly Accessors accessors;

        public Queries(Accessors accessors)
        {
            this.accessors = accessors;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The status text is converted to IncidentStatus, and the summaries come back as one
        /// dictionary keyed by Guid, typed as object.
        /// </summary>
        public IObservable<object> GetIncidentCaseSummaries(string status)
        {
            return new List<IDictionary<Guid, IncidentShortSummary>>
                {
                    IncidentsSummarizer.SummarizeIncidents(status.ToEnum<IncidentStatus>(), accessors)
                }
                .ToObservable();
        }

        public IObservable<IncidentFullSummary> GetIncidentCase(string id)
        {
            return new List<IncidentFullSummary> { IncidentsSummarizer.SummarizeFull(accessors.Incidents.Get(Guid.Parse(id)), accessors) }
                .ToObservable();
        }

        public IObservable<object> GetPersonSummaries()
        {
            return new List<IEnumerable<PersonSummary>> { PersonsSummarizer.SummarizePersons(accessors) }.ToObservable();
        }

        public IObservable<Document> GetDocument(string id)
        {
            return new List<Document> { accessors.Documents.Get(Guid.Parse(id)) }.ToObservable();
        }
    }
}
