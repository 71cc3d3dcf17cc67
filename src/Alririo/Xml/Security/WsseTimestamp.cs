/*
 * Builds a WS-Security Timestamp element with a generated TS Id and Created and Expires values. It
 * also builds a signature Reference whose URI is made from that Id, with an exclusive
 * canonicalization transform. A missing time defaults to DateTimeOffset.Now and a missing delay to
 * thirty minutes. For example, a time of 10:00 +01:00 with the default delay gives Expires at
 * 10:30 +01:00, and both values are written through ToXmlString. The Element must be in the
 * document before a signature over the Reference is computed.
 */
using System;
using System.Xml;
using System.Security.Cryptography.Xml;


namespace Alririo.Xml.Security
{
    public class WsseTimestamp
    {
        public static readonly TimeSpan DefaultExpirationDelay = TimeSpan.FromMinutes(30);

        public WsseTimestamp(DateTimeOffset? currentTime = null, TimeSpan? expirationDelay = null)
        {
            currentTime     = currentTime     ?? DateTimeOffset.Now;
            expirationDelay = expirationDelay ??  DefaultExpirationDelay;

            var timestamp = new TimestampType
                            {
                                Id      = SoapBuilder.GenerateId("TS"),
                                Created = new AttributedDateTime
                                          {
                                              // ReSharper disable once PossibleInvalidOperationException
                                              Value = ((DateTimeOffset) currentTime).ToXmlString()
                                          },
                                Expires = new AttributedDateTime
                                          {
                                              // ReSharper disable once PossibleInvalidOperationException
                                              Value = (currentTime + expirationDelay).Value.ToXmlString()
                                          }
                            };

            Reference = CreateTimestampReference(timestamp);
            Element   = WsseTypeConverter.Instance.ToXmlElement(timestamp, WsseNamespaces.Timestamp);
        }

        public Reference    Reference { get; }
        public XmlElement   Element   { get; }

        private static Reference CreateTimestampReference(TimestampType timestamp)
        {
            var reference = new Reference
                            {
                                Uri = SoapBuilder.GenerateReferenceId(timestamp.Id)
                            };

            // The s11 and wsse prefixes are listed as inclusive, so canonicalization keeps their
            // declarations even where the timestamp does not visibly use them.
            var transform = new XmlDsigExcC14NTransform
                            {
                                InclusiveNamespacesPrefixList = SoapNamespaces.S11.Name + " " + WsseNamespaces.Wsse.Name
                            };

            reference.AddTransform(transform);

            return reference;
        }
    }
}
