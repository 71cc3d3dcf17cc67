/*
 * Holds one institution's story status and its last modification time, and adds ToSummary to build
 * it from an InstitutionStoryStatus; StoryStatusSummary.FromGroup uses that once per institution.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.KLE;
using System;

namespace Mibelio.Views.Lanralin
{
    public class ByInsuranceStatusSummary
    {
        /// <summary>
        /// StringEnumConverter makes Json.NET write the enum as its name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public StoryStatus Status;
        public DateTime LastModificationDate;

        public ByInsuranceStatusSummary(StoryStatus status, DateTime lastModificationDate)
        {
            Status = status;
            LastModificationDate = lastModificationDate;
        }
    }


    public static class InstitutionStoryStatusExtensions
    {
        public static ByInsuranceStatusSummary ToSummary(this InstitutionStoryStatus self)
        {
            return new ByInsuranceStatusSummary(self.Status, self.LastModificationDate);
        }
    }
}
