/*
 * Maps a person-mutation story to its DTO, copying names and validity. The optional withdrawal
 * date is split into a value and a Specified flag taken from HasValue, and Address stays null when
 * none is recorded.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class PersonMutatedStoryDTOExtensions
    {
        public static PersonMutatedType ToDTO(this PersonMutatedStory self)
        {
            return new PersonMutatedType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                ValidAsOf = self.ValidAsOf,
                Lastname = self.Lastname,
                Firstname = self.Firstname,
                WithdrawalDate = self.WithdrawalDate.ToValue(),
                WithdrawalDateSpecified = self.WithdrawalDate.HasValue,
                Address = self.Address?.ToDTO()
            };
        }
    }
}
