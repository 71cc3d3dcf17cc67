/*
 * Maps an annual-salary story to its DTO, whose Items array comes either from the salary mapper or
 * from a no-incapacity marker.
 */
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class AnnualSalaryStoryDTOExtensions
    {
        public static AnnualSalaryType ToDTO(this AnnualSalaryStory self)
        {
            return new AnnualSalaryType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Items = self.ToItemsDTO()
            };
        }

        private static object[] ToItemsDTO(this AnnualSalaryStory self)
        {
            // An actual salary hands the whole array to AnnualSalary.ToDTO. No incapacity to work
            // becomes a one-element array holding only an EmptyType, and any other choice gives
            // null Items.
            switch (self.AnnualSalaryType)
            {
                case AnnualSalaryChoice.AnnualSalary:
                    return self.AnnualSalary.ToDTO();

                case AnnualSalaryChoice.NoIncapacityToWork:
                    return new object[]
                    {
                        new EmptyType()
                    };

                default:
                    return null;
            }
        }
    }
}
