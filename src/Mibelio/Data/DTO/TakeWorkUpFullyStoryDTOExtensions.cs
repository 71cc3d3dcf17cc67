/*
 * Maps a take-work-up story to its DTO, where a single Item holds the chosen value and
 * ItemElementName names which of four elements it is.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class TakeWorkUpFullyStoryDTOExtensions
    {
        public static TakeWorkUpFullyType ToDTO(this TakeWorkUpFullyStory self)
        {
            // These defaults matter: a choice value outside the four cases leaves Item null while
            // ItemElementName stays Unknown.
            object value = null;
            var takeWorkUpChoice = ItemChoiceType2.Unknown;
            // The story uses the DTO's own choice enum, so each case copies its value and sets the
            // same enum member as the element name, which keeps the pair consistent.
            switch (self.TakeWorkUpFullyType)
            {
                case ItemChoiceType2.ExpectedIncapacityToWork:
                    value = self.ExpectedIncapacityToWork.ToValue();
                    takeWorkUpChoice = ItemChoiceType2.ExpectedIncapacityToWork;
                    break;
                case ItemChoiceType2.ExpectedLastDayOfIncapacityToWork:
                    value = self.ExpectedLastDayOfIncapacityToWork.ToValue();
                    takeWorkUpChoice = ItemChoiceType2.ExpectedLastDayOfIncapacityToWork;
                    break;
                case ItemChoiceType2.TakeWorkUpFullyDate:
                    value = self.TakeWorkUpFullyDate.ToValue();
                    takeWorkUpChoice = ItemChoiceType2.TakeWorkUpFullyDate;
                    break;
                // Unknown has no value of its own and is marked by an EmptyType.
                case ItemChoiceType2.Unknown:
                    value = new EmptyType();
                    takeWorkUpChoice = ItemChoiceType2.Unknown;
                    break;
            }

            return new TakeWorkUpFullyType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Item = value,
                ItemElementName = takeWorkUpChoice
            };
        }
    }
}
