/*
 * Carries an agreement choice and an other-insurance entry, held both as free text and as an
 * optional predefined type. The story converts to the KLE AgreementType through
 * AgreementStoryDTOExtensions.
 */
using System;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class AgreementStory : SentStory
    {
        /// <summary>
        /// AgreementType has no StringEnumConverter, so it serializes as a number, while
        /// OtherInsurancePredefined serializes by name or as null.
        /// </summary>
        public AgreementChoice AgreementType;
        public string OtherInsurance;
        [JsonConverter(typeof(StringEnumConverter))]
        public OtherInsurancePredefinedType? OtherInsurancePredefined;
        public AgreementStory(
            Guid storyId,
            DateTime creation,
            AgreementChoice agreementType,
            string otherInsurance,
            OtherInsurancePredefinedType? otherInsurancePredefined)
            : base(storyId, creation, global::Mibelio.Data.Stories.StoryType.Agreement)
        {
            AgreementType = agreementType;
            OtherInsurance = otherInsurance;
            OtherInsurancePredefined = otherInsurancePredefined;
        }

        public AgreementType ToDTO()
        {
            return AgreementStoryDTOExtensions.ToDTO(this);
        }
    }
}
