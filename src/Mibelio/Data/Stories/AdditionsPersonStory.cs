/*
 * Describes the employment details that a sent story carries for a person: contract kind and date,
 * position, fixed-until and dissolve-from dates, job title and tax-at-source data. Tax at source
 * nests a canton, a municipality ID and a category that holds an open string, a predefined enum
 * and a code, with TaxAtSourceCategoryType as its choice flag. ToDTO hands the story to
 * AdditionsPersonStoryDTOExtensions for conversion to the KLE schema type.
 */
using System;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class AdditionsPersonStory : SentStory
    {
        public Contract Contract;
        [JsonConverter(typeof(StringEnumConverter))]
        public PositionType Position;
        public DateTime? ContractDissolveFrom;
        public DateTime? ContractFixedUntil;
        public string JobTitle;
        public TaxAtSource TaxAtSource;
        /// <summary>
        /// The parameter order puts contractFixedUntil before contractDissolveFrom and taxAtSource
        /// before jobTitle, which differs from the field order, so positional callers must match
        /// the parameters. StoryType is fixed to AdditionsPerson.
        /// </summary>
        public AdditionsPersonStory(
            Guid storyId,
            DateTime creation,
            Contract contract,
            PositionType position,
            DateTime? contractFixedUntil,
            DateTime? contractDissolveFrom,
            TaxAtSource taxAtSource,
            string jobTitle)
            : base(storyId, creation, global::Mibelio.Data.Stories.StoryType.AdditionsPerson)
        {
            Contract = contract;
            Position = position;
            ContractFixedUntil = contractFixedUntil;
            ContractDissolveFrom = contractDissolveFrom;
            TaxAtSource = taxAtSource;
            JobTitle = jobTitle;
        }

        public AdditionsPersonType ToDTO()
        {
            return AdditionsPersonStoryDTOExtensions.ToDTO(this);
        }
    }

    public class Contract
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public EmploymentContractType KindOf;
        public DateTime ValidAsOf;
        public Contract(EmploymentContractType kindOf, DateTime validAsOf)
        {
            KindOf = kindOf;
            ValidAsOf = validAsOf;
        }
    }

    public class TaxAtSource
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public CantonAddressType TaxAtSourceCanton;
        public TaxAtSourceCategory TaxAtSourceCategory;
        /// <summary>
        /// This is a plain int, so a missing municipality ID reads as zero rather than null.
        /// </summary>
        public int TaxAtSourceMunicipalityID;
        public TaxAtSource(CantonAddressType taxAtSourceCanton, TaxAtSourceCategory taxAtSourceCategory, int taxAtSourceMunicipalityID)
        {
            TaxAtSourceCanton = taxAtSourceCanton;
            TaxAtSourceCategory = taxAtSourceCategory;
            TaxAtSourceMunicipalityID = taxAtSourceMunicipalityID;
        }
    }

    /// <summary>
    /// TaxAtSourceCategoryType has no StringEnumConverter, so it serializes numerically, unlike
    /// CategoryPredefined, which is written by name.
    /// </summary>
    public class TaxAtSourceCategory
    {
        public TaxAtSourceCategoryChoice TaxAtSourceCategoryType;
        public string CategoryOpen;
        [JsonConverter(typeof(StringEnumConverter))]
        public CategoryPredefinedType CategoryPredefined;
        public string TaxAtSourceCode;
        public TaxAtSourceCategory(TaxAtSourceCategoryChoice taxAtSourceCategoryType, string categoryOpen, CategoryPredefinedType categoryPredefined, string taxAtSourceCode)
        {
            TaxAtSourceCategoryType = taxAtSourceCategoryType;
            CategoryOpen = categoryOpen;
            CategoryPredefined = categoryPredefined;
            TaxAtSourceCode = taxAtSourceCode;
        }
    }
}
