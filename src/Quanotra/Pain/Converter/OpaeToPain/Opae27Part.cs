/*
 * Maps fixed character offsets of a type 27 OPAE line to its currency, amount, beneficiary, bank
 * identifier, communication and ordering-party fields.
 */
using System;
using System.Collections.Generic;

using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae27Part : OpaePart
    {
        public Opae27Part(string data)
            : base(data)
        {
        }

        public string Currency => GetTextAt(50, 3);

        public decimal Amount => Tools.Converter.ParseOpaeDecimal(GetTextAt(53, 13));

        public string BeneficiaryFinancialInstitutionNumber
        {
            get
            {
                var number = GetTextAt(72, 15);
                // With two leading spaces, only the six characters after them are kept, so "
                // 123456" yields "123456". Otherwise the full 15-character value is kept, minus
                // trailing spaces.
                if (number.StartsWith("  ", StringComparison.InvariantCulture))
                {
                    return number.Substring(2, 6).Trim();
                }
                else
                {
                    return number.TrimEnd();
                }
            }
        }

        public string BeneficiaryAccountNumber => GetTextAt(87, 35).Trim();

        public string BeneficiaryName => GetTextAt(262, 35).Trim();

        public string BeneficiaryPostCode => GetTextAt(367, 10).TrimEnd();

        public string BeneficiaryTownName => GetTextAt(377, 25).Trim();

        /// <summary>
        /// Reads four 35-character slots starting at offset 402, and blank slots are skipped.
        /// </summary>
        public IEnumerable<string> CommunicationLines => GetLinesAt(402, 4, 35);

        public string OrderingPartyName => GetTextAt(546, 35).Trim();
    }
}
