/*
 * Builds a settlement story from its DTO under a newly generated Guid, converting the nested total
 * balance, indemnifications, reductions, contracts and comments into domain objects. Optional
 * scalars go through ToNullable with their Specified flags. Choice fields are split by type or by
 * ItemElementName into separate properties, and the non-matching one stays null. Each
 * indemnification takes its label code from its balance, while each reduction gets the fixed RIJ
 * code.
 */
using System;
using System.Linq;
using Kle.Xsd.V1;
using Mibelio.Data.Stories;
using Mibelio.Base;

namespace Mibelio.Data.DTO
{
	public static class SettlementDTOExtensions
	{
		public static SettlementStory FromDTO(this SettlementType self) => new SettlementStory(Guid.NewGuid(), self.StoryID, self.Creation)
		{
			SettlementID = self.SettlementID,
			SettlementDate = self.SettlementDate,
			TotalBalance = self.TotalBalance.FromDTO(),
			Coverage = self.Coverage,
			AnnualEarnings = self.AnnualEarnings.ToNullable(self.AnnualEarningsSpecified),
			CoveredDailyAllowance = self.CoveredDailyAllowance.ToNullable(self.CoveredDailyAllowanceSpecified),
			Indemnifications = self.Indemnifications?.FromDTO(),
			ContactInsurance = self.ContactInsurance,
			Comments = self.Comment.Ensure().Select(n => n.FromDTO()).ToList()
		};

		/// <summary>
		/// Item is either a FavourCompanyType or a FavourInstitutionType. The as casts convert the
		/// matching one and leave the other property null.
		/// </summary>
		private static TotalBalance FromDTO(this TotalBalanceType self) => new TotalBalance
		{
			FavourCompany = (self.Item as FavourCompanyType)?.FromDTO(),
			FavourInstitution = (self.Item as FavourInstitutionType)?.FromDTO()
		};

		private static FavourCompany FromDTO(this FavourCompanyType self) => new FavourCompany
		{
			Payment = self.Payment,
			PaymentThird = self.PaymentThird.ToNullable(self.PaymentThirdSpecified)
		};

		private static FavourInstitution FromDTO(this FavourInstitutionType self) => new FavourInstitution
		{
			Repayment = self.Repayment,
			RepaymentThird = self.RepaymentThird.ToNullable(self.RepaymentThirdSpecified)

		};

		private static TimePeriod FromDTO(this TimePeriodType self) => new TimePeriod
		{
			From = self.from,
			Until = self.until
		};

		/// <summary>
		/// Normal and correction indemnifications come from separate schema arrays, and Select with
		/// ToList keeps each one's order.
		/// </summary>
		private static Indemnifications FromDTO(this IndemnificationsType self) => new Indemnifications
		{
			Normals = self.Normal.Ensure().Select(i => i.FromDTO()).ToList(),
			Corrections = self.Correction.Ensure().Select(c => c.FromDTO()).ToList()
		};

		/// <summary>
		/// New is converted only when it is present, while Old is converted directly, so the DTO is
		/// expected to carry an old indemnification.
		/// </summary>
		private static IndemnificationCorrection FromDTO(this IndemnificationCorrectionType self) => new IndemnificationCorrection
		{
			New = self.New?.FromDTO(),
			Old = self.Old.FromDTO(),
			LinkToOldIndemnification = self.LinkToOldIndemnification
		};

		/// <summary>
		/// The balance is converted once, up front, so that the same object both fills Balance and
		/// decides LabelCode.
		/// </summary>
		private static Indemnification FromDTO(this IndemnificationType self)
		{
			var balance = self.Balance.FromDTO();

			return new Indemnification
			{
				IndemnificationID = self.IndemnificationID,
				ProductCategory = self.ProductCategory,
				WaitingDays = self.WaitingDays.ToNullable(self.WaitingDaysSpecified),
				CoveringDays = self.CoveringDays.ToNullable(self.CoveringDaysSpecified),
				IncapacityToWork = self.IncapacityToWork.ToNullable(self.IncapacityToWorkSpecified),
				QuantityOfDays = self.QuantityOfDays.ToNullable(self.QuantityOfDaysSpecified),
				Period = self.Period?.FromDTO(),
				EffectiveAllowance = self.EffectiveDailyAllowance.ToNullable(self.EffectiveDailyAllowanceSpecified),
				Reductions = self.Reduction.Ensure().Select(r => r.FromDTO()).ToList(),
				Balance = balance,
				Contracts = self.Contract.Ensure().Select(c => c.FromDTO()).ToList(),
				Comments = self.Comment.Ensure().Select(c => c.FromDTO()).ToList(),
				LabelCode = balance.ToLabelCode()
			};
		}

		private static Reduction FromDTO(this ReductionType self) => new Reduction
		{
			ReasonPartialRelease = self.ReasonPartialRelease,
			ReasonReduction = self.ReasonReduction,
			ReasonOnCompensation = self.ReasonOnCompensation,
			ReasonHospitalAliment = self.ReasonHospitalAliment,
			Percentage = self.Percentage.ToNullable(self.PercentageSpecified),
			QuantityOfDays = self.QuantityOfDays.ToNullable(self.QuantityOfDaysSpecified),
			CoveringDays = self.CoveringDays.ToNullable(self.CoveringDaysSpecified),
			Period = self.Period?.FromDTO(),
			ReductionAllowance = self.ReductionAllowance.ToNullable(self.ReductionAllowanceSpecified),
			ReductionAmountFavourInstitution = self.ReductionAmountFavourInstitution.ToNullable(self.ReductionAmountFavourInstitutionSpecified),
			AmountBeforeReductionFavourCompany = self.AmountBeforeReductionFavourCompany.ToNullable(self.AmountBeforeReductionFavourCompanySpecified),
			LabelCode = LabelCode.RIJ
		};

		/// <summary>
		/// Item is a single amount whose side depends on ItemElementName, and it goes to the
		/// matching property while the other stays null. For example, a FavourInstitution choice of
		/// 120 gives FavourInstitution 120 and FavourCompany null.
		/// </summary>
		private static Balance FromDTO(this BalanceType self) => new Balance
		{
			FavourCompany = (self.ItemElementName == ItemChoiceType5.FavourCompany ? self.Item : default(decimal?)),
			FavourInstitution = (self.ItemElementName == ItemChoiceType5.FavourInstitution ? self.Item : default(decimal?))
		};

		private static ContractIndemnification FromDTO(this ContractIndemnificationType self) => new ContractIndemnification
		{
			ContractIdentity = self.ContractIdentity,
			InsuranceCodes = self.InsuranceCode.Ensure()
		};

		/// <summary>
		/// A balance with no institution amount is labelled IJ and any other balance AIJ. A balance
		/// in favour of the company, or one with neither side set, therefore gets IJ.
		/// </summary>
		private static LabelCode ToLabelCode(this Balance self) => self.FavourInstitution == null ? LabelCode.IJ : LabelCode.AIJ;
	}
}
