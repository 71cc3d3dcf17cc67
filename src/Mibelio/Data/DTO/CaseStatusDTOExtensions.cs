/*
 * Copies a case status's coverage and process values into the schema's state type, with no checks
 * or conversion.
 */
using Mibelio.Data.KLE;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class CaseStatusDTOExtensions
    {
        public static StateType ToDTO(this CaseStatus self)
        {
            return new StateType
            {
                Coverage = self.Coverage,
                Process = self.Process
            };
        }
    }
}
