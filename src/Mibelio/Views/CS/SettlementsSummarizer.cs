/*
 * Builds one SettlementsForSalaires per open incident. It loads each distinct received story of
 * the incident and collects the normal and correction indemnifications from settlement stories,
 * along with any covered daily allowance stories. It then groups the indemnifications by the year
 * and month in which their period ends. Each summary joins the person's EmployeePartoutNr and the
 * incident type with these month groups and the allowance stories.
 */
namespace Mibelio.Views.CS {
    using System.Collections.Generic;
    using System.Linq;
    using Mibelio.DataAccess;
    using Mibelio.Data.KLE;
    using Mibelio.Data.Stories;

    public static class SettlementsSummarizer {
        public static IEnumerable<SettlementsForSalaires> Summarize(Accessors accessors) {
            IEnumerable<Incident> incidents = accessors.Incidents.GetOpen();
            List<SettlementsForSalaires> result = new List<SettlementsForSalaires>();

            foreach (var incident in incidents) {
                List<Indemnification> indemnifications = new List<Indemnification>();
                List<IndemnificationCorrection> correctionIndemnifications = new List<IndemnificationCorrection>();
                List<CoveredDailyAllowanceStory> coveredAllowance = new List<CoveredDailyAllowanceStory>();
                // Distinct story ids mean a story received more than once is loaded only once, so
                // its indemnifications are not counted twice.
                foreach (var guid in incident.History.ReceivedStories.Select(s => s.StoryId).Distinct()) {
                    var story = accessors.ReceivedStories.Get(guid);
                    // Stories of any other type add nothing to the summary.
                    if (story is SettlementStory) {
                        SettlementStory sStory = story as SettlementStory;
                        indemnifications.AddRange(sStory.Indemnifications.Normals);
                        correctionIndemnifications.AddRange(sStory.Indemnifications.Corrections);
                    } else if (story is CoveredDailyAllowanceStory) {
                        var dStory = story as CoveredDailyAllowanceStory;
                        coveredAllowance.Add(dStory);
                    }
                }
                // Groups are keyed by the Until date as "year-month" without zero padding, so
                // month 3 gives a key ending in "-3". Normal indemnifications and corrections that
                // end in the same month share one Indemnities entry.
                var indemnitiesDict = new System.Collections.Generic.Dictionary<string, Indemnities>();
                foreach (Indemnification indemnification in indemnifications) {
                    var year = indemnification.Period.Until.Year;
                    var month = indemnification.Period.Until.Month;
                    var key = year.ToString() + "-" + month.ToString();
                    if (!indemnitiesDict.ContainsKey(key)) {
                        indemnitiesDict[key] = new Indemnities(year, month);
                    }
                    // Indemnities is replaced through With, not changed in place: the current list
                    // is copied, extended and stored back under the same key.
                    var nextIndemnity = indemnitiesDict[key].Indemnity.ToList();
                    nextIndemnity.Add(indemnification);
                    indemnitiesDict[key] = indemnitiesDict[key].With(nextIndemnity, null);
                }
                foreach (IndemnificationCorrection correction in correctionIndemnifications) {
                    // A correction is grouped by the period of its New value.
                    var year = correction.New.Period.Until.Year;
                    var month = correction.New.Period.Until.Month;
                    var key = year.ToString() + "-" + month.ToString();
                    if (!indemnitiesDict.ContainsKey(key)) {
                        indemnitiesDict[key] = new Indemnities(year, month);
                    }
                    var nextCorrection = indemnitiesDict[key].CorrectionIndemnity.ToList();
                    nextCorrection.Add(correction);
                    indemnitiesDict[key] = indemnitiesDict[key].With(null, nextCorrection);
                }

                // Groups come from the dictionary's Values, so they are not sorted by month.
                var summary = new SettlementsForSalaires(
                    accessors.Persons.Get(incident.PersonId).Particulars.EmployeePartoutNr,
                    incident.IncidentType,
                    indemnitiesDict.Values,
                    coveredAllowance
                );
                result.Add(summary);
            }
            return result;
        }
    }
}
