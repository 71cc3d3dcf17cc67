/*
 * Carriers for one exchange. XmlRequest holds the operation, the plain document, the optional
 * signed SOAP text, and the ids of the stories, incident and insurances it covers. XmlResponse
 * holds the operation, the raw SOAP text and the decrypted document.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Mibelio.Api
{
	public class XmlRequest
    {
		/// <summary>
		/// soapData is null until SignAndEncrypt builds a new instance that has it set.
		/// </summary>
		public XmlRequest(XmlOperation operation, XDocument doc, IEnumerable<Guid> storiesIds, Guid incidentId, IEnumerable<Guid> insuranceIds, string soapData = null)
		{
			Operation = operation;
			Doc = doc;
			SoapData = soapData;
			StoriesIds = storiesIds;
			IncidentId = incidentId;
			InsuranceIds = insuranceIds;
		}

		public XmlOperation Operation { get; }
        public XDocument Doc { get; }
        public string SoapData { get; }
        public IEnumerable<Guid> StoriesIds { get; }
		/// <summary>
		/// Unlike the other members, IncidentId is a public field, so it can be reassigned after
		/// construction.
		/// </summary>
		public Guid IncidentId;
        public IEnumerable<Guid> InsuranceIds { get; }
	}

	public class XmlResponse
	{
		/// <summary>
		/// doc may be left null when only the raw SOAP text is known.
		/// </summary>
		public XmlResponse(XmlOperation operation, string soapData, XDocument doc = null)
		{
			Operation = operation;
			Doc = doc;
			SoapData = soapData;
		}

		public XmlOperation Operation { get; }
		public XDocument Doc { get; }
		public string SoapData { get; }
	}
}
