/*
 * Immutable pair of settlement and KLE-status collections. With builds an updated copy, or reuses
 * the current instance when nothing changes.
 */
using Mibelio.Views.CS;
using System.Collections.Generic;

namespace Mibelio.Views
{
    public class CSView : IView
    {
        public readonly IEnumerable<SettlementsForSalaires> Indemnities;
        public readonly IEnumerable<KleStatus> KleStatus;

        public CSView(
                IEnumerable<SettlementsForSalaires> Indemnities,
                IEnumerable<KleStatus> KleStatus
                )
        {
            this.Indemnities = Indemnities;
            this.KleStatus = KleStatus;
        }

        public CSView With(
                IEnumerable<SettlementsForSalaires> Indemnities = null,
                IEnumerable<KleStatus> KleStatus = null
                )
        {
            var indemnities = Indemnities ?? this.Indemnities;
            var kleStatus = KleStatus ?? this.KleStatus;

            // Comparison is by reference, so a freshly built collection with equal contents still
            // yields a new view, while passing null for both arguments returns this. Because null
            // means keep, With cannot reset a part to null.
            if (this.Indemnities == indemnities && this.KleStatus == kleStatus)
                return this;
            else
                return new CSView(indemnities, kleStatus);
        }
    }
}
