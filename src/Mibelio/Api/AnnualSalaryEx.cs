/*
 * Reads a JSON object holding a Salary object and a PartoutNr number, sets that salary on the
 * matching person and saves the person.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Mibelio.Data.CS;
using Mibelio.DataAccess;
using System.Collections.Generic;

namespace Mibelio.Api
{
	public static class AnnualSalaryEx
	{
		public static void DeserializeAndPersist(string salaryData, Accessors accessors)
		{
			JObject json = JObject.Parse(salaryData);
			AnnualSalary salary = JsonConvert.DeserializeObject<AnnualSalary>(json["Salary"]?.ToString());
			// A missing PartoutNr hands null to int.Parse, which throws.
			int partoutNr = int.Parse(json["PartoutNr"]?.ToString());

			Person person = accessors.Persons.GetByPartoutNr(partoutNr);
			person.Salary = salary;

			accessors.Persons.AddOrUpdateRange(new List<Person>() { person });
		}
	}
}
