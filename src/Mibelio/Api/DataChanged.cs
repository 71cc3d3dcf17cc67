/*
 * Notification that carries a sequence of data changes, built from one change or from many.
 */
using System.Collections.Generic;
using System.Linq;
using Mibelio.DataAccess;

namespace Mibelio.Api
{
    public class DataChanged : INotification
    {
        public DataChanged(DataChange change) : this(new List<DataChange> { change })
        {
        }

        public DataChanged(IEnumerable<DataChange> changes)
        {
            Changes = changes;
        }

        public IEnumerable<DataChange> Changes { get; }

        /// <summary>
        /// Returns a new notification and leaves this one unchanged; Concat is deferred, so the
        /// combined sequence reads Changes again each time it is enumerated.
        /// </summary>
        public DataChanged AddChange(DataChange change)
        {
            return new DataChanged(Changes.Concat(new List<DataChange> { change }));
        }
    }
}
