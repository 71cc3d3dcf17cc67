/*
 * Writes a SOAP fault from an incident declaration to the trace. It logs the fault code and
 * string, then for each detail its fault code and every error, warning and info message with its
 * description code. Nothing is stored or returned.
 */
using System;
using System.Xml.Linq;

using Alririo.Xml;
using Alririo.Diagnostics;
using Alririo.Xml.Linq;
using Alririo.Xml.Security;

using Kle.Xsd.V1;

using Mibelio.Base;
using Mibelio.Data.Stories;
using Mibelio.Data.DTO;
using Mibelio.DataAccess;
using Mibelio.Storage;

namespace Mibelio.Api
{
	[Obsolete("See IncidentDeclarationFaultException.TryParse instead")]
	public static class FaultDeclarationResponseExtensions
	{
		public static void ParseFaultResponse(this SoapFault fault)
		{
			if (fault.Content != null)
			{
				// With Content present, faultcode and faultstring must both exist, as .Value is
				// read straight from each Element result.
				TraceMT.WriteLine("Fault content ({0}): {1}",
				                  fault.Content.Element(XName.Get("faultcode")).Value,
				                  fault.Content.Element(XName.Get("faultstring")).Value);
			}

			foreach (var detail in fault.Detail.Ensure())
			{
				// Used only for its type; Deserialize returns the result through the out argument.
				var faultDetail = new IncidentDeclarationFaultType();
				detail.Deserialize(faultDetail.GetType(), out faultDetail);

				// The null-conditional chain lets a detail without FaultState still be logged,
				// with an empty code.
				TraceMT.WriteLine("Incident fault ({0}):", faultDetail?.FaultState?.Code);
				if (faultDetail?.FaultState?.Error != null)
				{
					foreach (var error in faultDetail.FaultState.Error)
						TraceMT.WriteLine("Error ({0}): {1}", error.DescriptionCode, error.Description);
				}
				if (faultDetail?.FaultState?.Warning != null)
				{
					foreach (var warning in faultDetail.FaultState.Warning)
						TraceMT.WriteLine("Warning ({0}): {1}", warning.DescriptionCode, warning.Description);
				}
				if (faultDetail?.FaultState?.Info != null)
				{
					foreach (var info in faultDetail.FaultState.Info)
						TraceMT.WriteLine("Info ({0}): {1}", info.DescriptionCode, info.Description);
				}
			}
		}
	}
}
