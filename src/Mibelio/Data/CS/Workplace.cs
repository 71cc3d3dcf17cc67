/*
 * Holds a workplace's identifiers, address and working time, with equality over the descriptive
 * fields, not the keys.
 */
using System;
using Newtonsoft.Json;

namespace Mibelio.Data.CS {
    public class Workplace : IEquatable<Workplace>
    {
        public Guid Id;
        public string WorkplaceID;
        /// <summary>
        /// Newtonsoft.Json reads and writes this under the hyphenated key.
        /// </summary>
        [JsonProperty("BUR-REE-Number")]
        public string BUR_REE_Number;
        public string InHouseID;
        public Address AddressExtended;
        public WorkingTime CompanyWorkingTime;
        public Guid NewId;

        public Workplace(string workplaceID, string bur_ree_Number, 
            string inHouseId, Address address, WorkingTime workingTime, Guid newId = new Guid())
        {
            // A fresh Guid on every construction, so Ids never repeat.
            Id = Guid.NewGuid();
            WorkplaceID = workplaceID;
            BUR_REE_Number = bur_ree_Number;
            InHouseID = inHouseId;
            AddressExtended = address;
            CompanyWorkingTime = workingTime;
            NewId = newId;
        }

        /// <summary>
        /// Compares WorkplaceID, BUR_REE_Number, InHouseID, address and working time; Id and NewId
        /// are ignored, so identical arguments give equal workplaces.
        /// </summary>
        public bool Equals(Workplace other) {
            // Equal when both are null or this address's Equals accepts the other.
            var addressesEqual = (AddressExtended != null && AddressExtended.Equals(other.AddressExtended))
                || (AddressExtended == null && other.AddressExtended == null);

            var workingTimesEqual = (CompanyWorkingTime != null && CompanyWorkingTime.Equals(other.CompanyWorkingTime))
                || (other.CompanyWorkingTime == null && CompanyWorkingTime == null);

            return WorkplaceID == other.WorkplaceID && BUR_REE_Number == other.BUR_REE_Number && 
              InHouseID == other.InHouseID && addressesEqual && workingTimesEqual;
        }

    }
}
