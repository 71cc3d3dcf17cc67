/*
 * Holds one postal address as plain public fields for JSON, with value equality over all ten
 * fields. Strings compare ordinally, so "Bern" and "bern" differ, and null equals only null.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using System;

namespace Mibelio.Data.CS
{
    public class Address : IEquatable<Address>
    {
        public string ComplementaryLine;
        public string Street;
        public string StreetNumber;
        public string Postbox;
        public string Locality;

        /// <summary>
        /// Serialized under "ZIP-Code" instead of the field name.
        /// </summary>
        [JsonProperty("ZIP-Code")]
        public string ZipCode;
        public string City;
        public string Country;

        /// <summary>
        /// Written to JSON as the enum name instead of a number.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CantonAddressType? Canton;
        public int? MunicipalityID;

        public Address() { }

        /// <summary>
        /// Fills only the postbox form, and every other field stays null. It then equals another
        /// address only if that one also leaves them null.
        /// </summary>
        public Address(string postbox, string zipCode)
        {
            Postbox = postbox;
            ZipCode = zipCode;
        }

        public bool Equals(Address other)
        {
            return   (ComplementaryLine == other.ComplementaryLine &&
                      Street == other.Street &&
                      StreetNumber == other.StreetNumber &&
                      Postbox == other.Postbox &&
                      ZipCode == other.ZipCode &&
                      City == other.City &&
                      Locality == other.Locality &&
                      Country == other.Country &&
                      Canton == other.Canton &&
                      MunicipalityID == other.MunicipalityID);
        }
    }
}
