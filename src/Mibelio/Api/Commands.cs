/*
 * Each public method is a command that APICommunication invokes by reflection; each string
 * overload parses JSON into typed parameters and calls the typed overload. Salary imports persist
 * their data and then prepare update stories for incidents that need them. Declaration and
 * synchronize commands build XML requests and emit them on a subject. GetXmlRequests exposes that
 * subject, merged with IncidentsLifetime requests when lifetime management is on. The two response
 * parsers record story statuses, then either pass a fault to its parser or persist the response.
 */
using System.Collections.Generic;
using System.Linq;
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.DataAccess;
using Mibelio.Domains.Salaires;
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Mibelio.Data.Stories;
using Alririo.Xml.Security;
using Newtonsoft.Json;
using StoryParameters = System.Guid;
using StoriesParameters = System.Collections.Generic.IEnumerable<System.Guid>;


namespace Mibelio.Api
{
	public class Commands : IDisposable
	{
		public Commands
		(
			Accessors accessors,
			bool defaultTestCase,
			string monitoringId,
			bool enableLifetimeManagement
		)
		{
			this.accessors = accessors;
			this.monitoringId = monitoringId;
			this.xmlRequestsSubject = new Subject<XmlRequest> ();

			// setup incident lifetime management
			if (enableLifetimeManagement)
			{
				this.lifetime = new IncidentsLifetime (this.accessors, defaultTestCase, monitoringId);
			}
		}
		/// <summary>
		/// Each subscriber gets its own subscription when it subscribes, and the subject does not
		/// replay requests pushed before that. timeOffset only reaches IncidentsLifetime and is
		/// ignored without it.
		/// </summary>
		public IObservable<XmlRequest> GetXmlRequests(TimeSpan timeOffset = default (TimeSpan))
		{
			return Observable.Create
			(
				(IObserver<XmlRequest> observer) =>
				{
					return this.lifetime == null
						? this.xmlRequestsSubject.AsObservable ().Subscribe (observer)
						: Observable.Merge
							(
								this.xmlRequestsSubject.AsObservable (),
								this.lifetime.GetXmlRequests (timeOffset)
							).Subscribe (observer);
				}
			);
		}

		// Salary
		[Obsolete("Use Save(CompanySummary) instead")]
		public void ParseCompanySummary(string companySummary)
		{
			CompanySummaryEx.DeserializeAndPersist (companySummary, this.accessors);

			PrepareUpdateStories ();
		}
		public void Save(Domains.Salaires.CompanySummary companySummary)
		{
			this.accessors.Persist (companySummary);

			// Runs after the data is stored, so the prepared stories see it.
			PrepareUpdateStories ();
		}
		public void ParseAnnualSalary(string annualSalary)
		{
			AnnualSalaryEx.DeserializeAndPersist (annualSalary, this.accessors);

			PrepareUpdateStories ();
		}

		public void ParseDeclarationResponse((XmlRequest Request, XmlResponse Response) bundle)
		{
			var incident = this.accessors.Incidents.Get (bundle.Request.IncidentId);
			// The status is set to Sent and saved before the response is read, so a fault response
			// also leaves it Sent.
			incident.History.DeclarationStory.Status = StoryStatus.Sent;
			this.accessors.Incidents.AddOrUpdate (incident);

			var faultDetails = bundle.Response.Doc.GetFaultDetails ();
			if (faultDetails != null)
			{
				faultDetails.ParseFaultResponse ();
			}
			else
			{
				bundle.Response.Doc.ParseAsDeclarationResponseAndPersist (this.accessors);
			}
		}
		public void ParseSynchronizeResponse((XmlRequest Request, XmlResponse Response) bundle)
		{
			var incident = this.accessors.Incidents.Get (bundle.Request.IncidentId);

			// Every requested story is marked received by the insurance for every insurance in the
			// request; they are stories this side sent.
			foreach (var insuranceId in bundle.Request.InsuranceIds)
			{
				// Two insurances and three stories give six status updates on the same history.
				foreach (var storyId in bundle.Request.StoriesIds)
				{
					incident.History.SetSentStoryStatus
					(
						insuranceId,
						storyId,
						StoryStatus.ReceivedByInsurance
					);
				}
			}

			this.accessors.Incidents.AddOrUpdate (incident);

			var faultDetails = bundle.Response.Doc.GetFaultDetails ();
			if (faultDetails != null)
			{
				faultDetails.ParseFaultResponse ();
			}
			else
			{
				// Each entry pairs a company case id with story ids, which are synchronized again
				// with no new stories and testCase false.
				var resendNeeded = bundle.Response.Doc.ParseAsSynchronizeResponseAndPersist (this.accessors);

				foreach (var item in resendNeeded)
					this.ResendSynchronize (item.Key, item.Value, false);
			}
		}

		public void Dispose()
		{
			this.lifetime?.Dispose ();
			this.xmlRequestsSubject.Dispose ();
		}

		// Declaration
		public void PrepareIncidentCase(string parameters)
		{
			this.PrepareIncidentCase (JsonConvert.DeserializeObject<DeclarationParameters> (parameters));
		}
		public void PrepareIncidentCase(DeclarationParameters parameters)
		{
			// With StoryAction.Prepare the declaration is only stored; SendPreparedIncidentCase
			// passes Send, which emits the request.
			this.ExecuteDeclarationOrRelapse (parameters, StoryAction.Prepare, this.monitoringId);
		}
		public void SendPreparedIncidentCase(string parameters)
		{
			this.SendPreparedIncidentCase (JsonConvert.DeserializeObject<DeclarationParameters> (parameters));
		}
		public void SendPreparedIncidentCase(DeclarationParameters parameters)
		{
			this.ExecuteDeclarationOrRelapse (parameters, StoryAction.Send, this.monitoringId);
		}
		public void CancelPreparedIncidentCase(string parameters)
		{
			this.CancelPreparedIncidentCase (JsonConvert.DeserializeObject<DeclarationParameters> (parameters));
		}
		public void CancelPreparedIncidentCase(DeclarationParameters parameters)
		{
			// The declaration story id is read from the incident before the incident is removed.
			var incident = this.accessors.Incidents.Get (parameters.CompanyCaseID);

			this.accessors.SentStories.Remove (incident.History.DeclarationStory.Id);
			this.accessors.Incidents.Remove (parameters.CompanyCaseID);
		}

		public void SendPreparedStories(string parameters)
		{
			this.SendPreparedStories (JsonConvert.DeserializeObject<StoryIdsParameters> (parameters));
		}
		public void SendPreparedStories(StoryIdsParameters parameters)
		{
			// The requests of all the story ids are built once.
			var incident = this.accessors.Incidents.Get (parameters.CompanyCaseID);
			var sentStories = this.accessors.SentStories.Get (parameters.StoryIds);

			// Stories are rebuilt from the incident's current person data and combined with the
			// stored sent stories. ToList generates every request before the first one is emitted.
			var data = incident.CreateStoriesForUpdatedPerson (this.accessors);

			this.PushXmlRequests<SynchronizeIncidentRequestType>
			(
				XmlOperation.Synchronization,
				data.GenerateSynchronizeRequestsAndPersist
				(
					incident.CompanyCaseID,
					sentStories,
					false,
					this.monitoringId,
					StoryAction.Send,
					this.accessors
				).ToList ()
			);
		}
		public void PrepareAndSendStories(string parameters)
		{
			this.ExecuteSynchronize (JsonConvert.DeserializeObject<SynchronizeParameters> (parameters));
		}
		public void PrepareAndSendStories(SynchronizeParameters parameters)
		{
			this.ExecuteSynchronize (parameters);
		}

		public void SetStoriesAsRead(string parameters)
		{
			this.SetStoriesAsRead (JsonConvert.DeserializeObject<StoryIdsParameters> (parameters));
		}
		public void SetStoriesAsRead(StoryIdsParameters parameters)
		{
			// The matches are copied to a list before statuses on the same history are set. Ids
			// with no received story are skipped.
			var incident = this.accessors.Incidents.Get (parameters.CompanyCaseID);
			// Only the institutions a story was received from hold an entry for it.
			foreach (var story in incident.History.ReceivedStories.Where (story => parameters.StoryIds.Contains (story.StoryId)).ToList ())
			{
				incident.History.SetReceivedStoryStatus
				(
					story.InstitutionId,
					story.StoryId,
					StoryStatus.Read
				);
			}
			this.accessors.Incidents.AddOrUpdate (incident);
		}

		/// <summary>
		/// Emits one request per item, in order. A lazy sequence is enumerated here, so its
		/// generation runs at this point.
		/// </summary>
		public void PushXmlRequests<T>(XmlOperation operation, IEnumerable<XmlData> xmlDatas)
		{
			foreach (var xmlData in xmlDatas)
			{
				this.xmlRequestsSubject.OnNext (xmlData.ToRequest (operation));
			}
		}

		/// <summary>
		/// For each incident from GetIncidentsToUpdate, builds stories for the updated person with
		/// StoryAction.Prepare and no sent stories. The returned sequence is not emitted.
		/// </summary>
		private void PrepareUpdateStories()
		{
			foreach (var incident in this.accessors.Incidents.GetIncidentsToUpdate())
			{
				var stories = incident.CreateStoriesForUpdatedPerson (this.accessors);

				stories.GenerateSynchronizeRequestsAndPersist
				(
					incident.CompanyCaseID,
					null,
					false,
					this.monitoringId,
					StoryAction.Prepare,
					this.accessors
				);
			}
		}

		/// <summary>
		/// The CommandsEx extension methods read these fields.
		/// </summary>
		public readonly Accessors accessors;
		public readonly string monitoringId;
		private readonly Subject<XmlRequest> xmlRequestsSubject;
		private readonly IncidentsLifetime lifetime;
	}
}
