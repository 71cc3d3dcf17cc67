/*
 * Keeps a LanralinView with four parts (incident cases, persons, incidents needing update, and
 * persons with open incidents) and publishes it through a BehaviorSubject. The constructor
 * computes every part from the accessors. OnEvent recomputes only the parts tied to each event,
 * keeps the rest by passing null to With, and pushes the result. GetViews exposes the subject
 * read-only, and Dispose disposes it, after which OnNext in OnEvent throws
 * ObjectDisposedException.
 */
using Mibelio.Data;
using Mibelio.DataAccess;
using Mibelio.Views.Lanralin;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Mibelio.Views
{
    /// <summary>
    /// Keeps the LanralinView current by re-summarizing from accessors for each relevant event and
    /// pushing it to subscribers.
    /// </summary>
    public class LanralinSummarizer : IViewSummarizer, IDisposable
    {
        private Accessors accessors;
        private LanralinView view { get; set; }
        private readonly BehaviorSubject<IView> subject;

        public LanralinSummarizer(Accessors accessors)
        {
            this.accessors = accessors;
            var personsState = PersonsSummarizer.SummarizePersons(this.accessors);
            view =
                new LanralinView(
                        IncidentsSummarizer.SummarizeIncidents(this.accessors),
                        personsState,
                        IncidentsSummarizer.SummarizeIncidentsToUpdate(this.accessors),
                        PersonsSummarizer.SummarizeOpenIncidents(this.accessors)
                    );
            // Seeding the subject gives every new subscriber the current view at once.
            subject = new BehaviorSubject<IView>(view);
        }

        public void Dispose()
        {
            subject.Dispose();
        }

        public IObservable<IView> GetViews()
        {
            return subject.AsObservable();
        }

        public void OnEvent(Event evt)
        {
            // Events not matched below push nothing. OnNext runs even if With returned the same
            // instance, so subscribers may see a repeat.
            switch (evt)
            {
                case Event.NewPerson:
                    // A new person changes the person list and both derived lists, so three parts
                    // are recomputed while incident cases stay.
                    view =
                        view.With(
                                null,
                                PersonsSummarizer.SummarizePersons(accessors),
                                IncidentsSummarizer.SummarizeIncidentsToUpdate(accessors),
                                PersonsSummarizer.SummarizeOpenIncidents(accessors)
                                );
                    subject.OnNext(view);
                    break;
                case Event.NewDeclaration:
                    // A new declaration affects only the two derived lists; incident cases and
                    // persons are reused.
                    view =
                        view.With(
                                null,
                                null,
                                IncidentsSummarizer.SummarizeIncidentsToUpdate(accessors),
                                PersonsSummarizer.SummarizeOpenIncidents(accessors)
                                );
                    subject.OnNext(view);
                    break;
                case Event.OutcomingStoryPrepared:
                case Event.NewStoryBuffered:
                case Event.NewIncidentStory:
                    // Story events rebuild only the incident-case dictionary and keep the other
                    // three parts by reference.
                    view =
                        view.With(
                                IncidentsSummarizer.SummarizeIncidents(accessors),
                                null,
                                null,
                                null
                                );
                    subject.OnNext(view);
                    break;
                case Event.NewStoryResponse:
                case Event.KleStoryStatusUpdated:
                    // This is the same refresh as the story events above; the two groups run
                    // identical code.
                    view =
                        view.With(
                                IncidentsSummarizer.SummarizeIncidents(accessors),
                                null,
                                null,
                                null
                                );
                    subject.OnNext(view);
                    break;
            }
        }
    }
}
