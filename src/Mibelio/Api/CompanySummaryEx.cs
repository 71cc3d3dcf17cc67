/*
 * Parses a company summary JSON document and stores its parts through the given accessors, in a
 * fixed order: institutions (each marked as a company institution), the company built from the
 * CompanyDescription object, its workplaces, and then the people taken from its staff list. Each
 * part is cut out of the parsed tree as JSON text and deserialized on its own. A missing part
 * becomes an empty object or list, except UID-BFS, which is left null.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Collections.Generic;

using Alririo.Xml.Linq;

using Newtonsoft.Json.Linq;
using Mibelio.Base;
using Mibelio.Data.CS;
using Mibelio.DataAccess;

namespace Mibelio.Api
{
	public static class CompanySummaryEx
	{
		[Obsolete("Use Accessors.Persist(CompanySummary) extension method instead (see CompanySummaryMixins.cs)")]
		public static void DeserializeAndPersist(string companySummary, Accessors accessors)
		{
			// Throws if the text is not valid JSON or its root is not an object.
			var jsonObj = JObject.Parse(companySummary);
			// 1. Deserialize insitutions
			var jsonInstitutions = jsonObj["Institutions"]?.ToString();
			var institutions = jsonInstitutions == null ?
				new List<Institution> () :
				Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Institution>>(jsonInstitutions);

			institutions.Do(i => i.SetAsCompanyInstitution()).ToList();
			accessors.Institutions.AddRange(institutions);

			// 2. Deserialize company
			var company = new Company();

			// CompanyDescription itself must be present and only its sub-properties are optional,
			// because indexing a missing CompanyDescription yields null before ["Name"] is
			// applied.
			var jname = jsonObj["CompanyDescription"]["Name"]?.ToString();
			CompanyName name = jname == null ?
				new CompanyName() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<CompanyName>(jname);
			company.Name = name;

			var jowner = jsonObj["CompanyDescription"]["Owner"]?.ToString ();
			var owner = jowner == null ? 
				new CompanyOwner() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<CompanyOwner>(jowner);
			company.Owner = owner;

			var jaddress = jsonObj["CompanyDescription"]["Address"]?.ToString ();
			var address = jaddress == null ? 
				new Address() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<Address>(jaddress);
			company.Address = address;

			var juid_bfs = jsonObj["CompanyDescription"]["UID-BFS"]?.ToString();
			// Unlike the other parts, the raw token text is stored as is and stays null when
			// UID-BFS is absent.
			company.UID_BFS = juid_bfs;

			var jcdelegate = jsonObj["CompanyDescription"]["Delegate"]?.ToString();
			var cdelegate = jcdelegate == null ? 
				new CompanyDelegate() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<CompanyDelegate>(jcdelegate);
			company.CompanyDelegate = cdelegate;

			var jpayment = jsonObj["CompanyDescription"]["Payments"]?.ToString();
			var payment = jpayment == null ?
				new List<Payment>() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Payment>>(jpayment);
			company.Payments = payment;

			accessors.Companies.AddOrUpdate(company);

			// 3. Deserialize Workplaces
			var jworkplaces = jsonObj["CompanyDescription"]["Workplace"]?.ToString();
			var workplaces = jworkplaces == null ?
				new List<Workplace>() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Workplace>>(jworkplaces);
			accessors.Workplaces.AddRange(workplaces);

			// 4. Deserialize Persons
			var jpersons = jsonObj["CompanyDescription"]["Staff"]?.ToString();
			var staffs = jpersons ==null ?
				new List<Staff>() :
				Newtonsoft.Json.JsonConvert.DeserializeObject<IEnumerable<Staff>>(jpersons);
			// Only the Person of each Staff entry is kept; the Select is deferred and runs when
			// the sequence is enumerated.
			var persons = staffs.Select (s => s.Person);
			accessors.Persons.AddOrUpdateRange(persons);
		}
	}
}
