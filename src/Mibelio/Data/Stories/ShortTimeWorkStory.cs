/*
 * Holds one boolean answer on short-time work, mapped to the shared BooleanStoryType by
 * ShortTimeWorkStoryDTOExtensions.
 */
using System;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class ShortTimeWorkStory : SentStory
    {
        public bool Valid;

        public ShortTimeWorkStory(Guid storyId, DateTime creation, bool valid)
            :base(storyId, creation, StoryType.ShortTimeWork)
        {
            this.Valid = valid;
        }

        public Kle.Xsd.V1.BooleanStoryType ToDTO() => ShortTimeWorkStoryDTOExtensions.ToDTO(this);
    }
}
