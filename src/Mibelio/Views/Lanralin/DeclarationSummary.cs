/*
 * Describes one declaration story: its id, type, status and creation time, together with the
 * company summary and the declaration data, all stored exactly as passed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using System;

namespace Mibelio.Views.Lanralin
{
    public class DeclarationSummary
    {
        public Guid StoryID;
        /// <summary>
        /// Both enums are written as names by StringEnumConverter, so renaming an enum member
        /// changes the JSON output.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType;
        [JsonConverter(typeof(StringEnumConverter))]
        public StoryStatus Status;
        public DateTime Creation;
        public CompanySummary Company;
        public DeclarationData Data;

        public DeclarationSummary(
                Guid storyId,
                StoryType storyType,
                StoryStatus status,
                DateTime creation,
                CompanySummary company,
                DeclarationData data
            )
        {
            StoryID = storyId;
            StoryType = storyType;
            Status = status;
            Creation = creation;
            Company = company;
            Data = data;
        }
    }

}
