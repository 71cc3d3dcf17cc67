using System;
using Kle.Xsd.V1;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.CS;

namespace Mibelio.Data.Stories
{
    /// <summary>
    /// Incoming settlement of a case, with its totals, indemnifications and comments.
    /// </summary>
    public class SettlementStory : ReceivedStory
    {
        public string SettlementID;
        public DateTime SettlementDate;
        public TotalBalance TotalBalance;
        public string Coverage;  // Couverture d'assurance "Copie de police"
        /// <summary>
        /// Optional annual earnings in CHF.
        /// </summary>
        public decimal? AnnualEarnings;  // gain annuel en CHF
        public decimal? CoveredDailyAllowance;  // Indemnité journalière couverte
        public ContactInstitutionType ContactInsurance;
        public Indemnifications Indemnifications;
        public IEnumerable<Notification> Comments;

        public SettlementStory(Guid id, string storyId, DateTime creation)
            : base(id, storyId, creation, StoryType.Settlement)
        {
        }
    }

    /// <summary>
    /// Settlement total split by which party it favours.
    /// </summary>
    public class TotalBalance
    {
        public FavourCompany FavourCompany;
        public FavourInstitution FavourInstitution;
    }

    public class FavourCompany
    {
        public decimal Payment;
        /// <summary>
        /// Optional third-party payment, relating to the pension.
        /// </summary>
        public decimal? PaymentThird;  // (ça concerne la pension)
    }

    public class FavourInstitution
    {
        public decimal Repayment;
        /// <summary>
        /// Optional third-party repayment, relating to the pension.
        /// </summary>
        public decimal? RepaymentThird;   //  (ça concerne la pension)
    }

    /// <summary>
    /// Normal indemnifications, and corrections that replace earlier ones.
    /// </summary>
    public class Indemnifications
    {
        public IEnumerable<Indemnification> Normals;
        public IEnumerable<IndemnificationCorrection> Corrections;
    }

    /// <summary>
    /// Pairs a corrected indemnification with the one it replaces.
    /// </summary>
    public class IndemnificationCorrection
    {
        public Indemnification New;
        public Indemnification Old;
        public LinkToOldIndemnificationType LinkToOldIndemnification;
    }

    /// <summary>
    /// One indemnification line of a settlement; the optional amounts are null when absent from the
    /// message.
    /// </summary>
    public class Indemnification
    {
        // Informations sur l'indemnisation de base
        // Contenu important de la notification, ces données sont imprimées sur la liquidation
        public string IndemnificationID;

        // Catégorie de prestations
        public string ProductCategory;  // La liste de valeurs est gérée par la FGVK, votre mandant vous informera de ses propres exigences.
        public decimal? WaitingDays;  // Jours d'attente facturé A votre mandant décide s'il accepte la notification des jours d'attentes facturés
        public decimal? CoveringDays;  // Indemnité journalière brute (actuelle)
        /// <summary>
        /// Percentage, so 50 means half incapacity.
        /// </summary>
        public decimal? IncapacityToWork;  // Incapacité de travail du patient en Prozent% (100%, 50% etc)
        /// <summary>
        /// Total indemnified days at this point, not only the days of this period.
        /// </summary>
        public int? QuantityOfDays;  // Nombre de jours indemnisés (total, à ce moment)
        public TimePeriod Period;
        public decimal? EffectiveAllowance;  // Indemnité perçue pour la période (diminué dse jours d'attente, contractuellement convenus)
        public IEnumerable<Reduction> Reductions;
        public Balance Balance;
        public IEnumerable<ContractIndemnification> Contracts;
        public IEnumerable<Notification> Comments;
        [JsonConverter(typeof(StringEnumConverter))]
        public LabelCode LabelCode;
    }

    /// <summary>
    /// Date range of an indemnification or reduction.
    /// </summary>
    public class TimePeriod
    {
        public DateTime From;
        public DateTime Until;
    }

    /// <summary>
    /// Balance of one indemnification, with either or both sides present.
    /// </summary>
    public class Balance
    {
        public decimal? FavourCompany;
        public decimal? FavourInstitution;
    }

    /// <summary>
    /// Contract and insurance codes an indemnification applies to.
    /// </summary>
    public class ContractIndemnification
    {
        public string ContractIdentity;
        public IEnumerable<string> InsuranceCodes;
    }

    // Réduction appliquée
    public class Reduction
    {
        public string ReasonPartialRelease;  // cf liste de valeurs
        public string ReasonReduction;  // cf lsite de valeurs
        public string ReasonOnCompensation;  // cf liste de valeurs || motif d'indemnité journalière || Raison de la réduction
        public string ReasonHospitalAliment;   // cf liste de valeurs
        /// <summary>
        /// Reduction rate as a percentage, so 20 means a fifth is withheld.
        /// </summary>
        public decimal? Percentage;
        public decimal? CoveringDays;  // Indemnisé jouralier avec réduction
        public int? QuantityOfDays;
        public TimePeriod Period;
        public decimal? ReductionAllowance;
        public decimal? ReductionAmountFavourInstitution;  // Montant à charge de l'institution, réduction appliquée
        public decimal? AmountBeforeReductionFavourCompany;
        [JsonConverter(typeof(StringEnumConverter))]
        public LabelCode LabelCode;
    }
}
