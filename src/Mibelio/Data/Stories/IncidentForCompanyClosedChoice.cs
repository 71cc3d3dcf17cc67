/*
 * Chooses whether a company's incident closes normally or is cancelled.
 */
namespace Mibelio.Data.Stories
{
    public enum IncidentForCompanyClosedChoice
    {
        Normal,
        Cancel
    }
}
