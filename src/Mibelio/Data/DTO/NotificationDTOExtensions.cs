/*
 * Converts notifications between the schema form, where the description code is a string, and the
 * internal form, where it is an integer.
 */
using System.Globalization;

using Mibelio.Data.Stories;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class NotificationDTOExtensions
    {
        public static Notification FromDTO(this NotificationType self)
        {
            // The code is parsed with the invariant culture, so "42" becomes 42 on any machine. A
            // non-numeric code makes int.Parse throw.
            return new Notification(self.Description, int.Parse(self.DescriptionCode, CultureInfo.InvariantCulture), self.QualityLevel);
        }

        public static NotificationType ToDTO(this Notification self)
        {
            return new NotificationType
            {
                Description = self.Description,
                DescriptionCode = self.DescriptionCode.ToString(CultureInfo.InvariantCulture),
                QualityLevel = self.QualityLevel
            };
        }
    }
}
