/*
 * Immutable snapshot of the four parts published by LanralinSummarizer. With returns an updated
 * copy, or the same instance when every part is unchanged by reference.
 */
using Mibelio.Views.Lanralin;
using System;
using System.Collections.Generic;

namespace Mibelio.Views
{
    public class LanralinView : IView
    {
        public readonly IDictionary<Guid, IncidentFullSummary> IncidentCases;
        public readonly IEnumerable<PersonSummary> PersonsState;
        public readonly IEnumerable<Guid> NeedUpdateIncidents;
        public readonly IEnumerable<int> PersonsWithOpenIncidents;

        /// <summary>
        /// Parameters are stored as given, null included; a null part can later be filled only by
        /// passing a non-null value to With.
        /// </summary>
        public LanralinView(
                IDictionary<Guid, IncidentFullSummary> IncidentCases,
                IEnumerable<PersonSummary> PersonsState,
                IEnumerable<Guid> NeedUpdateIncidents,
                IEnumerable<int> PersonsWithOpenIncidents
            )
        {
            this.PersonsState = PersonsState;
            this.IncidentCases = IncidentCases;
            this.NeedUpdateIncidents = NeedUpdateIncidents;
            this.PersonsWithOpenIncidents = PersonsWithOpenIncidents;
        }

        public LanralinView With(
                IDictionary<Guid, IncidentFullSummary> IncidentCases = null,
                IEnumerable<PersonSummary> PersonsState = null,
                IEnumerable<Guid> NeedUpdateIncidents = null,
                IEnumerable<int> PersonsWithOpenIncidents = null
                )
        {
            // Each null argument keeps the current part, so With(null, persons) replaces only
            // PersonsState.
            var cases = IncidentCases ?? this.IncidentCases;
            var persons = PersonsState ?? this.PersonsState;
            var needUpdate = NeedUpdateIncidents ?? this.NeedUpdateIncidents;
            var withOpen = PersonsWithOpenIncidents ?? this.PersonsWithOpenIncidents;

            // Reference equality on all four parts decides reuse, so calling With with no
            // arguments returns this, while a recomputed but equal collection still creates a new
            // view.
            if (this.IncidentCases == cases && 
                    this.PersonsState == persons &&
                    this.NeedUpdateIncidents == needUpdate &&
                    this.PersonsWithOpenIncidents == withOpen
                    )
                return this;
            else
                return new LanralinView(cases, persons, needUpdate, withOpen);
        }
    }
}
