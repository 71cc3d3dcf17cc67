/*
 * Combines per-institution story statuses into one worst status plus the first status recorded for
 * each institution.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.KLE;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Views.Lanralin
{
    public class StoryStatusSummary
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public StoryStatus GlobalStatus;
        public IDictionary<Guid, ByInsuranceStatusSummary> ByInsuranceStatuses;

        public StoryStatusSummary(
                StoryStatus globalStatus, 
                IDictionary<Guid, ByInsuranceStatusSummary> byInsuranceStatuses
                )
        {
            GlobalStatus = globalStatus;
            ByInsuranceStatuses = byInsuranceStatuses;
        }

        public static StoryStatusSummary FromGroup(
                IEnumerable<InstitutionStoryStatus> storyStatuses
                )
        {
            // Starting at Done means an empty input yields Done and an empty dictionary. Otherwise
            // the lowest underlying enum value seen wins; for example, statuses with values 1 and
            // 3, both below Done, give 1.
            var worstStatus = StoryStatus.Done;

            foreach (var status in storyStatuses)
            {
                if (status.Status < worstStatus)
                    worstStatus = status.Status;
            }

            // storyStatuses is enumerated a second time here. For an institution with several
            // entries, only the first in enumeration order is kept, so A:x, A:y, B:z gives {A: x,
            // B: z}.
            var byInsuranceSummary =
                storyStatuses
                .GroupBy(element => element.InstitutionId)
                .ToDictionary(group => group.Key,
                    group => group
                            .AsEnumerable()
                            .First()
                            .ToSummary());

            return new StoryStatusSummary(
                    worstStatus,
                    byInsuranceSummary
                    );
        }

    }
}
