using System.Linq;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;

namespace Mibelio.Views.Lanralin
{
	public static partial class IncidentsSummarizer
	{
		/// <summary>
		/// The list row of an incident: the person, the incident (its date, or the begin of the
		/// incapacities to work of an illness declared without one), the incapacity of the latest
		/// incapacities story (0 without one) and the counts of stories being prepared, awaited and
		/// received (each story counted once, whatever the number of institutions).
		/// </summary>
		private static IncidentShortSummary SummarizeShort(Incident incident, Accessors accessors)
		{
			var declaration = incident.History.GetDeclaration(accessors);
			var person = accessors.Persons.Get(incident.PersonId);

			var incapacities = incident.History.SentStories
			                           .Where(story => story.Type == StoryType.IncapacitiesToWork)
			                           .Select(story => story.StoryId).Distinct()
			                           .Select(id => (IncapacitiesToWorkStory)accessors.SentStories.Get(id))
			                           .OrderBy(story => story.Creation)
			                           .LastOrDefault();
			var incapacityPercentage = incapacities?.IncapacitiesToWork?.OrderBy(i => i.EffectiveFrom).LastOrDefault()?.Percentage ?? 0m;

			var preparing = incident.History.SentStories.Where(story => story.Status == StoryStatus.Prepared)
			                        .Select(story => story.StoryId).Distinct().Count();
			var awaiting = incident.History.AwaitingStories.Values.SelectMany(stories => stories).Count();
			var received = incident.History.ReceivedStories.Select(story => story.StoryId).Distinct().Count();

			return new IncidentShortSummary(incident.CompanyCaseID, incapacityPercentage,
			                                person.Particulars.Firstname, person.Particulars.Lastname,
			                                incident.IncidentDate?.Date ?? declaration.Data.BeginIncapacitiesToWork, incident.IncidentType,
			                                declaration.Data.DeclarationType, preparing, awaiting, received);
		}
	}
}
