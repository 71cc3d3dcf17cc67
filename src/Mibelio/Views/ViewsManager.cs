/*
 * Forwards each event to every registered summarizer and merges their view streams into one
 * observable; Dispose disposes every summarizer.
 */
using Mibelio.Data;
using Mibelio.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Mibelio.Views
{
    public class ViewsManager : IDisposable
    {
        /// <summary>
        /// The list is built once in the constructor and never changed, so the set of merged
        /// streams is fixed.
        /// </summary>
        private IEnumerable<IViewSummarizer> summarizers;

        public ViewsManager(Accessors accessors)
        {
            // Only LanralinSummarizer is registered, so CSView is never published through this
            // manager.
            summarizers = new List<IViewSummarizer>()
            {
                new LanralinSummarizer(accessors)
            };
        }

        public void OnEvent(Event evt)
        {
            foreach(var summarizer in summarizers)
            {
                summarizer.OnEvent(evt);
            }
        }

        public void Dispose()
        {
            foreach(var summarizer in summarizers)
            {
                summarizer.Dispose();
            }
        }

        public IObservable<IView> GetViews()
        {
            // Merge subscribes to each summarizer's stream, so a subscriber first receives each
            // summarizer's current view and then every later push, interleaved in arrival order.
            return
                summarizers
                .Select(summarizer => summarizer.GetViews())
                .Merge();
        }
    }
}
