/*
 * Pairs a civil status with the date it holds from. Two are equal when both match, and a null date
 * equals only a null date.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using System;

namespace Mibelio.Data.CS
{
    public class CivilStatus : IEquatable<CivilStatus>
    {
        public DateTime? ValidAsOf;

        /// <summary>
        /// Written to JSON as the enum name.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CivilStatusType Status;

        public CivilStatus(DateTime? validAsOf, CivilStatusType status)
        {
            ValidAsOf = validAsOf;
            Status = status;
        }
        public bool Equals(CivilStatus other)
        {
            return (ValidAsOf == other.ValidAsOf && Status == other.Status);
        }
    }
}
