/*
 * Extension methods on Commands that choose between a declaration and a relapse, and between
 * storing and emitting. With StoryAction.Prepare the declaration or relapse is only persisted. Any
 * other action generates XML requests and pushes them through PushXmlRequests. Synchronize
 * requests are always built with StoryAction.PrepareAndSend.
 */
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using System;
using System.Collections.Generic;
using System.Linq;
using StoryParameters = System.Guid;
using StoriesParameters = System.Collections.Generic.IEnumerable<System.Guid>;


namespace Mibelio.Api
{
	public static class CommandsEx
	{
		public static void ExecuteDeclarationOrRelapse(this Commands self, DeclarationParameters parameters, StoryAction storyAction, string monitoringId = "quanotra")
		{
			// Other institutions are checked first, so relapse data that lists them is still
			// handled as a declaration. They are added to Institutions, and the returned ids go
			// with the declaration.
			if (parameters.OtherInstitutions.Any ())
			{
				var otherInstitutions = parameters.OtherInstitutions
													.Select (otherInstitution => new Institution (otherInstitution.Type,
																								otherInstitution.InstitutionID,
																								otherInstitution.InsuranceID,
																								otherInstitution.CompanyName,
																								null,
																								null,
																								null,
																								false));

				var otherInstitutionsGuids = self.accessors.Institutions.AddRange (otherInstitutions);

				self.ExecuteDeclaration
				(
					parameters.PersonId,
					parameters.Data,
					otherInstitutionsGuids,
					monitoringId,
					parameters.CompanyCaseID,
					storyAction
				);
			}
			else if ((parameters.Data is DeclarationData declarationData) && (declarationData.DeclarationType == DeclarationType.Relapse) && (parameters.MainCompanyCaseID != Guid.Empty))
			{
				// A relapse needs Relapse DeclarationData and a non-empty MainCompanyCaseID;
				// otherwise the last branch declares with no other institutions.
				self.ExecuteRelapse(parameters.MainCompanyCaseID, parameters.CompanyCaseID, parameters.Data, monitoringId, storyAction);
			}
			else
			{
				self.ExecuteDeclaration
				(
					parameters.PersonId,
					parameters.Data,
					null,
					monitoringId,
					parameters.CompanyCaseID,
					storyAction
				);
			}
		}
		public static void ExecuteSynchronize(this Commands self, SynchronizeParameters parameters)
		{
			// Each sent story id is looked up once, and the list is built before any request is
			// generated.
			var sentStories = parameters.SentStories
										.Select (storyId => self.accessors.SentStories.Get(storyId))
										.ToList ();

			self.PushXmlRequests<SynchronizeIncidentRequestType>
			(
				XmlOperation.Synchronization,
				parameters.Stories.GenerateSynchronizeRequestsAndPersist
				(
					parameters.CompanyCaseID,
					sentStories,
					parameters.TestCase,
					self.monitoringId,
					StoryAction.PrepareAndSend,
					self.accessors
				)
			);

		}

		public static void ExecuteDeclaration
		(
			this Commands self,
			System.Guid personId,
			DeclarationData data,
			IEnumerable<System.Guid> otherInsurances,
			string monitoringId,
			System.Guid companyCaseId,
			StoryAction declarationAction
		)
		{
			// Every action other than Prepare, PrepareAndSend included, takes the emitting branch.
			if (declarationAction == StoryAction.Prepare)
			{
				personId.PersistDeclaration (companyCaseId, data, otherInsurances, self.accessors);
			}
			else
			{
				self.PushXmlRequests<DeclareIncidentRequestType>
				(
					XmlOperation.Declaration,
					companyCaseId.GenerateDeclaration
					(
						monitoringId,
						self.accessors
					)
				);
			}
		}
		public static void ExecuteRelapse
		(
			this Commands self,
			System.Guid mainCompanyCaseId,
			System.Guid companyCaseId,
			DeclarationData data,
			string monitoringId,
			StoryAction declarationAction
		)
		{
			if (declarationAction == StoryAction.Prepare)
			{
				mainCompanyCaseId.PersistRelapse (companyCaseId, data, self.accessors);
			}
			else
			{
				self.PushXmlRequests<DeclareIncidentRequestType>
				(
					XmlOperation.Declaration,
					mainCompanyCaseId.GenerateRelapse
					(
						companyCaseId,
						monitoringId,
						self.accessors
					)
				);
			}
		}

		/// <summary>
		/// An empty Stories adds nothing new; only the given sent story ids are looked up and
		/// passed on.
		/// </summary>
		public static void ResendSynchronize
		(
			this Commands self,
			Guid companyCaseId,
			StoriesParameters sentStories,
			bool testCase
		)
		{
			self.ExecuteSynchronize
			(
				new SynchronizeParameters
				(
					companyCaseId,
					new Stories(),
					testCase,
					sentStories
				)
			);
		}
	}
}
