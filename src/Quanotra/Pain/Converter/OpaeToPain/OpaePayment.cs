/*
 * Base for OPAE payments, plus the reader that turns an OPAE file into them. ReadOpaePayments
 * lazily reads 700-character lines and wraps each in an OpaeHeaderPart to learn its transaction
 * type. It skips header and footer lines, builds the matching type-specific payment, and pairs
 * payments with caller-supplied bill ids by position. Shared helpers derive the end-to-end id,
 * execution date and payment purpose from the header and the salary flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Quanotra.Common.Support.Extensions;

using Quanotra.Pain.Generator.CreditTransfer;

using Quanotra.Pain.Converter.Tools;
using Quanotra.Pain.Generator.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public abstract class OpaePayment : BasePayment
    {
        private readonly OpaeHeaderPart header;
        /// <summary>
        /// Kept here as well as passed to the base, and read by GetPaymentPurpose.
        /// </summary>
        private readonly bool isCresusSalary;

        public abstract Payment GetPayment();

        protected OpaePayment(OpaeHeaderPart header, bool isCresusSalary) : base(isCresusSalary)
        {
            ExceptionThrower.ThrowIfNull(header, "header");
            this.header = header;
            this.isCresusSalary = isCresusSalary;
        }

        protected OpaeHeaderPart Header => this.header;

        protected SwiftString1To35 GetEndToEndIdentification()
        {
            // A blank or missing bill id falls back to a new GUID in "N" format: 32 hex digits
            // with no hyphens, so each such payment gets a distinct id.
            return Builder.GetEndToEndIdentification(string.IsNullOrWhiteSpace(this.Header.BillId) ? Guid.NewGuid().ToString("N") : this.Header.BillId);
        }

        protected Date GetRequestedExecutionDate()
        {
            return Builder.GetRequestedExecutionDate(this.Header.RequestedExecutionDate);
        }

        protected PaymentPurpose? GetPaymentPurpose()
        {
            // The flag applies to every payment type built here, so type 37 payments are also
            // marked SalaryDomestic.
            if (isCresusSalary)
            {
                return PaymentPurpose.SalaryDomestic;
            }
            return null;
        }

        public static IEnumerable<OpaePayment> ReadOpaePayments(FileInfo file, bool isCresusSalary, IEnumerable<string> billIds)
        {
            // The method is an iterator, so this null check only runs when enumeration starts.
            ExceptionThrower.ThrowIfNull(file, "file");


            var result = GetStrings(file);
            int billIdIndex = 0;
            foreach (var line in result)
            {
                // Bill ids are matched by position among payment lines only: the index advances
                // only after a payment is yielded, so header and footer lines use none. A null
                // list, or one shorter than the payments, gives null. billIds is enumerated again
                // for each line.
                var payment = GetOpaePayment((billIds != null) && (billIdIndex < billIds.Count()) ? billIds.ElementAt(billIdIndex) : null, line, isCresusSalary);

                if (payment != null)
                {
                    yield return payment;
                    billIdIndex++;
                }
            }
        }

        private static OpaePayment GetOpaePayment(string billId, string data, bool isCresusSalary)
        {
            var header = new OpaeHeaderPart(billId, data);
            // Reading TransactionType already throws for any code not listed in OpaeHeaderPart,
            // before this switch is reached.
            switch (header.TransactionType)
            {
                case OpaeTransactionType.Header:
                case OpaeTransactionType.Footer:
                    {
                        return null;
                    }
                case OpaeTransactionType.Opae22: return GetOpae22Payment(data, header, isCresusSalary);
                case OpaeTransactionType.Opae27: return GetOpae27Payment(data, header, isCresusSalary);
                case OpaeTransactionType.Opae28: return GetOpae28Payment(data, header, isCresusSalary);
                case OpaeTransactionType.Opae37: return GetOpae37Payment(data, header, isCresusSalary);
                case OpaeTransactionType.Opae24:
                case OpaeTransactionType.Opae32:
                case OpaeTransactionType.Opae34:
                case OpaeTransactionType.Opae38:
                default:
                    throw new NotImplementedException();
            }
        }

        private static IEnumerable<string> GetStrings(FileInfo file)
        {
            var filePath = file.FullName;
            // Lines are decoded with code page 28591, and each must be exactly 700 characters;
            // this is checked lazily as each line is reached.
            var encoding = Encoding.GetEncoding(28591);
            using (var reader = new StreamReader(filePath, encoding))
            {
                string line;

                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length != 700)
                    {
                        throw new FormatException("Invalid line length");
                    }
                    yield return line;
                }
            }
        }

        private static Opae22Payment GetOpae22Payment(string data, OpaeHeaderPart header, bool isCresusSalary)
        {
            var opaePart = new Opae22Part(data);
            return new Opae22Payment(header, opaePart, isCresusSalary);
        }

        private static Opae27Payment GetOpae27Payment(string data, OpaeHeaderPart header, bool isCresusSalary)
        {
            var opaePart = new Opae27Part(data);
            return new Opae27Payment(header, opaePart, isCresusSalary);
        }
        private static Opae28Payment GetOpae28Payment(string data, OpaeHeaderPart header, bool isCresusSalary)
        {
            var opaePart = new Opae28Part(data);
            return new Opae28Payment(header, opaePart, isCresusSalary);
        }
        private static Opae37Payment GetOpae37Payment(string data, OpaeHeaderPart header, bool isCresusSalary)
        {
            var opaePart = new Opae37Part(data);
            return new Opae37Payment(header, opaePart, isCresusSalary);
        }
    }
}
