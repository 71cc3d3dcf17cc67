/*
 * Reads the fields every OPAE line shares: execution date, ordering-party account, transaction
 * type code and transaction number. It also carries a bill id supplied by the caller rather than
 * read from the line. Each line of a file is wrapped in this class first, so that its type code
 * can decide how it is parsed.
 */
using System;

using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class OpaeHeaderPart : OpaePart
    {
        public OpaeHeaderPart(string billId, string data)
            : base(data)
        {
            this.BillId = billId;
        }

        public DateTime RequestedExecutionDate => Tools.Converter.ParseDateTime(GetTextAt(3, 6));

        public string OrderingPartyAccountNumber => GetTextAt(15, 9);

        public OpaeTransactionType TransactionType
        {
            get
            {
                var value = GetTextAt(35, 2);

                // The two characters at offset 35 select the type: "00" and "97" mark header and
                // footer lines, and an unlisted code throws NotImplementedException.
                switch (value)
                {
                    case "00": return OpaeTransactionType.Header;

                    case "22": return OpaeTransactionType.Opae22;
                    case "24": return OpaeTransactionType.Opae24;
                    case "27": return OpaeTransactionType.Opae27;
                    case "28": return OpaeTransactionType.Opae28;
                    case "32": return OpaeTransactionType.Opae32;
                    case "34": return OpaeTransactionType.Opae34;
                    case "37": return OpaeTransactionType.Opae37;
                    case "38": return OpaeTransactionType.Opae38;

                    case "97": return OpaeTransactionType.Footer;
                    default: throw new NotImplementedException();
                }
            }
        }

        public string BillId { get; }

        public string TransactionNumber => GetTextAt(37, 6);
    }
}
