/*
 * Models the accident description that a sent story carries: when and where the incident happened,
 * the injured body parts, the insurance class, and death and relapse details. Enum fields marked
 * with StringEnumConverter are serialized by name rather than as numbers. StoryIncidentDateTime
 * turns its date into a KLE.IncidentDate by mapping its ItemChoiceType4 choice onto
 * ItemChoiceType. ToDTO hands the whole story to AccidentDescriptionStoryDTOExtensions for
 * conversion to the KLE schema type.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using System;
using System.Collections.Generic;

namespace Mibelio.Data.Stories
{
    public class AccidentDescriptionStory : SentStory
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public AccidentDescriptionChoice AccidentDescriptionType;
        public StoryIncidentDateTime IncidentDate;
        public string IncidentScene;
        public string IncidentDescription;
        [JsonConverter(typeof(StringEnumConverter))]
        public YesNoUnknownType PoliceReportExists;
        public IEnumerable<InjuredPartOfBody> InjuredPartsOfBody;
        [JsonConverter(typeof(StringEnumConverter))]
        public YesNoUnknownType ExistInvolvedPersons;
        public ClassOfInsurance Accident;
        public CaseOfDeath CaseOfDeath;
        public StoryRelapse Relapse;

        /// <summary>
        /// StoryType is fixed to AccidentDescription, and storyId and creation go to SentStory,
        /// which substitutes a new Guid or the current time when they are default. The parameter
        /// order differs from the field order: existInvolvedPersons comes before
        /// injuredPartsOfBody.
        /// </summary>
        public AccidentDescriptionStory(
            Guid storyId,
            DateTime creation,
            AccidentDescriptionChoice accidentDescriptionType,
            StoryIncidentDateTime incidentDate,
            string incidentScene,
            string incidentDescription,
            YesNoUnknownType policeReportExists,
            YesNoUnknownType existInvolvedPersons,
            IEnumerable<InjuredPartOfBody> injuredPartsOfBody,
            ClassOfInsurance accident,
            CaseOfDeath caseOfDeath,
            StoryRelapse relapse)
            : base(storyId, creation, StoryType.AccidentDescription)
        {
            AccidentDescriptionType = accidentDescriptionType;
            IncidentDate = incidentDate;
            IncidentScene = incidentScene;
            IncidentDescription = incidentDescription;
            PoliceReportExists = policeReportExists;
            ExistInvolvedPersons = existInvolvedPersons;
            InjuredPartsOfBody = injuredPartsOfBody;
            Accident = accident;
            CaseOfDeath = caseOfDeath;
            Relapse = relapse;
        }
        /// <summary>
        /// Returns the KLE schema type built by AccidentDescriptionStoryDTOExtensions. It is
        /// distinct from this class's AccidentDescriptionType field, which holds an
        /// AccidentDescriptionChoice.
        /// </summary>
        public Kle.Xsd.V1.AccidentDescriptionType ToDTO()
        {
            return AccidentDescriptionStoryDTOExtensions.ToDTO(this);
        }
    }

    /// <summary>
    /// Pairs a date with an ItemChoiceType4 flag whose ActualDateTime and InPast members are
    /// carried over into the KLE incident date.
    /// </summary>
    public class StoryIncidentDateTime
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ItemChoiceType4 DateType;

        public DateTime Date;

        public StoryIncidentDateTime(ItemChoiceType4 dateType, DateTime date)
        {
            DateType = dateType;
            Date = date;
        }

        /// <summary>
        /// Builds the KLE.IncidentDate by first translating DateType into the ItemChoiceType enum
        /// that KLE.IncidentDate takes.
        /// </summary>
        public KLE.IncidentDate ToIncidentDate()
        {
            return new KLE.IncidentDate(ToIncidentDateType(DateType), Date);
        }

        /// <summary>
        /// Maps the two enums member by member. Any ItemChoiceType4 value other than ActualDateTime
        /// falls back to InPast, so an unexpected choice still yields a date instead of an
        /// exception.
        /// </summary>
        private ItemChoiceType ToIncidentDateType(ItemChoiceType4 choice)
        {
            switch(choice)
            {
                case ItemChoiceType4.ActualDateTime: return ItemChoiceType.ActualDateTime;
                case ItemChoiceType4.InPast: return ItemChoiceType.InPast;
                default: return ItemChoiceType.InPast;
            }
        }
    }

    /// <summary>
    /// Records a date of death together with the insurance class that applies to it.
    /// </summary>
    public class CaseOfDeath
    {
        public DateTime DateOfDeath;
        public ClassOfInsurance ClassOfInsurance;
        public CaseOfDeath(DateTime dateOfDeath, ClassOfInsurance classOfInsurance)
        {
            DateOfDeath = dateOfDeath;
            ClassOfInsurance = classOfInsurance;
        }
    }

    /// <summary>
    /// Pairs an insurance case ID with the date of the relapse.
    /// </summary>
    public class StoryRelapse
    {
        public string InsuranceCaseID;
        public DateTime RelapseDate;
        public StoryRelapse(string insuranceCaseId, DateTime relapseDate)
        {
            InsuranceCaseID = insuranceCaseId;
            RelapseDate = relapseDate;
        }
    }

    /// <summary>
    /// The constructor takes activityAtTimeOfAccident before lastWorkingDay, the reverse of the
    /// field order, so positional callers must follow the parameter list. The two nullable fields
    /// stay null when no value is passed.
    /// </summary>
    public class ClassOfInsurance
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ClassOfInsuranceChoice ClassOfInsuranceType;
        public string InvolvedObjects;
        public DateTime? LastWorkingDay;
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivityAtTimeOfAccidentType? ActivityAtTimeOfAccident;
        public ClassOfInsurance(ClassOfInsuranceChoice classOfInsuranceType, string involvedObjects, ActivityAtTimeOfAccidentType? activityAtTimeOfAccident, DateTime? lastWorkingDay)
        {
            ClassOfInsuranceType = classOfInsuranceType;
            InvolvedObjects = involvedObjects;
            LastWorkingDay = lastWorkingDay;
            ActivityAtTimeOfAccident = activityAtTimeOfAccident;
        }
    }

    /// <summary>
    /// InjuredPartOfBodyType has no StringEnumConverter, so it serializes as a number, while
    /// TypeOfInjury serializes by name or as null.
    /// </summary>
    public class InjuredPartOfBody
    {
        public InjuredPartOfBodyChoice InjuredPartOfBodyType;
        public PartOfBody PartOfBody;
        public string OtherTypeOfInjury;
        [JsonConverter(typeof(StringEnumConverter))]
        public TypeOfInjuryType? TypeOfInjury;
        public InjuredPartOfBody(InjuredPartOfBodyChoice injuredPartOfBodyType, PartOfBody partOfBody, string otherTypeOfInjury, TypeOfInjuryType? typeOfInjury)
        {
            InjuredPartOfBodyType = injuredPartOfBodyType;
            PartOfBody = partOfBody;
            OtherTypeOfInjury = otherTypeOfInjury;
            TypeOfInjury = typeOfInjury;
        }
    }

    /// <summary>
    /// IsAssigned is stored alongside three nullable enums, Part, Position and UnassignedPart. The
    /// constructor copies all four as given and does not check that they agree.
    /// </summary>
    public class PartOfBody
    {
        public bool IsAssigned;
        [JsonConverter(typeof(StringEnumConverter))]
        public BodyOrientedPartType? Part;
        [JsonConverter(typeof(StringEnumConverter))]
        public PositionPartType? Position;
        [JsonConverter(typeof(StringEnumConverter))]
        public BodyPartType? UnassignedPart;
        public PartOfBody(bool isAssigned, BodyOrientedPartType? part, PositionPartType? position, BodyPartType? unassignedPart)
        {
            IsAssigned = isAssigned;
            Part = part;
            Position = position;
            UnassignedPart = unassignedPart;
        }
    }
}
