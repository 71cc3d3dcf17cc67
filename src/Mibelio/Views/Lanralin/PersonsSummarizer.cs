/*
 * Lists persons for selection and the partout numbers of people with open incidents.
 */
using System.Collections.Generic;
using System.Linq;
using Mibelio.Data.CS;
using Mibelio.DataAccess;

namespace Mibelio.Views.Lanralin
{
	public static class PersonsSummarizer
	{
		public static IEnumerable<PersonSummary> SummarizePersons(Accessors accessors)
		{
			// Only persons whose NewId is still the default Guid are listed.
			return accessors.Persons.GetAll().Where(p => p.NewId == default(System.Guid)).Select(person => new PersonSummary(person.Id, person.Particulars.Firstname,
			                         person.Particulars.Lastname, person.Particulars.EmployeeNumber)).ToList();
		}

		public static IEnumerable<int> SummarizeOpenIncidents(Accessors accessors)
		{
			// Distinct, so someone with several open incidents appears once.
			return accessors.Incidents.GetOpen().Select(i => accessors.Persons.Get(i.PersonId).Particulars.EmployeePartoutNr).Distinct().ToList();
		}
	}
}
