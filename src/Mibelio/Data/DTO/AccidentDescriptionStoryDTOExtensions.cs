/*
 * Converts an accident-description story into its DTO graph, walking down from the story through
 * the incident date, each injured body part and the one accident-kind payload. Every choice-based
 * piece follows the same pattern: a switch on the story's choice enum decides which property feeds
 * an untyped Item, and for dates also which element name goes with it. Unmatched choices give null
 * in the nested helpers. The top-level accident-kind switch throws instead, so a story whose kind
 * is not one of the four listed cannot be converted at all.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;
using System;
using System.Linq;

namespace Mibelio.Data.DTO
{
    public static class AccidentDescriptionStoryDTOExtensions
    {
        public static AccidentDescriptionType ToDTO(this AccidentDescriptionStory self)
        {
            return new AccidentDescriptionType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),
                
                IncidentDate = self.IncidentDate.ToDTO(),
                IncidentScene = self.IncidentScene,
                IncidentDescription = self.IncidentDescription,
                PoliceReportExists = self.PoliceReportExists,
                Injury = self.InjuredPartsOfBody.Ensure().Select(p => p.ToDTO()).ToArray(),
                ExistInvolvedPersons = self.ExistInvolvedPersons,

                Item = self.ToItemDTO()
            };
        }

        private static object ToItemDTO(this AccidentDescriptionStory self)
        {
            switch (self.AccidentDescriptionType)
            {
                case AccidentDescriptionChoice.Accident:
                    return self.Accident.ToDTO();
                case AccidentDescriptionChoice.CaseOfDeath:
                    return self.CaseOfDeath.ToDTO();
                case AccidentDescriptionChoice.OccupationalDisease:
                    // Occupational disease carries no data, so an EmptyType instance is the only
                    // marker for that choice.
                    return new EmptyType();
                case AccidentDescriptionChoice.Relapse:
                    return self.Relapse.ToDTO();
                default:
                    // Any other choice value aborts the whole conversion instead of leaving Item
                    // null.
                    throw new Exception($"IncidentType {self.AccidentDescriptionType} can't be mapped to object");
            }
        }

        private static StoryRelapseType ToDTO(this StoryRelapse self)
        {
            return new StoryRelapseType
            {
                InsuranceCaseID = self.InsuranceCaseID,
                RelapseDate = self.RelapseDate
            };
        }

        private static CaseOfDeathType ToDTO(this CaseOfDeath self)
        {
            return new CaseOfDeathType
            {
                DateOfDeath = self.DateOfDeath,
                ClassOfInsurance = self.ClassOfInsurance.ToDTO()
            };
        }

        private static StoryIncidentDateTimeType ToDTO(this StoryIncidentDateTime self)
        {
            // Both branches copy the same Date value; only ItemElementName differs, telling the
            // DTO whether that value is written as the date or as the date-time element. Any other
            // DateType makes IncidentDate null.
            switch (self.DateType)
            {
                case ItemChoiceType4.Date:
                    return new StoryIncidentDateTimeType
                    {
                        Item = self.Date,
                        ItemElementName = ItemChoiceType4.Date
                    };
                case ItemChoiceType4.DateTime:
                    return new StoryIncidentDateTimeType
                    {
                        Item = self.Date,
                        ItemElementName = ItemChoiceType4.DateTime
                    };
                default:
                    return null;
            }
        }

        private static ClassOfInsuranceType ToDTO(this ClassOfInsurance self)
        {
            // Leisure accidents carry the last working day and the activity, and work accidents
            // carry the involved objects; any other choice leaves ClassOfInsurance null on the
            // death DTO.
            switch (self.ClassOfInsuranceType)
            {
                case ClassOfInsuranceChoice.AccidentAtLeisure:
                    return new ClassOfInsuranceType
                    {
                        Item = new AccidentAtLeisureType
                        {
                            LastWorkingDay = self.LastWorkingDay.ToValue(),
                            ActivityAtTimeOfAccident = self.ActivityAtTimeOfAccident.ToValue()
                        }
                    };
                case ClassOfInsuranceChoice.AccidentAtWork:
                    return new ClassOfInsuranceType
                    {
                        Item = new AccidentAtWorkType
                        {
                            InvolvedObjects = self.InvolvedObjects
                        }
                    };
                default:
                    return null;
            }
        }

        private static InjuredPartOfBodyType ToDTO(this InjuredPartOfBody self)
        {
            return new InjuredPartOfBodyType
            {
                PartOfBody = self.PartOfBody.ToDTO(),
                Item = self.ToItemDTO()
            };
        }

        private static object ToItemDTO(this InjuredPartOfBody self)
        {
            // A predefined injury type goes through ToValue, while free-text injury is passed as
            // is; with neither choice the body part's Item is null.
            switch (self.InjuredPartOfBodyType)
            {
                case InjuredPartOfBodyChoice.TypeOfInjury:
                    return self.TypeOfInjury.ToValue();
                case InjuredPartOfBodyChoice.OtherTypeOfInjury:
                    return self.OtherTypeOfInjury;
                default:
                    return null;
            }
        }

        private static PartOfBodyType ToDTO(this PartOfBody self)
        {
            var dto = new PartOfBodyType();

            // An assigned part yields two items, part then position in that order, and an
            // unassigned part yields a single item. For example, an assigned part gives Items of
            // length 2 and an unassigned one gives length 1.
            dto.Items = self.IsAssigned
                ? new object[]
                {
                    self.Part.ToValue(),
                    self.Position.ToValue()
                }
                : new object[]
                {
                    self.UnassignedPart.ToValue()
                };

            return dto;
        }
    }
}
