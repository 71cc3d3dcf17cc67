/*
 * Holds one notification: a description text, its numeric code and a KLE quality level. The
 * quality level has no StringEnumConverter, so it serializes as a number.
 */
namespace Mibelio.Data.Stories
{
    public class Notification
    {
        public string Description;
        public int DescriptionCode;
        public Kle.Xsd.V1.QualityLevelType QualityLevel;

        public Notification(string description, int descriptionCode, Kle.Xsd.V1.QualityLevelType qualityLevel)
        {
            Description = description;
            DescriptionCode = descriptionCode;
            QualityLevel = qualityLevel;
        }
    }
}
