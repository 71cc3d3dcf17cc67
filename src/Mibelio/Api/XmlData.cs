/*
 * Holds an object to serialize together with the story, incident and insurance ids it concerns.
 * ToRequest turns it into a schema-checked XmlRequest for the given operation.
 */
using System;
using System.Collections.Generic;

namespace Mibelio.Api
{
	public class XmlData
	{
		public IEnumerable<Guid> StoryIds;
		public object RequestType;
		public Guid IncidentId;
		public IEnumerable<Guid> InsuranceIds;

		public XmlData(IEnumerable<Guid> storyIds, object requestType, Guid incidentId, IEnumerable<Guid> insuranceIds)
		{
			StoryIds = storyIds;
			RequestType = requestType;
			IncidentId = incidentId;
			InsuranceIds = insuranceIds;
		}
	}

	public static class XmlDataExtensions
	{
		public static XmlRequest ToRequest(this XmlData request, XmlOperation operation)
		{
			var doc = XmlExtensions.Serialize(request.RequestType);
			// Validation runs on the plain serialized document. SoapData is left null and is
			// filled in later by SignAndEncrypt.
			doc.Validate();
			return new XmlRequest(
				operation,
				doc,
				request.StoryIds,
				request.IncidentId,
				request.InsuranceIds);
		}
	}
}
