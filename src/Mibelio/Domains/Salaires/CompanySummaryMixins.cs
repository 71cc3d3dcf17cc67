/*
 * Stores a company summary: its company institutions, the company built from its description, its
 * workplaces and its staff's persons.
 */
using Mibelio.Data.CS;
using Mibelio.DataAccess;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Domains.Salaires
{
	public static class CompanySummaryMixins
	{
		/// <summary>
		/// Copies six fields; other Company members keep their defaults.
		/// </summary>
		public static Company ToCompany(this CompanyDescription companyDescription)
		{
			return new Company()
			{
				Name = companyDescription.Name,
				Owner = companyDescription.Owner,
				Address = companyDescription.Address,
				CompanyDelegate = companyDescription.CompanyDelegate,
				Payments = companyDescription.Payments,
				UID_BFS = companyDescription.UID_BFS
			};
		}

		public static void Persist(this Accessors accessors, CompanySummary companySummary)
		{
			// Select is lazy, so SetAsCompanyInstitution runs when AddRange enumerates.
			var institutions = companySummary.Institutions.Select(inst => inst.SetAsCompanyInstitution());
			var company = companySummary.CompanyDescription.ToCompany();

			accessors.Institutions.AddRange(institutions);

			accessors.Companies.AddOrUpdate(company);

			accessors.Workplaces.AddRange(companySummary.CompanyDescription.Workplace);
			accessors.Persons.AddOrUpdateRange(companySummary.CompanyDescription.Staff.Select(s => s.Person));
		}
	}
}
