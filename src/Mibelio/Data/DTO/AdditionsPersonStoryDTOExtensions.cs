/*
 * Builds the additional-person DTO from its story, including the contract, the optional end dates
 * and the optional tax-at-source details. Each nullable date is split into a value plus a
 * Specified flag taken from HasValue, so the flag alone marks whether the date is present. The
 * nested tax-at-source category is a three-way choice; a switch resolves it by setting both Item
 * and its element name.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class AdditionsPersonStoryDTOExtensions
    {
        public static AdditionsPersonType ToDTO(this AdditionsPersonStory self)
        {
            return new AdditionsPersonType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),
                Contract = self.Contract.ToDTO(),
                ContractDissolveFrom = self.ContractDissolveFrom.ToValue(),
                ContractDissolveFromSpecified = self.ContractDissolveFrom.HasValue,
                ContractFixedUntil = self.ContractFixedUntil.ToValue(),
                ContractFixedUntilSpecified = self.ContractFixedUntil.HasValue,
                JobTitle = self.JobTitle,
                Position = self.Position,
                TaxAtSource = self.TaxAtSource?.ToDTO()
            };
        }

        public static ContractType ToDTO(this Contract self)
        {
            return new ContractType
            {
                KindOf = self.KindOf,
                ValidAsOf = self.ValidAsOf
            };
        }

        private static TaxAtSourceType ToDTO(this TaxAtSource self)
        {
            return new TaxAtSourceType
            {
                TaxAtSourceCanton = self.TaxAtSourceCanton,
                TaxAtSourceCategory = self.TaxAtSourceCategory.ToDTO(),
                TaxAtSourceMunicipalityID = self.TaxAtSourceMunicipalityID
            };
        }

        private static TaxAtSourceCategoryType ToDTO(this TaxAtSourceCategory self)
        {
            // Item and ItemElementName are set as a pair so the DTO knows which of the three
            // elements the value belongs to; an unlisted choice makes the whole category null.
            switch (self.TaxAtSourceCategoryType)
            {
                case TaxAtSourceCategoryChoice.CategoryOpen:
                    return new TaxAtSourceCategoryType
                    {
                        Item = self.CategoryOpen,
                        ItemElementName = ItemChoiceType3.CategoryOpen
                    };

                case TaxAtSourceCategoryChoice.CategoryPredefined:
                    return new TaxAtSourceCategoryType
                    {
                        Item = self.CategoryPredefined,
                        ItemElementName = ItemChoiceType3.CategoryPredefined
                    };

                case TaxAtSourceCategoryChoice.TaxAtSourceCode:
                    return new TaxAtSourceCategoryType
                    {
                        Item = self.TaxAtSourceCode,
                        ItemElementName = ItemChoiceType3.TaxAtSourceCode
                    };

                default:
                    return null;
            }
        }
    }
}
