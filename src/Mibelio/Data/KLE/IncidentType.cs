/*
 * Tells whether an incident is an accident or a disease.
 */
namespace Mibelio.Data.KLE
{
    public enum IncidentType {
        Accident,
        Disease,
    }
}
