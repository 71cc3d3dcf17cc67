/*
 * Maps an agreement story to its DTO, whose only content is an Item chosen by the story's
 * agreement kind.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class AgreementStoryDTOExtensions
    {
        public static AgreementType ToDTO(this AgreementStory self)
        {
            return new AgreementType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Item = self.ToItemDTO()
            };
        }

        public static object ToItemDTO(this AgreementStory self)
        {
            // A predefined insurance goes through ToValue and a free-text one is copied as is. No
            // other insurance is marked by an EmptyType object, and any other kind leaves Item
            // null.
            switch (self.AgreementType)
            {
                case AgreementChoice.OtherInsurancePredefined:
                    return self.OtherInsurancePredefined.ToValue();
                case AgreementChoice.OtherInsurance:
                    return self.OtherInsurance;
                case AgreementChoice.NoOtherInsurance:
                    return new EmptyType();
                default:
                    return null;
            }
        }
    }
}
