/*
 * Exposes typed fields of a DTA record through the inherited positional readers, trimming padding
 * where needed; MinBlockNumber and MaxBlockNumber are both 3. The ISR account number loses a
 * four-zero prefix. How the ISR reference is cut then depends on that account's resulting length.
 */
using System;
using System.Collections.Generic;

namespace Quanotra.Pain.Converter.DtaToPain
{
    public sealed class Dta826Part : DtaPart
    {
        public Dta826Part(IEnumerable<Block> blocks) : base(blocks) { }

        protected override int MinBlockNumber => 3;

        protected override int MaxBlockNumber => 3;
        
        public string ReferenceNumber => this.GetStringAt(0, 58, 11);

        public string AccountToBeDebited => this.GetStringAt(0, 69, 24).TrimEnd();

        public string PaymentAmountCurrency => this.GetStringAt(0, 99, 3);

        public decimal PaymentAmountValue => Tools.Converter.ParseDtaDecimal(GetStringAt(0, 102, 12).TrimEnd());

        public IEnumerable<string> OrderingPartyAddress => this.GetStringsAt(1, 2, 4, 20);

        public IEnumerable<string> BeneficiaryAddress => this.GetStringsAt(2, 14, 4, 20);

        public string BeneficiaryIsrAccountNumber
        {
            get
            {
                // A 9-character value such as "000012345" becomes "12345", while one with fewer
                // leading zeros is returned whole.
                var number = this.GetStringAt(2, 5, 9);
                if (number.StartsWith("0000", StringComparison.Ordinal))
                {
                    return number.Substring(4);
                }

                return number;
            }
        }

        public string IsrReferenceNumber
        {
            get
            {
                var number = this.GetStringAt(2, 94, 27);
                // A 5-character account only occurs after the zero prefix was removed, and in that
                // case only trailing spaces are dropped from the reference. Otherwise eleven
                // leading zeros are stripped if present, leaving 16 characters.
                if (this.BeneficiaryIsrAccountNumber.Length == 5)
                {
                    return number.TrimEnd();
                }
                
                if (number.StartsWith("00000000000", StringComparison.Ordinal))
                {
                    return number.Substring(11);
                }
                
                return number;
            }
        }
    }
}
