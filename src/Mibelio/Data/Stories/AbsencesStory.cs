/*
 * Defines a sent story that carries a sequence of absences, each with an hour count and a
 * From–Until span. ToDTO converts the story to the KLE absences type by delegating to
 * AbsencesStoryDTOExtensions.
 */
using System;
using System.Collections.Generic;
using Kle.Xsd.V1;
using Mibelio.Data.DTO;
using Mibelio.Data.Stories;

namespace Mibelio.Data.Stories
{
    public class AbsencesStory : SentStory
    {
        public IEnumerable<Absence> Absences;

        public AbsencesStory(Guid storyId, DateTime creation, IEnumerable<Absence> absences)
            : base(storyId, creation, StoryType.Absences)
        {
            Absences = absences;
        }

        /// <summary>
        /// The mapping lives in AbsencesStoryDTOExtensions; this method only forwards the whole
        /// story to it.
        /// </summary>
        public AbsencesType ToDTO()
        {
            return AbsencesStoryDTOExtensions.ToDTO(this);
        }
    }

    public class Absence
    {
        public decimal Hours;
        public DateTime From;
        public DateTime Until;

        public Absence(decimal hours, DateTime from, DateTime until)
        {
            Hours = hours;
            From = from;
            Until = until;
        }
    }
}
