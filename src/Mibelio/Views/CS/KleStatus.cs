/*
 * Builds one status per open incident that is a case of incapacity to work and has at least one
 * sent re-incapacity request. Summarize pulls the declaration, person, sent stories and
 * institutions through the accessors and packs them into KleStatus, with InsuranceRefCode pairing
 * an institution's InstitutionID with the incident's case id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;

namespace Mibelio.Views.CS
{
	public class KleStatus
	{
		public readonly int PartoutNr;
		public readonly DateTime BeginDate;
		public readonly IEnumerable<InsuranceRefCode> InsuranceCaseIds;
		public readonly bool NeedAnnualSalary;
		public readonly IEnumerable<IncapacityToWork> Incapacities;
		

		public KleStatus (int partoutNr, DateTime beginDate, IEnumerable<InsuranceRefCode> insuranceCaseIds, bool needAnnualSalary, IEnumerable<IncapacityToWork> incapacities)
		{
			PartoutNr = partoutNr;
			BeginDate = beginDate;
			InsuranceCaseIds = insuranceCaseIds;
			NeedAnnualSalary = needAnnualSalary;
			Incapacities = incapacities;
			
		}
	}

	public class InsuranceRefCode
	{
		public string RefId;
		public string CaseId;

		public InsuranceRefCode(string refId, string caseId)
		{
			RefId = refId;
			CaseId = caseId;
		}
	}

	public static class KleStatusSummarizer
	{
		public static IEnumerable<KleStatus> Summarize(Accessors accessors)
		{
			var kleStatus = new List<KleStatus>();
			foreach (var incident in accessors.Incidents.GetOpen())
			{
				var declaId = incident.History.DeclarationStory.Id;
				var declaration = (DeclarationStory) accessors.SentStories.Get(declaId);
				var date = declaration.Data.BeginIncapacitiesToWork;
				// Supplementary declarations report the relapse date instead of the start of the
				// incapacities to work.
				if (declaration.Data.DeclarationType == DeclarationType.Supplementary)
					date = declaration.Data.RelapseDate;
				
				var partoutNr = accessors.Persons.Get(incident.PersonId).Particulars.EmployeePartoutNr;
				
				if (declaration.Data.CaseOfIncapacitiesToWork)
				{
					// Story ids can repeat in the history, so they are deduplicated before
					// loading; only re-incapacity requests are kept, oldest Creation first.
					var incapacities = incident.History.SentStories.Select(story => story.StoryId).Distinct().Select(storyId => accessors.SentStories.Get(storyId)).Where(s => s.StoryType == StoryType.ReIncapacityToWorkRequest).OrderBy(
						s => s.Creation).ToList();
				
					if (incapacities.Any())
					{
						// Only the earliest request supplies the reported incapacities.
						var incapacitiesSentStory = (IncapacitiesToWorkStory)incapacities.First();
						var insuranceCaseIds = new List<InsuranceRefCode>();
						foreach (var keyValue in incident.InsuranceCaseIds)
						{
							// The dictionary key is an institution id, translated here into that
							// institution's InstitutionID string.
							var insId = accessors.Institutions.Get(keyValue.Key).InstitutionID;
							var insValue = keyValue.Value;
							var refCode = new InsuranceRefCode(insId,insValue);
							insuranceCaseIds.Add(refCode);
						}

						// The annual salary is flagged as needed when the person found by partout
						// number has no salary.
						var needAnnualSalary = accessors.Persons.GetByPartoutNr(partoutNr).Salary == null;
						var kle = new KleStatus(partoutNr,date,
							insuranceCaseIds,
							needAnnualSalary, incapacitiesSentStory.IncapacitiesToWork);
						kleStatus.Add(kle);
						
					}
					
				}
			}
			return kleStatus;
		}
		
	}
}
