/*
 * Splits a flat sequence of DTA blocks into per-transaction groups and turns each group into a
 * typed payment. Create starts a group at every block numbered 01 and pairs the nth group with the
 * nth bill id. It builds the header from the group's first block and picks the 826, 827, 830 or
 * 836 part and payment by the header's transaction type. Subclasses produce the final Payment
 * through GetPayment, using shared helpers for the end-to-end id and the salary purpose code.
 */
using Quanotra.Common.Support.Extensions;
using Quanotra.Pain.Converter.Tools;
using Quanotra.Pain.Generator;
using Quanotra.Pain.Generator.CreditTransfer;
using Quanotra.Pain.Generator.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.Pain.Converter.DtaToPain
{
    public abstract class DtaPayment : BasePayment
    {
        protected DtaPayment(DtaHeaderPart dtaHeaderPart) : base(dtaHeaderPart.IsSalaryOrPensionPayment)
        {
            ExceptionThrower.ThrowIfNull(dtaHeaderPart, nameof(dtaHeaderPart));

            this.dtaHeaderPart = dtaHeaderPart;
        }

        public static IEnumerable<DtaPayment> Create(IEnumerable<Block> blocks, IEnumerable<string> billIds)
        {
            ExceptionThrower.ThrowIfNull(blocks, nameof(blocks));

            // A group holding only its 01 block is dropped. The whole chain is lazy, so parse and
            // type errors appear while the result is enumerated, not when Create is called.
            return GetGroups(blocks, billIds).Where(g => g.Item2.Count > 1).Select(g => GetDtaPayment(g));
        }

        public DtaHeaderPart DtaHeaderPart
        {
            get
            {
                return this.dtaHeaderPart;
            }
        }

        /// <summary>
        /// Walks the blocks in order. Each block numbered 1 yields the group built so far and opens
        /// a new one; the last group is yielded after the loop.
        /// </summary>
        private static IEnumerable<Tuple<string, List<Block>>> GetGroups(IEnumerable<Block> blocks, IEnumerable<string> billIds)
        {
            Tuple<string, List<Block>> currentGroup = null;

            var billIdIndex = 0;

            foreach (var block in blocks)
            {
                if (block == null)
                {
                    throw new ArgumentException("Invalid block");
                }

                var codeTypEnr = int.Parse(block.GetStringAt(0, 2));

                if (codeTypEnr == 1)
                {
                    if (currentGroup != null)
                    {
                        yield return currentGroup;
                    }

                    // Bill ids match groups by position, so the third group gets the third id.
                    // When billIds is null or too short, the id is null. billIds is enumerated
                    // again for every new group.
                    currentGroup = new Tuple<string, List<Block>>(billIds != null && billIdIndex < billIds.Count() ? billIds.ElementAt(billIdIndex) : null, new List<Block>());
                    billIdIndex++;
                }

                currentGroup.Item2.Add(block);
            }

            if (currentGroup != null)
            {
                yield return currentGroup;
            }
        }

        private static DtaPayment GetDtaPayment(Tuple<string, List<Block>> group)
        {
            // The first block of each group is always the 01 block that opened it.
            var header = new DtaHeaderPart(group.Item1, group.Item2[0]);

            switch (header.TransactionType)
            {
                case TransactionType.TA826:
                    return GetDta826Payment(header, group.Item2);

                case TransactionType.TA827:
                    return GetDta827Payment(header, group.Item2);

                case TransactionType.TA830:
                    return GetDta830Payment(header, group.Item2);

                case TransactionType.TA836:
                    return GetDta836Payment(header, group.Item2);
                default:
                    throw new NotImplementedException();
            }
        }

        private static Dta826Payment GetDta826Payment(DtaHeaderPart header, List<Block> group)
        {
            var part = new Dta826Part(group);

            return new Dta826Payment(header, part);
        }

        private static Dta827Payment GetDta827Payment(DtaHeaderPart header, List<Block> group)
        {
            var part = new Dta827Part(group);

            return new Dta827Payment(header, part);
        }

        private static Dta830Payment GetDta830Payment(DtaHeaderPart header, List<Block> group)
        {
            var part = new Dta830Part(group);

            return new Dta830Payment(header, part);
        }

        private static Dta836Payment GetDta836Payment(DtaHeaderPart header, List<Block> group)
        {
            var part = new Dta836Part(group);

            return new Dta836Payment(header, part);
        }

        private readonly DtaHeaderPart dtaHeaderPart;

        public abstract Payment GetPayment();

        protected SwiftString1To35 GetEndToEndIdentification()
        {
            // Without a bill id, a new GUID formatted as 32 hex digits without hyphens is used, so
            // each call returns a different id.
            var billId = !string.IsNullOrWhiteSpace(this.DtaHeaderPart.BillId) ? this.DtaHeaderPart.BillId : Guid.NewGuid().ToString("N");

            return Builder.GetEndToEndIdentification(billId);
        }

        protected PaymentPurpose? GetPaymentPurpose()
        {
            // Salary or pension headers get the SLRY purpose; other headers leave the purpose
            // unset.
            if (this.DtaHeaderPart.IsSalaryOrPensionPayment)
            {
                return PaymentPurpose.SLRY;
            }
            return null;
        }
    }
}
