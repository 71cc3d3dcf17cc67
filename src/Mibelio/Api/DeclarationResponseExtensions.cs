/*
 * Reads a declaration response and records each insurer's answer on the matching incident. The XML
 * is deserialized and the job state under Plausible is taken. Each of its four per-branch lists is
 * walked item by item, and each item is handled by its runtime type. A registration result records
 * case ids and success, while an error response marks that institution as failed. Missing pieces
 * are written to the trace and skipped.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

using Alririo.Xml;
using Alririo.Diagnostics;
using Alririo.Xml.Linq;
using Alririo.Xml.Security;

using Kle.Xsd.V1;

using Mibelio.Base;
using Mibelio.Data;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using Mibelio.Storage;
using Mibelio.Data.CS;

namespace Mibelio.Api
{
	public static class DeclarationResponseExtensions
	{
		public static void ParseAsDeclarationResponseAndPersist(this XDocument response, Accessors accessors)
		{
			// The instance only supplies the target type; the out argument replaces it with the
			// deserialized response.
			var declarationResponse = new DeclareIncidentResponseType();
			response.Deserialize(declarationResponse.GetType(), out declarationResponse);

			var jobState = declarationResponse.Plausible?.JobState;

			// A response without Plausible or JobState stores nothing.
			if (jobState == null)
			{
				TraceMT.WriteLine("JobState is null");
				return;
			}

			var uvgLaaResponses = jobState.UVGLAA;
			var uvgzLaacResponses = jobState.UVGZLAAC;
			var kuAcResponses = jobState.KUAC;
			var ktgAmcResponses = jobState.KTGAMC;

			if ( uvgLaaResponses != null)
				uvgLaaResponses.Persist(accessors);

			if (uvgzLaacResponses != null)
				uvgzLaacResponses.Persist(accessors);

			if (kuAcResponses != null)
				kuAcResponses.Persist(accessors);

			if (ktgAmcResponses != null)
				ktgAmcResponses.Persist(accessors);
		}

		/// <summary>
		/// The KTGAMC list has its own element type and so its own overload below, with the same
		/// body.
		/// </summary>
		static void Persist(this IEnumerable<WorkingStateType> institutionResponses, Accessors accessors)
		{
			foreach (var institutionResponse in institutionResponses)
			{
				institutionResponse.Item.PersistAsItem(institutionResponse.institutionIDRef, accessors);
			}
		}

		static void Persist(this IEnumerable<KTGAMCWorkingStateType> institutionResponses, Accessors accessors)
		{
			foreach (var institutionResponse in institutionResponses)
			{
				institutionResponse.Item.PersistAsItem(institutionResponse.institutionIDRef, accessors);
			}
		}

		/// <summary>
		/// Item arrives as object and is dispatched on its runtime type; a type matching none of
		/// the three branches is ignored without a trace.
		/// </summary>
		static void PersistAsItem(this object item, string institutionIdRef, Accessors accessors)
		{
			if (item == null || string.IsNullOrWhiteSpace(institutionIdRef))
			{
				TraceMT.WriteLine("Item or institutionRef is null");
				return;
			}

			// The resolved id is the key under which this institution's insurance case id and
			// response state are stored.
			var institutionId = accessors.Institutions.GetByInstitutionIdRef(institutionIdRef);

			if (item is IncidentStateType)
			{
				var registrations = (((IncidentStateType) item).Staff.Ensure()
															   .SelectMany(s => s.Registration)).ToList();

				// The company case id of the first registration selects the incident for all of
				// them; Guid.Parse throws if it is not a valid GUID.
				var companyCaseIdString = registrations.FirstOrDefault()?.CompanyCaseID;
				if (string.IsNullOrWhiteSpace(companyCaseIdString))
				{
					TraceMT.WriteLine("CompanyCaseId is null");
					return;
				}

				var companyCaseId = Guid.Parse(companyCaseIdString);
				registrations.PersistSuccess(institutionId, companyCaseId, accessors);
			}
			else if (item is ErrorResponseType)
			{
				var requestID = ((ErrorResponseType) item).FaultInformation?.FaultContext?.RequestID;

				if (!string.IsNullOrWhiteSpace(requestID))
				{
					// The incident is found by the request id echoed in the fault context.
					var incident = accessors.Incidents.GetByRequestID(requestID);
					incident.ResponseState[institutionId] = ResponseStatus.Error;
					accessors.Incidents.AddOrUpdate(incident);
				}
				else
					TraceMT.WriteLine("Fault request id is null");
			}
			else if (item is KTGAMCIncidentStateType)
			{
				var registrations = (((KTGAMCIncidentStateType) item).Staff.Ensure()
																	 .SelectMany(s => s.Registration)).ToList();

				var companyCaseIdString = registrations.FirstOrDefault()?.CompanyCaseID;
				if (string.IsNullOrWhiteSpace(companyCaseIdString))
				{
					TraceMT.WriteLine("CompanyCaseId is null");
					return;
				}

				var companyCaseId = Guid.Parse(companyCaseIdString);
				registrations.PersistSuccess(institutionId, companyCaseId, accessors);
			}
		}

		/// <summary>
		/// Reached only with a non-empty list, since both callers return when the first case id is
		/// missing. The per-institution entry and IncidentCaseID keep the last registration's
		/// values, so case ids X then Y leave Y. Status is recomputed after each change, and the
		/// incident is saved once after the loop.
		/// </summary>
		static void PersistSuccess(this IEnumerable<RegistrationResponseType> registrations,
		                           Guid institutionId, Guid companyCaseId, Accessors accessors)
		{
			var incident = accessors.Incidents.Get(companyCaseId);

			foreach (var registration in registrations)
			{
				incident.InsuranceCaseIds[institutionId] = registration.InsuranceCaseID;
				incident.IncidentCaseID = registration.IncidentCaseID;
				incident.ResponseState[institutionId] = ResponseStatus.Success;
				incident.Status = incident.GetStatus();
			}

			accessors.Incidents.AddOrUpdate(incident);
		}
	}
}
