/*
 * Carries a single boolean answer about other employers, mapped to the shared BooleanStoryType by
 * OtherEmployersStoryDTOExtensions.
 */
using System;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class OtherEmployersStory : SentStory
    {
        public bool Valid;

        public OtherEmployersStory(Guid storyId, DateTime creation, bool valid)
            : base(storyId, creation, StoryType.OtherEmployers)
        {
            this.Valid = valid;
        }
        public Kle.Xsd.V1.BooleanStoryType ToDTO() => OtherEmployersStoryDTOExtensions.ToDTO(this);
    }
}
