// Stand-in for the Swissdec PIV Ping and CheckInteroperability operations of the ELM and KLE
// services: Ping answers with this machine's clock, CheckInteroperability with the product of the
// operands it receives. The reply is in the namespace of the request (ELM or KLE service types).
using System;
using System.Xml.Linq;

namespace PivStandIn
{
    public static class PingOperations
    {
        [SoapOperation("Ping")]
        private static XElement Ping(XElement request)
        {
            var ns = request.Name.Namespace;
            return new XElement(ns + "PingResponse",
                new XElement(ns + "SystemDateAndTime", DateTimeOffset.Now));
        }

        [SoapOperation("CheckInteroperability")]
        private static XElement CheckInteroperability(XElement request)
        {
            var ns = request.Name.Namespace;
            var operand1 = (decimal?)request.Element(ns + "Operand1") ?? throw new SoapFault("soap:Client", "Operand1 is missing");
            var operand2 = (decimal?)request.Element(ns + "Operand2") ?? throw new SoapFault("soap:Client", "Operand2 is missing");
            return new XElement(ns + "CheckInteroperabilityResponse",
                new XElement(ns + "SystemDateAndTime", DateTimeOffset.Now),
                new XElement(ns + "Result", operand1 * operand2));
        }
    }
}
