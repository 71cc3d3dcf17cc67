/*
 * Turns a type 37 OPAE line and its header into an international payment via
 * InternationalPayment.Create. Unlike type 27, the creditor's country comes from the record. The
 * bank is identified either by BIC or by name and address, and the charge bearer comes from the
 * record's charges code. The amount and raw currency go to Builder.GetAmount.
 */
using System;
using System.Linq;

using Quanotra.Common.Support.Extensions;

using Quanotra.Pain.Generator.CreditTransfer;
using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae37Payment : OpaePayment
    {
        private readonly Opae37Part opae37Part;

        public Opae37Payment(OpaeHeaderPart header, Opae37Part opae37Part, bool isCresusSalary)
            : base(header, isCresusSalary)
        {
            ExceptionThrower.ThrowIfNull(opae37Part, "opae37Part");
            this.opae37Part = opae37Part;
        }

        private Opae37Part Opae37Part => this.opae37Part;

        public override Payment GetPayment()
        {
            try
            {
                var billId = this.Header.BillId;
                var debtor = this.GetDebtor();
                var creditor = this.GetCreditor();
                var creditorAccount = this.GetCreditorAccount();
                var creditorFinancialInstitution = this.GetCreditorFinancialInstitution();
                var communication = this.GetCommunication();
                return InternationalPayment.Create(billId, debtor, creditor, creditorAccount, creditorFinancialInstitution, this.GetChargeBearer(), this.GetAmount(), this.GetEndToEndIdentification(), this.GetRequestedExecutionDate(), communication, this.GetPaymentPurpose());
            }
            catch (Exception e)
            {
                var amount = 0.0m;
                try
                {
                    amount = GetAmount().Value.Value;
                }
                catch (Exception)
                {
                    throw e;
                }

                throw new Exception($"Error in payment  amount {amount}", e);
            }
        }

        private Debtor GetDebtor()
        {
            var name = this.Opae37Part.OrderingPartyName;
            var account = this.Header.OrderingPartyAccountNumber;
            return Builder.GetPostalDebtor(name, account);
        }

        private Creditor GetCreditor()
        {
            var name = this.Opae37Part.BeneficiaryName;
            var postCode = this.Opae37Part.BeneficiaryPostCode;
            var townName = this.Opae37Part.BeneficiaryTownName;
            var countryId = this.Opae37Part.BeneficiaryCountry;
            return Builder.GetCreditor(name, postCode, townName, countryId);
        }

        private InternationalAccount GetCreditorAccount()
        {
            return Builder.GetInternationalAccount(this.Opae37Part.BeneficiaryAccountNumber);
        }

        private InternationalFinancialInstitution GetCreditorFinancialInstitution()
        {
            var bic = this.Opae37Part.BeneficiaryFinancialInstitutionSwift;
            // A non-blank SWIFT field wins, and the name, post code and town are only read when it
            // is blank.
            if (!bic.IsNullOrWhiteSpace())
            {
                return Builder.GetInternationalFinancialInstitution(bic);
            }

            var name = this.Opae37Part.BeneficiaryFinancialInstitutionName;
            var postCode = this.Opae37Part.BeneficiaryFinancialInstitutionPostCode;
            var townName = this.Opae37Part.BeneficiaryFinancialInstitutionTownName;
            var countryId = this.Opae37Part.BeneficiaryCountry;
            // The bank's country is the beneficiary's country, because the record holds a single
            // country field.
            return Builder.GetInternationalFinancialInstitution(name, postCode, townName, countryId);
        }

        private Communication GetCommunication()
        {
            return Builder.GetCommunication(this.Opae37Part.CommunicationLines.ToList());
        }

        protected override RestrictedChargeBearer GetRestrictedChargeBearer()
        {
            // Matching is exact and case-sensitive after trimming: "OUR" and "BEN" map to their
            // own bearers, while a blank field or any other value falls to OrderingPartyCharges.
            switch (Opae37Part.Charges)
            {
                case "OUR": return RestrictedChargeBearer.OurCharges;
                case "BEN": return RestrictedChargeBearer.BeneficiaryCharges;
                default: return RestrictedChargeBearer.OrderingPartyCharges;
            }
        }

        /// <summary>
        /// Passes the parsed amount and the three-character currency to Builder.GetAmount, and is
        /// called a second time in the error path of GetPayment.
        /// </summary>
        private Amount GetAmount()
        {
            var amount = this.Opae37Part.Amount;
            var currency = this.Opae37Part.Currency;
            return Builder.GetAmount(amount, currency);
        }
    }
}
