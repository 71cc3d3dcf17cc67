/*
 * Turns a type 28 OPAE line and its header into an IsrPayment. The debtor comes from the
 * ordering-party name and the header account, and the creditor from the beneficiary name only. The
 * ISR account, reference number, amount, end-to-end id, execution date and payment purpose
 * complete it.
 */
using System;

using Quanotra.Common.Support.Extensions;

using Quanotra.Pain.Converter.Tools;
using Quanotra.Pain.Generator.CreditTransfer;
using Quanotra.Pain.Generator.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae28Payment : OpaePayment
    {
        private readonly Opae28Part opae28Part;

        public Opae28Payment(OpaeHeaderPart header, Opae28Part opae28Part, bool isCresusSalary)
            : base(header, isCresusSalary)
        {
            ExceptionThrower.ThrowIfNull(opae28Part, "opae28Part");
            this.opae28Part = opae28Part;
        }

        private Opae28Part Opae28Part => this.opae28Part;

        public override Payment GetPayment()
        {
            try
            {
                var billId = this.Header.BillId;
                var debtor = this.GetDebtor();
                var creditor = this.GetCreditor();
                var account = this.GetIsrAccount();
                // The reference comes from Opae28Part, whose cutting depends on the ISR account
                // length.
                var referenceNumber = this.GetIsrReferenceNumber();
                var endToEndIdentification = this.GetEndToEndIdentification();
                return new IsrPayment(billId, debtor, account, referenceNumber, this.GetAmount(), endToEndIdentification, this.GetRequestedExecutionDate(), creditor, this.GetPaymentPurpose());
            }
            catch (Exception e)
            {
                var amount = 0.0m;
                var clearingAccount = "";
                try
                {
                    amount = this.GetAmount().Value.Value;
                }
                catch (Exception)
                {
                    throw e;
                }

                try
                {
                    clearingAccount = this.GetIsrAccount().Number.Value;
                }
                catch (Exception)
                {
                    throw new Exception($"Error in payment  amount {amount}", e);
                }

                throw new Exception($"Error in payment for {clearingAccount} with amount {amount}", e);
            }
        }

        private Debtor GetDebtor()
        {
            var debtorName = opae28Part.OrderingPartyName;
            var debtorAccount = Header.OrderingPartyAccountNumber;
            return Builder.GetPostalDebtor(debtorName, debtorAccount);
        }

        private Creditor GetCreditor()
        {
            return Builder.GetCreditor(this.Opae28Part.BeneficiaryName);
        }

        /// <summary>
        /// Called both while building the payment and again in the error path, to name the account
        /// in the message.
        /// </summary>
        private IsrAccount GetIsrAccount()
        {
            return Builder.GetIsrAccount(this.Opae28Part.IsrAccountNumber);
        }

        private IsrReferenceNumber GetIsrReferenceNumber()
        {
            return Builder.GetIsrReferenceNumber(this.Opae28Part.IsrReferenceNumber);
        }

        private SwissFrancOrEuroAmount GetAmount()
        {
            var amount = this.Opae28Part.Amount;
            var currency = this.Opae28Part.Currency;
            // Goes through GetSwissFrancAmount, unlike the type 27 and type 37 payments, while
            // still returning the shared SwissFrancOrEuroAmount type.
            return Builder.GetSwissFrancAmount(amount, currency);
        }

        protected override RestrictedChargeBearer GetRestrictedChargeBearer()
        {
            throw new NotImplementedException();
        }
    }
}
