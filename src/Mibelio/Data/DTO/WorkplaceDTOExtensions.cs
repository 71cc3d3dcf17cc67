/*
 * Maps a workplace to the schema type, copying its identifiers and converting its extended address
 * and company working time through their own extensions.
 */
using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class WorkplaceDTOExtensions
    {
        public static WorkplaceType ToDTO(this Workplace self)
        {
            return new WorkplaceType
            {
                workplaceID = self.WorkplaceID,

                BURREENumber = self.BUR_REE_Number,
                InHouseID = self.InHouseID,

                AddressExtended = self.AddressExtended.ToExtendedDTO(),
                CompanyWorkingTime = self.CompanyWorkingTime.ToDTO()
            };
        }
    }
}
