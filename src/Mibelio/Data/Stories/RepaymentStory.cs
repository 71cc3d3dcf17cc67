using Kle.Xsd.V1;
using System;
using Mibelio.Data.CS;

namespace Mibelio.Data.Stories
{
    /// <summary>
    /// Incoming repayment notice, with either an ESR slip or a bank transfer.
    /// </summary>
    public class RepaymentStory : ReceivedStory
    {
        public string RepaymentID;  // ID de l'annexe "Remboursement/bordereau récapitulatif des paiements" dans le système de l'assurance
        public string LinkToSettlementID;
        /// <summary>
        /// Optional, null when the notice gives no due date.
        /// </summary>
        public DateTime? ExpiryDate;  // Date d'échéance du justificatif   opt
        public ESRType ESR;
        public Transfer Transfer;
        public ContactInstitutionType ContactInsurance;

        public RepaymentStory(Guid id, string storyId, DateTime creation)
            : base(id, storyId, creation, StoryType.Repayment)
        {
        }
    }

    /// <summary>
    /// Details of a bank transfer for a repayment.
    /// </summary>
    public class Transfer
    {
        public decimal Balance;
        public string Reference;
        public string AccountNumber;

        public Payment FinancialInstitution;

        /** Deposit informations as entered by the Bank. */
        public System.Collections.Generic.IEnumerable<string> Lines;
    }
}
