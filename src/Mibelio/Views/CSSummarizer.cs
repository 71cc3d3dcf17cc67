/*
 * Keeps a CSView of settlements and KLE statuses and publishes it through a BehaviorSubject, so
 * each subscriber first gets the latest view and then each rebuilt one. The constructor computes
 * both parts from the accessors, and OnEvent recomputes only the part tied to the event before
 * pushing the result.
 */
using Mibelio.Data;
using Mibelio.DataAccess;
using Mibelio.Views.CS;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Mibelio.Views
{
    public class CSSummarizer : IViewSummarizer, IDisposable
    {
        private Accessors accessors;
        private CSView view { get; set; }
        private readonly BehaviorSubject<IView> subject;

        public CSSummarizer(Accessors accessors)
        {
            this.accessors = accessors;
            view =
                new CSView(
                        SettlementsSummarizer.Summarize(this.accessors),
                        KleStatusSummarizer.Summarize(this.accessors)
                    );
            // The subject is seeded with the initial view, so GetViews never starts empty.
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
            // Events not listed here leave the view untouched and push nothing. OnNext runs even
            // when With returns the same instance.
            switch (evt)
            {
                case Event.NewIncidentStory:
                    view =
                        view.With(
                                null,
                                KleStatusSummarizer.Summarize(accessors)
                                );
                    subject.OnNext(view);
                    break;
                case Event.NewStoryResponse:
                case Event.KleStoryStatusUpdated:
                    view =
                        view.With(
                                SettlementsSummarizer.Summarize(accessors),
                                null
                                );
                    subject.OnNext(view);
                    break;
            }
        }

    }
}
