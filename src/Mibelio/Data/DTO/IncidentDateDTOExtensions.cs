/*
 * Turns an incident date into the schema's choice element, where ItemElementName tells which of
 * three alternatives Item holds.
 */
using Mibelio.Data.KLE;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class IncidentDateDTOExtensions
    {
        public static RegistrationIncidentDateType ToDTO(this IncidentDate self)
        {
            var dateType = new RegistrationIncidentDateType();

            // Known and estimated dates carry the date itself, while an unknown date carries an
            // EmptyType marker. Any other DateType value leaves Item and ItemElementName unset by
            // this method.
            switch (self.DateType)
            {
                case ItemChoiceType.AccidentDate:
                    dateType.Item = self.Date;
                    dateType.ItemElementName = ItemChoiceType.AccidentDate;
                    break;

                case ItemChoiceType.UnknownAccidentDate:
                    dateType.Item = new EmptyType();
                    dateType.ItemElementName = ItemChoiceType.UnknownAccidentDate;
                    break;

                case ItemChoiceType.AccidentDateEstimation:
                    dateType.Item = self.Date;
                    dateType.ItemElementName = ItemChoiceType.AccidentDateEstimation;
                    break;
            }

            return dateType;
        }
    }
}
