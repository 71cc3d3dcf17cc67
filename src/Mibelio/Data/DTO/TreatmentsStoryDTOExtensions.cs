/*
 * Maps a treatments story to its DTO. The initial treatment and every further treatment pass
 * through the same address mapper, and further treatments keep their original order.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;
using System.Linq;

namespace Mibelio.Data.DTO
{
    public static class TreatmentsStoryDTOExtensions
    {
        public static TreatmentsType ToDTO(this TreatmentsStory self)
        {
            return new TreatmentsType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                FurtherTreatment = self.FurtherTreatments.Select(f => f.ToDTO()).ToArray(),
                InitialTreatment = self.InitialTreatment.ToDTO()
            };
        }

        private static TreatmentAddressExtensionType ToDTO(this TreatmentAddress self)
        {
            // The nested address goes through its own mapper; the contact and registry fields are
            // copied, with UID_BFS landing in UIDBFS.
            return new TreatmentAddressExtensionType
            {
                Address = self.Address.ToDTO(),
                EmailAddress = self.EmailAddress,
                GLNNumber = self.GLNNumber,
                MobilePhoneNumber = self.MobilePhoneNumber,
                PhoneNumber = self.PhoneNumber,
                TreatmentInstitution = self.TreatmentInstitution,
                UIDBFS = self.UID_BFS,
                ZSRNumber = self.ZSRNumber
            };
        }
    }
}
