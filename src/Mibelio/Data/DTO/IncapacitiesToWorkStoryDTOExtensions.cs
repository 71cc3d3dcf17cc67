/*
 * Maps an incapacity-to-work story to its DTO, either as a single no-incapacity marker or as one
 * entry per recorded incapacity. Each entry carries its start date, a rounded percentage and an
 * end-of-validity block. That block fills its Items and ItemsElementName arrays in lockstep.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;
using System.Linq;

namespace Mibelio.Data.DTO
{
    public static class IncapacitiesToWorkStoryDTOExtensions
    {
        public static IncapacitiesToWorkType ToDTO(this IncapacitiesToWorkStory self)
        {
            return new IncapacitiesToWorkType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Items = self.ToItemsDTO()
            };
        }

        private static object[] ToItemsDTO(this IncapacitiesToWorkStory self)
        {
            // The no-incapacity flag wins: when it is set, the recorded incapacities are ignored
            // and only an EmptyType is emitted.
            if (self.NoIncapacityToWork.ToValue())
            {
                return new object[]
                {
                    new EmptyType()
                };
            }

            return self.IncapacitiesToWork
                .Select(incapacity => incapacity.ToDTO()).ToArray();
        }

        private static IncapacityToWorkType ToDTO(this IncapacityToWork self)
        {
            return new IncapacityToWorkType
            {
                EffectiveFrom = self.EffectiveFrom,
                Percentage = self.Percentage.Round(),
                Valid = self.Valid.ToDTO()
            };
        }

        private static ValidToType ToDTO(this ValidTo self)
        {
            // Unknown is checked first, so an unknown end overrides any To date or take-up date
            // that is also present.
            if (self.Unknown.ToValue())
            {
                var dto = new ValidToType();
                dto.Items = new[] { new EmptyType() };
                dto.ItemsElementName = new[] { ItemsChoiceType1.Unknown };

                return dto;
            }

            // Both arrays must keep the same length and order, since each name describes the item
            // at its index; with a take-up date there are two entries, otherwise one.
            if (self.TakeWorkUpFullyDate.HasValue)
            {
                var dto = new ValidToType();
                dto.Items = new object[] { self.To.ToValue(), self.TakeWorkUpFullyDate.ToValue() };
                // The second name is paired by index with the take-up date.
                dto.ItemsElementName = new[] { ItemsChoiceType1.ValidTo, ItemsChoiceType1.TakeWorkUpFullyDate };

                return dto;
            }
            else
            {
                var dto = new ValidToType();
                dto.Items = new object[] { self.To.ToValue() };
                dto.ItemsElementName = new[] { ItemsChoiceType1.ValidTo };

                return dto;
            }
        }
    }
}
