/*
 * Maps address and name-and-address values between the internal Address model and the Kle.Xsd.V1
 * message types, in both directions. Outgoing mappings fold the separate street number into the
 * DTO's single Street text. Incoming mappings keep that combined text in Street and leave
 * StreetNumber null, so a round trip does not restore the split. The extended variant also carries
 * municipality and canton, each paired with a Specified flag that records whether the value is
 * present.
 */
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Base;

namespace Mibelio.Data.DTO
{
    public static class AddressDTOExtensions
    {

        /// <summary>
        /// Street is built by CombineTexts from Street and StreetNumber with a single-space
        /// separator, because the DTO has no street number field of its own.
        /// </summary>
        public static AddressType ToDTO(this Address self) =>
                new AddressType()
                {
                    ComplementaryLine = self.ComplementaryLine,
                    Street = ListExtensions.CombineTexts(" ", new[] { self.Street, self.StreetNumber }),
                    Postbox = self.Postbox,
                    Locality = self.Locality,
                    ZIPCode = self.ZipCode,
                    City = self.City,
                    Country = self.Country,
                };

        /// <summary>
        /// StreetNumber is set to null because the DTO already delivers any number inside Street.
        /// </summary>
        public static Address FromDTO(this AddressType self) =>
            new Address()
            {
                ComplementaryLine = self.ComplementaryLine,
                Street = self.Street,
                StreetNumber = null,
                Postbox = self.Postbox,
                Locality = self.Locality,
                ZipCode = self.ZIPCode,
                City = self.City,
                Country = self.Country,
            };

        /// <summary>
        /// Uses the same street folding as ToDTO. MunicipalityID and Canton are written through
        /// ToValue, and their Specified flags come from HasValue, so an absent value is marked as
        /// not specified.
        /// </summary>
        public static AddressExtensionType ToExtendedDTO(this Address self) =>
                new AddressExtensionType()
                {
                    ComplementaryLine = self.ComplementaryLine,
                    Street = ListExtensions.CombineTexts(" ", new[] { self.Street, self.StreetNumber }),
                    Postbox = self.Postbox,
                    Locality = self.Locality,
                    ZIPCode = self.ZipCode,
                    City = self.City,
                    Country = self.Country,
                    MunicipalityID = self.MunicipalityID.ToValue(),
                    MunicipalityIDSpecified = self.MunicipalityID.HasValue,
                    Canton = self.Canton.ToValue(),
                    CantonSpecified = self.Canton.HasValue,
                };

        /// <summary>
        /// Reverses ToExtendedDTO for the two optional fields by handing each value, together with
        /// its Specified flag, to ToNullable.
        /// </summary>
        public static Address FromDTO(this AddressExtensionType self) =>
            new Address()
            {
                ComplementaryLine = self.ComplementaryLine,
                Street = self.Street,
                StreetNumber = null,
                Postbox = self.Postbox,
                Locality = self.Locality,
                ZipCode = self.ZIPCode,
                City = self.City,
                Country = self.Country,
                Canton = self.Canton.ToNullable(self.CantonSpecified),
                MunicipalityID = self.MunicipalityID.ToNullable(self.MunicipalityIDSpecified),
            };

        /// <summary>
        /// The null-conditional call leaves a null Address as null instead of throwing.
        /// </summary>
        public static NameAndAddressType ToDTO(this NameAndAddress self) =>
            new NameAndAddressType
            {
                Address = self.Address?.ToDTO(),
                Name = self.Name,
            };

        public static NameAndAddress FromDTO(this NameAndAddressType self) =>
            new NameAndAddress(
                self.Name,
                self.Address?.FromDTO());
    }
}
