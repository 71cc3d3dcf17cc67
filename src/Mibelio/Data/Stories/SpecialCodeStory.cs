/*
 * Carries a single code string, converted to SpecialCodeType by SpecialCodeStoryDTOExtensions
 * through ToDTO.
 */
using System;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class SpecialCodeStory : SentStory
    {
        public string Code;

        public SpecialCodeStory(Guid storyId, DateTime creation, string code)
            : base(storyId, creation, StoryType.SpecialCode)
        {
            this.Code = code;
        }

        public Kle.Xsd.V1.SpecialCodeType ToDTO() => SpecialCodeStoryDTOExtensions.ToDTO(this);
    }
}
