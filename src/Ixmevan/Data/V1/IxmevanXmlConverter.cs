/*
 * Maps XML root element names to the serializable message types of an organization authentication
 * service, and supplies the namespace prefixes used for these messages. The constructor hands both
 * static methods to the AnonymousXmlConverter base as delegates. A single shared instance is
 * exposed through Instance.
 */
using System;
using System.Xml.Serialization;
using Alririo.Xml;
namespace Ixmevan.Data.V1
{
    public class IxmevanXmlConverter : AnonymousXmlConverter
    {
        /// <summary>
        /// Both method groups are passed as delegates, so the base class decides when to call them.
        /// </summary>
        public IxmevanXmlConverter() : base(GetType, CreateNamespaces, false)
        {
        }

        /// <summary>
        /// A new namespace set is built on each call. The empty prefix makes the Common schema the
        /// default namespace, and the oa, oac and oast prefixes cover the three
        /// OrganizationAuthentication schemas.
        /// </summary>
        private static XmlSerializerNamespaces CreateNamespaces()
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, "http://www.swissdec.ch/schema/common/20180901/Common");
            ns.Add("oa", "http://www.swissdec.ch/schema/oa/20190301/OrganizationAuthentication");
            ns.Add("oac", "http://www.swissdec.ch/schema/oa/20190301/OrganizationAuthenticationContainer");
            ns.Add("oast", "http://www.swissdec.ch/schema/oa/20190301/OrganizationAuthenticationServiceTypes");
            return ns;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. For example, "SignCertificate" yields
        /// SignCertificateRequestType, while "Ping" yields PingType with no Request suffix. A null
        /// or unlisted name reaches the default branch and throws NotImplementedException carrying
        /// that name.
        /// </summary>
        private static Type GetType(string rootElementName)
        {
            Type type;
            switch (rootElementName)
            {
                case "Ping":
                    type = typeof(PingType); break;
                case "PingResponse":
                    type = typeof(PingResponseType); break;
                case "CheckInteroperability":
                    type = typeof(CheckInteroperabilityType); break;
                case "CheckInteroperabilityResponse":
                    type = typeof(CheckInteroperabilityResponseType); break;
                case "RegisterOrganization":
                    type = typeof(RegisterOrganizationRequestType); break;
                case "RegisterOrganizationResponse":
                    type = typeof(RegisterOrganizationResponseType); break;
                case "GetResultFromOrganizationRegistration":
                    type = typeof(GetResultFromOrganizationRegistrationRequestType); break;
                case "GetResultFromOrganizationRegistrationResponse":
                    type = typeof(GetResultFromOrganizationRegistrationResponseType); break;
                case "SignCertificate":
                    type = typeof(SignCertificateRequestType); break;
                case "SignCertificateResponse":
                    type = typeof(SignCertificateResponseType); break;
                case "RenewCertificate":
                    type = typeof(RenewCertificateRequestType); break;
                case "RenewCertificateResponse":
                    type = typeof(RenewCertificateResponseType); break;
                case "OrganizationAuthenticationFault":
                    type = typeof(OrganizationAuthenticationFaultType); break;
                default:
                    throw new NotImplementedException(rootElementName);
            }
            return type;
        }

        /// <summary>
        /// A static field initializer creates this one shared converter before the class is first
        /// used.
        /// </summary>
        public static IxmevanXmlConverter Instance = new IxmevanXmlConverter();
    }
}
