/*
 * Holds a person's personal data: identity numbers, names, sex, birth date, nationality, civil
 * status, address, contact details, residence and language. Equals compares all seventeen fields
 * and passes CivilStatus and Address to their own Equals. Equality therefore reaches the civil
 * status date and every address field.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using System;

namespace Mibelio.Data.CS
{
    public class Particulars : IEquatable<Particulars>
    {
        /// <summary>
        /// Part of Equals like every other field here, so two records that differ only in this
        /// number are unequal.
        /// </summary>
        public int EmployeePartoutNr;

        /// <summary>
        /// Serialized as "Social-InsuranceIdentification".
        /// </summary>
        [JsonProperty("Social-InsuranceIdentification")]
        public string SocialInsuranceIdentification;
        public string EmployeeNumber;
        public string Firstname;
        public string Lastname;

        /// <summary>
        /// This field and the three enum fields below are written to JSON as their names.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SexType Sex;
        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so a birth date with a time part
        /// differs from the bare date. The same clock value marked Utc and marked Local compares
        /// equal.
        /// </summary>
        public DateTime DateOfBirth;
        public string Nationality;
        public CivilStatus CivilStatus;
        public Address Address;
        public string EmailAddress;
        public string PhoneNumber;
        public string MobilePhoneNumber;

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CantonAndEXType ResidenceCanton;
        /// <summary>
        /// Unlike Address.MunicipalityID this is not nullable, so it always holds a number, 0 if
        /// unset.
        /// </summary>
        public int MunicipalityID;

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ResidenceCategory? ResidenceCategory;

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LanguageCodeType LanguageCode;

        /// <summary>
        /// Stores every argument as given; civilStatus and address are kept as references, not
        /// copied.
        /// </summary>
        public Particulars(int employeePartoutNr, string socialInsuranceIdentification, string employeeNumber, string firstName, string lastName, SexType sex, DateTime dateOfBirth, string nationality, CivilStatus civilStatus, Address address, string emailAddress, string phoneNumber, string mobilePhoneNumber, CantonAndEXType residenceCanton, int municipalityId, ResidenceCategory? residenceCategory, LanguageCodeType languageCode)
        {
            EmployeePartoutNr = employeePartoutNr;
            SocialInsuranceIdentification = socialInsuranceIdentification;
            EmployeeNumber = employeeNumber;
            Firstname = firstName;
            Lastname = lastName;
            Sex = sex;
            DateOfBirth = dateOfBirth;
            Nationality = nationality;
            CivilStatus = civilStatus;
            Address = address;
            EmailAddress = emailAddress;
            PhoneNumber = phoneNumber;
            MobilePhoneNumber = mobilePhoneNumber;
            ResidenceCanton = residenceCanton;
            MunicipalityID = municipalityId;
            ResidenceCategory = residenceCategory;
            LanguageCode = languageCode;
        }

        public bool Equals(Particulars other)
        {
            return (EmployeePartoutNr == other.EmployeePartoutNr &&
                    SocialInsuranceIdentification == other.SocialInsuranceIdentification &&
                    EmployeeNumber == other.EmployeeNumber &&
                    Firstname == other.Firstname &&
                    Lastname == other.Lastname &&
                    Sex == other.Sex &&
                    DateOfBirth == other.DateOfBirth &&
                    Nationality == other.Nationality &&
                    (CivilStatus?.Equals(other.CivilStatus) ?? other.CivilStatus == null) &&
                    (Address?.Equals(other.Address) ?? other.Address == null) &&
                    EmailAddress == other.EmailAddress &&
                    PhoneNumber == other.PhoneNumber &&
                    MobilePhoneNumber == other.MobilePhoneNumber &&
                    ResidenceCanton == other.ResidenceCanton &&
                    MunicipalityID == other.MunicipalityID &&
                    ResidenceCategory == other.ResidenceCategory &&
                    LanguageCode == other.LanguageCode);
        }
    }
}
