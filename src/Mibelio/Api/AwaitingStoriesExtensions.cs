/*
 * Builds outgoing story objects from the changes recorded for a person, and keeps a list of
 * awaiting stories free of equal duplicates. CreateStoriesForUpdatedPerson reads the mutation
 * record for the incident's person. For each kind of change that is set, it loads the person
 * version that change points to and fills the matching slot of one Stories object. The add helpers
 * replace an equal entry instead of adding a second one.
 */
using Mibelio.Data;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Mibelio.Api
{
	public static class AwaitingStoriesExtensions
	{	
		public static Stories CreateStoriesForUpdatedPerson(this Incident incident, Accessors accessors) 
		{
			var mutatedPerson = accessors.Persons.GetMutatedPerson(incident.PersonId);
			var result = new Stories();

			// A pair of two empty Guids means the particulars did not change. Otherwise Item2 is
			// the id of the person version whose data goes into the story.
			if (mutatedPerson.UpdatedParticulars != (Guid.Empty, Guid.Empty))
			{
				var person = accessors.Persons.Get(mutatedPerson.UpdatedParticulars.Item2);

				var personStory = new PersonMutatedStory(
					Guid.NewGuid(),
					DateTime.Now,
					person.Id,
					DateTime.Now,
					person.Work.WithdrawalDate,
					person.Particulars.Lastname,
					person.Particulars.Firstname,
					person.Particulars.Address
					);

				result.PersonMutated = personStory;
			}

			if (mutatedPerson.UpdatedSalary != (Guid.Empty, Guid.Empty))
			{
				var person = accessors.Persons.Get(mutatedPerson.UpdatedSalary.Item2);

				var salaryStory = new SalaryRaiseStory(
					Guid.NewGuid(),
					DateTime.Now,
					person.Salary.ContractValidAsOf,
					person.Salary.Present,
					person.Salary.ManualAdditions,
					person.Id
					);

				result.SalaryRaise = salaryStory;
			}

			// NewSalary is a single Guid, not a pair, so only its default value counts as "no new
			// salary".
			if (mutatedPerson.NewSalary != default(Guid))
			{
				var person = accessors.Persons.Get(mutatedPerson.NewSalary);

				var salaryStory = new AnnualSalaryStory(
					Guid.NewGuid(),
					DateTime.Now,
					AnnualSalaryChoice.AnnualSalary,
					person.Salary							
					);
				result.AnnualSalaries = salaryStory;
			}

			return result;
		}

		public static void AddSingleAwaiting(this List<AwaitingStory> list, AwaitingStory element)
		{
			// fetch the old item, if any
			var old = list.Where(e => e.Equals(element)).FirstOrDefault();
			if (old != null)
			{
				// remove it 
				list.Remove(old);
			}

			// add the new item
			list.Add(element);
		}

		public static void AddSingleAwaitingRange(this List<AwaitingStory> list, IEnumerable<AwaitingStory> elements)
		{
			// Each element goes through AddSingleAwaiting in turn. If a later element equals an
			// earlier one, the later one replaces it.
			foreach(var element in elements)
			{
				list.AddSingleAwaiting(element);
			}
		}
	}
}
