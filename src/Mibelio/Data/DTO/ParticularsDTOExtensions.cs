/*
 * Turns the domain particulars of a person into the Kle.Xsd particulars element. Civil status and
 * address go through their own mappers, and the residence category is translated through a private
 * nullable mapping.
 */
namespace Mibelio.Data.DTO
{
    using Mibelio.Base;
    using Mibelio.Data.CS;
    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.Particulars to Kle.Xsd
    /// </summary>
    public static class ParticularsDTOExtensions
    {
        /// <summary>
        /// Converts the particulars to DTO.
        /// </summary>
        /// <returns>the corresponding DTO.</returns>
        /// <param name="self">this Particulars</param>
        public static ParticularsType ToDTO(this Particulars self)
        {
            // A blank social insurance identification is sent as an empty element instead of the
            // string. ResidenceCategorySpecified follows whether the source has a category, not
            // whether the private mapping produced one.
            return new ParticularsType
            {
                SocialInsuranceIdentification = new SocialInsuranceIdentificationType
                    {
                        Item = string.IsNullOrWhiteSpace(self.SocialInsuranceIdentification) ? (object)new EmptyType() : self.SocialInsuranceIdentification
                    },
                EmployeeNumber = self.EmployeeNumber,
                Lastname = self.Lastname,
                Firstname = self.Firstname,
                Sex = self.Sex,
                DateOfBirth = self.DateOfBirth,
                Nationality = self.Nationality,
                CivilStatus = self.CivilStatus.ToDTO(),
                Address = self.Address.ToDTO(),
                LanguageCode = self.LanguageCode,
                ResidenceCanton = self.ResidenceCanton,
                ResidenceCategory = self.ResidenceCategory.ToDTO().ToValue(),
                ResidenceCategorySpecified = self.ResidenceCategory.HasValue,
                PhoneNumber = self.PhoneNumber,
                MobilePhoneNumber = self.MobilePhoneNumber,
                MunicipalityID = self.MunicipalityID
            };
        }

        /// <summary>
        /// Maps each permit category to its one-letter schema value, with OthersNotSwiss becoming
        /// None. Returns null both when no category is set and when the value matches none of the
        /// cases; for example, null input gives null and AnnualB gives B.
        /// </summary>
        private static ResidenceCategoryType? ToDTO(this ResidenceCategory? self)
        {
            if (self.HasValue)
            {
                switch (self.Value)
                {
                    case ResidenceCategory.ShortTermL:
                        return ResidenceCategoryType.L;
                    case ResidenceCategory.AnnualB:
                        return ResidenceCategoryType.B;
                    case ResidenceCategory.SettledC:
                        return ResidenceCategoryType.C;
                    case ResidenceCategory.CrossBorderG:
                        return ResidenceCategoryType.G;
                    case ResidenceCategory.AsylumSeekerN:
                        return ResidenceCategoryType.N;
                    case ResidenceCategory.NeedForProtectionS:
                        return ResidenceCategoryType.S;
                    case ResidenceCategory.OthersNotSwiss:
                        return ResidenceCategoryType.None;
                }
            }

            // Reached for a missing category or for any value outside the seven cases.
            return null;
        }
    }
}
