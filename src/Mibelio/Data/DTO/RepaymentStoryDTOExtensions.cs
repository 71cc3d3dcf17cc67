/*
 * Builds a repayment story from its DTO under a newly generated Guid. The DTO's Item is either an
 * ESRType, kept as it is, or a TransferType, converted to a Transfer. The as casts leave the
 * non-matching property null.
 */
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.Stories;
using System;
using Mibelio.Base;

namespace Mibelio.Data.DTO
{
	public static class RepaymentStoryDTOExtensions
	{
		public static RepaymentStory FromDTO(this RepaymentType self) => new RepaymentStory(Guid.NewGuid(), self.StoryID, self.Creation)
		{
			RepaymentID = self.RepaymentID,
			LinkToSettlementID = self.LinkToSettlementID,
			ExpiryDate = self.ExpiryDate.ToNullable(self.ExpiryDateSpecified),
			ESR = self.Item as ESRType,
			Transfer = (self.Item as TransferType)?.FromDTO(),
			ContactInsurance = self.ContactInsurance
		};

		private static Transfer FromDTO(this TransferType self) => new Transfer
		{
			Balance = self.Balance,
			FinancialInstitution = self.FinancialInstitution?.FromDTO(),
			Reference = self.Reference,
			AccountNumber = self.AccountNumber,
			Lines = self.Line.Ensure()
		};
	}
}
