/*
 * Converts between objects and XDocuments with XmlSerializer, checks documents against the schemas
 * from KleXmlSchemas, and wraps signing, encryption and decryption of exchanges. An outgoing
 * request goes Serialize, then Validate, then into an XmlRequest. SignAndEncrypt then stores the
 * signed SOAP text next to the plain document. GenerateResponse decrypts the raw reply text back
 * into an XDocument for the response. Every conversion to or from XmlSerializer passes through an
 * in-memory stream or string.
 */
using Alririo;
using Alririo.Net;
using Alririo.Xml;
using Alririo.Xml.Security;
using Kle.Xsd;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Mibelio.Api
{
	public static class XmlExtensions
    {
		public static SoapFault GetFaultDetails(this XDocument doc)
		{
			return SoapFault.TryCreate(doc.Root);
		}

		public static void Validate(this XDocument doc)
		{
			doc.ToXmlDocument().Validate(KleXmlSchemas.Get());
		}

		/// <summary>
		/// Instead of throwing, this returns default(T) when the root element is not one outputType
		/// can read. CanDeserialize checks only the element the reader is on, so errors deeper in
		/// the content still throw from Deserialize.
		/// </summary>
		public static void TryDeserialize<T>(this XDocument request, Type outputType, out T output)
		{
			MemoryStream s = new MemoryStream();
			request.Save(s);
			// The stream is rewound after Save, because otherwise the reader would start at the
			// end and find nothing.
			s.Seek(0, SeekOrigin.Begin);
			var serializer = new XmlSerializer(outputType);
			var settings = new XmlReaderSettings
			{
				IgnoreWhitespace = true
			};

			using (var reader = XmlReader.Create(s, settings)) 
			{ 
				if (serializer.CanDeserialize(reader)) 
				{
					output = (T)serializer.Deserialize(reader);
				}
				else 
				{
					output = default(T);
				}
			}

			s.Dispose();
		}

		public static void Deserialize<T>(this XDocument request, Type outputType, out T output)
		{
			request.Root.Deserialize<T>(outputType, out output);
		}

		/// <summary>
		/// This overload does no CanDeserialize check, so a root element of the wrong type makes
		/// the serializer throw.
		/// </summary>
		public static void Deserialize<T>(this XElement request, Type outputType, out T output)
		{
			MemoryStream s = new MemoryStream();
			request.Save(s);
			s.Seek(0, SeekOrigin.Begin);
			var serializer = new XmlSerializer(outputType);

			var settings = new XmlReaderSettings
			{
				IgnoreWhitespace = true
			};

			using (var reader = XmlReader.Create(s, settings))
				output = (T)serializer.Deserialize(reader);

			s.Dispose();
		}

		public static XmlRequest SignAndEncrypt(this XmlRequest request, System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate, System.Security.Cryptography.X509Certificates.X509Certificate2 serverCertificate, DateTimeOffset dateTime)
		{
			// A new request is returned and the input is not changed. Doc keeps the unsigned
			// document, and the signed and encrypted form is stored as text in SoapData.
			return new XmlRequest(
				operation: request.Operation,
				doc: request.Doc, 
				soapData: (string)request
					.Doc
					.SignAndEncrypt(
						clientCertificate: clientCertificate,
						serverCertificate: serverCertificate,
						timestamp: dateTime),
				storiesIds: request.StoriesIds,
				incidentId: request.IncidentId,
				insuranceIds: request.InsuranceIds);
		}


		public static XmlResponse GenerateResponse(
			this XmlRequest request,
			IResponse soapData,
			System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate,
			System.Security.Cryptography.X509Certificates.X509Certificate2 serverCertificate)
		{
			// Doc is the decrypted, unsigned document with whitespace kept, and SoapData keeps the
			// raw response text. The operation is taken from the request.
			return new XmlResponse(
				operation: request.Operation,
				doc: new SoapData(soapData.Data)
					.DecryptAndUnsign(
						clientCertificate: clientCertificate,
						serverCertificate: serverCertificate,
						removeWhiteSpace: false)
					.ToXDocument(),
				soapData: soapData.Data);
		}

		public static XDocument Serialize(object request)
		{
			// Registering these prefixes makes the serializer write them instead of generated
			// ones.
			var ns = new XmlSerializerNamespaces();
			 
			ns.Add("idst", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes");
			ns.Add("idc", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer");
			ns.Add("id", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration");
			ns.Add("c", "http://www.swissdec.ch/schema/common/20180901/Common");
			ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			
			var result = new XDocument();
			// The indented output is written to a string and then parsed back into an XDocument.
			var writerSettings = new System.Xml.XmlWriterSettings
			{
				Indent = true,
				Encoding = new UTF8Encoding(false)
			};

			using (var sw = new StringWriter())
			using (var writer = System.Xml.XmlWriter.Create(sw, writerSettings))
			{
				result.Elements().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
				var serializer = new XmlSerializer(request.GetType());
				serializer.Serialize(writer, request, ns);
				result = XDocument.Parse(sw.ToString());
			}

			return result;
		}
	}
}
