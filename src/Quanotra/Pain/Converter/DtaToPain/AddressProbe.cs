/*
 * Checks whether an address string is a bare two-letter uppercase code, or starts with two
 * uppercase letters followed by a hyphen, as in "CH-8000".
 */
using System.Linq;

namespace Quanotra.Pain.Converter.DtaToPain
{
    public static class AddressProbe
    {
        public static bool IsCountryCode(string address)
        {
            if (string.IsNullOrEmpty(address))
                return false;

            if (address.Length != 2)
                return false;

            return address.All(x => char.IsUpper(x));
        }

        public static bool IsZipPrefixCountry(string address)
        {
            if (string.IsNullOrEmpty(address))
                return false;

            // The length is checked before indexing, so address[2] cannot go out of range.
            if (address.Length < 3 || address[2] != '-')
                return false;

            return char.IsUpper(address[0]) && char.IsUpper(address[1]);
        }
    }
}
