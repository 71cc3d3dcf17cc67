/*
 * Reads the fields of a type 37 OPAE line: currency, amount, beneficiary country, SWIFT code or
 * bank name and address, beneficiary name and address, communication lines, charges code and
 * ordering-party name.
 */
using System.Collections.Generic;

using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae37Part : OpaePart
    {
        public Opae37Part(string data)
            : base(data)
        {
        }

        public string Currency => GetTextAt(50, 3);

        public decimal Amount => Tools.Converter.ParseOpaeDecimal(GetTextAt(53, 13));

        /// <summary>
        /// Two characters, not trimmed, used as the country for both the creditor and a bank
        /// identified by address.
        /// </summary>
        public string BeneficiaryCountry => GetTextAt(70, 2);

        public string BeneficiaryFinancialInstitutionSwift => GetTextAt(72, 15).Trim();

        public string BeneficiaryAccountNumber => GetTextAt(87, 35).Trim();

        public string BeneficiaryFinancialInstitutionName => GetTextAt(122, 35).Trim();

        public string BeneficiaryFinancialInstitutionPostCode => GetTextAt(227, 10).TrimEnd();

        public string BeneficiaryFinancialInstitutionTownName => GetTextAt(237, 25).Trim();

        public string BeneficiaryName => GetTextAt(262, 35).Trim();

        public string BeneficiaryPostCode => GetTextAt(367, 10).TrimEnd();

        public string BeneficiaryTownName => GetTextAt(377, 25).Trim();

        public IEnumerable<string> CommunicationLines => GetLinesAt(402, 4, 35);

        /// <summary>
        /// Trimmed, so a blank field becomes an empty string.
        /// </summary>
        public string Charges => GetTextAt(542, 3).Trim();

        public string OrderingPartyName => GetTextAt(546, 35).Trim();
    }
}
