/*
 * Turns a type 27 OPAE line and its header into a DomesticPayment. GetPayment gathers the debtor
 * from the ordering-party name and the header account, and the creditor with a fixed "CH" country
 * code. It also collects the creditor account, bank identifier, communication lines, amount,
 * end-to-end id, execution date and payment purpose, then passes them all to the DomesticPayment
 * constructor. Any failure is reported with the payment amount attached, as long as the amount
 * itself can still be read.
 */
using System;
using System.Linq;

using Quanotra.Common.Support.Extensions;

using Quanotra.Pain.Converter.Tools;
using Quanotra.Pain.Generator.CreditTransfer;
using Quanotra.Pain.Generator.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public sealed class Opae27Payment : OpaePayment
    {
        private readonly Opae27Part opae27Part;

        public Opae27Payment(OpaeHeaderPart header, Opae27Part opae27Part, bool isCresusSalary)
            : base(header, isCresusSalary)
        {
            ExceptionThrower.ThrowIfNull(opae27Part, "opae27Part");
            this.opae27Part = opae27Part;
        }

        private Opae27Part Opae27Part => this.opae27Part;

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
                return new DomesticPayment(billId, debtor, creditor, creditorAccount, creditorFinancialInstitution, this.GetAmount(), this.GetEndToEndIdentification(), this.GetRequestedExecutionDate(), communication, this.GetPaymentPurpose());
            }
            catch (Exception e)
            {
                var amount = 0.0m;
                try
                {
                    amount = this.GetAmount().Value.Value;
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
            var name = this.Opae27Part.OrderingPartyName;
            var account = this.Header.OrderingPartyAccountNumber;
            return Builder.GetPostalDebtor(name, account);
        }

        private Creditor GetCreditor()
        {
            var name = this.Opae27Part.BeneficiaryName;
            var postCode = this.Opae27Part.BeneficiaryPostCode;
            var townName = this.Opae27Part.BeneficiaryTownName;
            // The country is fixed to "CH" for every creditor of this type, and the record
            // supplies only name, post code and town.
            var countryCode = "CH";
            return Builder.GetCreditor(name, postCode, townName, countryCode);
        }

        private DomesticAccount GetCreditorAccount()
        {
            return Builder.GetDomesticAccount(this.Opae27Part.BeneficiaryAccountNumber);
        }

        private DomesticFinancialInstitution GetCreditorFinancialInstitution()
        {
            var financialInstitutionNumber = this.Opae27Part.BeneficiaryFinancialInstitutionNumber;
            var accountNumber = this.Opae27Part.BeneficiaryAccountNumber;

            // Candidates are tried in this order: a clearing code starting with 07 or 08; a value
            // of eight or more characters, taken as a BIC; any other non-blank value, used as a
            // bank code; a bank code derived from an IBAN account. If none applies, a
            // FormatException is thrown.
            var isBic = financialInstitutionNumber.Length >= 8;
            var postOrCrossBankClearingCode = @"^0[78]([0-9]+)[0-9][0-9]$";
            var postOrCrossBankClearingRegex = new System.Text.RegularExpressions.Regex(postOrCrossBankClearingCode);
            var postOrCrossBankMatch = postOrCrossBankClearingRegex.Match(financialInstitutionNumber);
            // The regex is tested before the BIC length rule because a matching code such as
            // "07123400" is eight characters long. Its middle digits, here "1234", become the bank
            // code once the 07/08 prefix and the last two digits are dropped.
            if (postOrCrossBankMatch.Success)
            {
                var bankCode = postOrCrossBankMatch.Groups[1].Value;
                return Builder.GetDomesticFinancialInstitutionBankCode(bankCode);
            }

            if (isBic)
            {
                return Builder.GetDomesticFinancialInstitutionBic(financialInstitutionNumber);
            }

            if (!financialInstitutionNumber.IsNullOrWhiteSpace())
            {
                return Builder.GetDomesticFinancialInstitutionBankCode(financialInstitutionNumber);
            }

            if (IbanChecker.IsIban(accountNumber))
            {
                var bankCode = Builder.GetBankCodeFromIban(accountNumber);
                return Builder.GetDomesticFinancialInstitutionBankCode(bankCode);
            }

            throw new FormatException("Invalid financial institution number");
        }

        private Communication GetCommunication()
        {
            return Builder.GetCommunication(this.Opae27Part.CommunicationLines.ToList());
        }

        private SwissFrancOrEuroAmount GetAmount()
        {
            var amount = this.Opae27Part.Amount;
            var currency = this.Opae27Part.Currency;
            return Builder.GetSwissFrancOrEuroAmount(amount, currency);
        }

        protected override RestrictedChargeBearer GetRestrictedChargeBearer()
        {
            throw new NotImplementedException();
        }
    }
}
