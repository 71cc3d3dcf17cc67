/*
 * Reads the fields of a type 28 OPAE line, an ISR payment: currency, amount, ISR account and
 * reference, and the two party names. The reference number is cut according to the length of the
 * account number after its zero padding is removed.
 */
using System;

using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae28Part : OpaePart
    {
        public Opae28Part(string data)
            : base(data)
        {
        }

        public string Currency => GetTextAt(50, 3);

        public decimal Amount => Tools.Converter.ParseOpaeDecimal(GetTextAt(53, 13));

        public string IsrAccountNumber
        {
            get
            {
                var number = GetTextAt(74, 9).TrimStart();
                // Leading spaces are trimmed first, so "000012345" becomes "12345", a 5-character
                // account.
                if (number.StartsWith("0000", StringComparison.Ordinal))
                {
                    return number.Substring(4);
                }
                else
                {
                    return number;
                }
            }
        }

        public string IsrReferenceNumber
        {
            get
            {
                var number = GetTextAt(83, 27);
                if (this.IsrAccountNumber.Length == 5)
                {
                    // For a 5-character account, the first 12 of the 27 characters are dropped,
                    // keeping the last 15. Otherwise 11 leading zeros are stripped if present.
                    return number.Substring(12);
                }
                else
                {
                    if (number.StartsWith("00000000000", StringComparison.Ordinal))
                    {
                        return number.Substring(11);
                    }
                    else
                    {
                        return number;
                    }
                }
            }
        }

        public string OrderingPartyName => GetTextAt(145, 35).Trim();

        public string BeneficiaryName => GetTextAt(110, 35).Trim();
    }
}
