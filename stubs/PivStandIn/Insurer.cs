// Stand-in for the insurers behind the Swissdec KLE service (DeclareIncident, SynchronizeIncident).
// Requests arrive signed and encrypted (WS-Security): the stand-in decrypts them with its own
// certificate (the PKCS#12 file named by KLE_INSURER_CERTIFICATE), checks the signature against
// the certificate the request carries, and answers as an insurer would: an insurance case id per
// registration it receives (a relapse goes on under the insurance case it names), the ids of every
// story it received on the case, the case's state (its process stopped once a TakeWorkUpFully story
// came in) and, when stories came, a settlement on the case. What it cannot accept gets a SOAP
// fault. Its replies are signed with its own certificate and encrypted for the sender's.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Alririo.Xml;
using Alririo.Xml.Security;
using Kle.Xsd.V1;
using Fault = PivStandIn.SoapFault;

namespace PivStandIn
{
    public static class InsurerOperations
    {
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        private static readonly Lazy<X509Certificate2> Certificate = new Lazy<X509Certificate2>(() =>
            X509CertificateLoader.LoadPkcs12FromFile(Environment.GetEnvironmentVariable("KLE_INSURER_CERTIFICATE"), null));

        /// <summary>
        /// Insurance case ids by company case id and institution.
        /// </summary>
        private static readonly ConcurrentDictionary<(string CompanyCase, string Institution), string> Cases = new ConcurrentDictionary<(string, string), string>();

        /// <summary>
        /// The story ids received so far, by insurance case id.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string[]> Received = new ConcurrentDictionary<string, string[]>();

        /// <summary>
        /// What each insurance case covers: Accident, or Illness for a KTG-AMC case.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> Coverages = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The insurance cases on which a TakeWorkUpFully story came in: their process is stopped.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> WorkTakenUp = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// An encrypted body: the KLE operations. The reply is a whole signed and encrypted envelope.
        /// </summary>
        [SoapOperation("EncryptedData")]
        private static XElement Secured(XElement body)
        {
            var envelope = body.Document;
            var sender = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(envelope.Descendants(Wsse + "BinarySecurityToken").First().Value));
            var request = new SoapData(envelope.ToString(SaveOptions.DisableFormatting)).DecryptAndUnsign(Certificate.Value, sender).ToXDocument();

            XDocument reply;
            try
            {
                reply = request.Root.Name.LocalName switch
                {
                    "DeclareIncident" => Serialize(Declare(Deserialize<DeclareIncidentRequestType>(request))),
                    "SynchronizeIncident" => Serialize(Synchronize(Deserialize<SynchronizeIncidentRequestType>(request))),
                    _ => throw new Fault("soap:Client", $"Unknown KLE operation {request.Root.Name}")
                };
            }
            catch (Fault fault)
            {
                reply = new XDocument(new XElement(Program.Soap + "Fault",
                    new XElement("faultcode", fault.Code),
                    new XElement("faultstring", fault.Message),
                    new XElement("detail", Serialize(new IncidentDeclarationFaultType
                    {
                        FaultState = new FaultStateType { Code = "KLE-Fault", Error = new[] { new NotificationType { QualityLevel = QualityLevelType.Error, Description = fault.Message } } }
                    }).Root)));
            }

            Console.WriteLine($"KLE {request.Root.Name.LocalName}: {reply.Root.Name.LocalName}");
            return XElement.Parse(reply.SignAndEncrypt(Certificate.Value, sender, DateTimeOffset.Now).Value);
        }

        private static DeclareIncidentResponseType Declare(DeclareIncidentRequestType request)
        {
            var staff = request.IncidentDeclaration?.Company?.Staff ?? Array.Empty<PersonIncidentType>();
            var accidents = new Func<PersonIncidentType, AccidentRegistrationType[]>[] { p => p.UVGLAARegistration, p => p.UVGZLAACRegistration, p => p.KUACRegistration }
                .Select(domain => staff.SelectMany(p => domain(p) ?? Array.Empty<AccidentRegistrationType>()).Select(r => (r.institutionIDRef, r.CompanyCaseID, (r.Item as RelapseAccidentRegistrationType)?.InsuranceCaseID)).ToArray())
                .ToArray();
            var illnesses = staff.SelectMany(p => p.KTGAMCRegistration ?? Array.Empty<IllnessRegistrationType>()).Select(r => (r.institutionIDRef, r.CompanyCaseID, (string)null)).ToArray();

            if (accidents.All(a => a.Length == 0) && illnesses.Length == 0)
                throw new Fault("soap:Client", "The declaration registers no person with an insurer");

            return new DeclareIncidentResponseType
            {
                Plausible = new PlausibleType
                {
                    JobState = new JobStateType
                    {
                        UVGLAA = WorkingStates(accidents[0], "Accident", staffs => new WorkingStateType { Item = new IncidentStateType { Staff = staffs } }, (s, i) => s.institutionIDRef = i),
                        UVGZLAAC = WorkingStates(accidents[1], "Accident", staffs => new WorkingStateType { Item = new IncidentStateType { Staff = staffs } }, (s, i) => s.institutionIDRef = i),
                        KUAC = WorkingStates(accidents[2], "Accident", staffs => new WorkingStateType { Item = new IncidentStateType { Staff = staffs } }, (s, i) => s.institutionIDRef = i),
                        KTGAMC = WorkingStates(illnesses, "Illness", staffs => new KTGAMCWorkingStateType { Item = new KTGAMCIncidentStateType { Staff = staffs } }, (s, i) => s.institutionIDRef = i)
                    }
                }
            };
        }

        /// <summary>
        /// One working state per institution, with a registration answer per registration.
        /// </summary>
        private static T[] WorkingStates<T>((string Institution, string CompanyCase, string RelapseOf)[] registrations, string coverage, Func<StaffResponseType[], T> create, Action<T, string> setInstitution)
        {
            var states = registrations.GroupBy(r => r.Institution).Select(institution =>
            {
                var state = create(new[]
                {
                    new StaffResponseType
                    {
                        Registration = institution.Select(r => new RegistrationResponseType
                        {
                            CompanyCaseID = r.CompanyCase,
                            InsuranceCaseID = Covered(Cases.GetOrAdd((r.CompanyCase, r.Institution), key => r.RelapseOf ?? $"{key.Institution}-{Cases.Count + 1001}"), coverage),
                            IncidentCaseID = r.CompanyCase
                        }).ToArray()
                    }
                });
                setInstitution(state, institution.Key);
                return state;
            }).ToArray();
            return states.Length == 0 ? null : states;
        }

        private static string Covered(string insuranceCaseId, string coverage)
        {
            Coverages.TryAdd(insuranceCaseId, coverage);
            return insuranceCaseId;
        }

        private static SynchronizeIncidentResponseType Synchronize(SynchronizeIncidentRequestType request)
        {
            return new SynchronizeIncidentResponseType
            {
                SynchronizeIncidentConsumer = new SynchronizeIncidentConsumerType
                {
                    Institution = request.Institution,
                    IncidentStories = (request.IncidentStories ?? Array.Empty<IncidentStoriesRequestType>()).Select(stories =>
                    {
                        var context = stories.IncidentContext ?? throw new Fault("soap:Client", "Incident stories without an incident context");
                        if (!Cases.Values.Contains(context.InsuranceCaseID))
                            throw new Fault("soap:Client", $"Unknown insurance case {context.InsuranceCaseID}");

                        var storyIds = StoryIds(stories).ToArray();
                        var received = Received.AddOrUpdate(context.InsuranceCaseID, storyIds, (_, before) => before.Union(storyIds).ToArray());
                        if (stories.TakeWorkUpFully != null)
                            WorkTakenUp.TryAdd(context.InsuranceCaseID, true);
                        return new IncidentStoriesResponseType
                        {
                            IncidentContext = new IncidentContextResponseType { CompanyCaseID = context.CompanyCaseID, InsuranceCaseID = context.InsuranceCaseID, ReceivedStoryIDs = received },
                            State = new StateType
                            {
                                Process = WorkTakenUp.ContainsKey(context.InsuranceCaseID) ? MainStateType.Stopped : MainStateType.InProcess,
                                Coverage = Coverages.ContainsKey(context.InsuranceCaseID) ? YesNoUnknownType.Yes : YesNoUnknownType.Unknown
                            },
                            Settlement = storyIds.Length == 0 ? null : new[] { Settle(context.InsuranceCaseID, stories) }
                        };
                    }).ToArray()
                }
            };
        }

        /// <summary>
        /// A settlement in favour of the company: per incapacity to work, 80 % of its percentage of
        /// a daily allowance of 100, over the days from its start to today.
        /// </summary>
        private static SettlementType Settle(string insuranceCaseId, IncidentStoriesRequestType stories)
        {
            var incapacities = stories.IncapacitiesToWork?.Items?.OfType<IncapacityToWorkType>() ?? Enumerable.Empty<IncapacityToWorkType>();
            var payment = incapacities.Sum(i => Math.Max(1, (DateTime.Today - i.EffectiveFrom.Date).Days) * i.Percentage * 0.8m);
            return new SettlementType
            {
                StoryID = Guid.NewGuid().ToString(),
                Creation = DateTime.Now,
                SettlementID = $"{insuranceCaseId}-S{DateTime.Now:HHmmssfff}",
                SettlementDate = DateTime.Today,
                Coverage = Coverages.GetValueOrDefault(insuranceCaseId),
                TotalBalance = new TotalBalanceType { Item = new FavourCompanyType { Payment = payment } }
            };
        }

        private static IEnumerable<string> StoryIds(IncidentStoriesRequestType stories) => typeof(IncidentStoriesRequestType).GetProperties()
            .Select(p => p.GetValue(stories))
            .SelectMany(value => value is Array array ? array.Cast<object>() : new[] { value })
            .Select(story => story?.GetType().GetProperty("StoryID")?.GetValue(story) as string)
            .Where(id => id != null);

        private static T Deserialize<T>(XDocument document)
        {
            // A text reader: an XDocument reader cannot read the base64 content of attachments.
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(document.ToString()));
        }

        private static XDocument Serialize(object value)
        {
            var text = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(text, value);
            return XDocument.Parse(text.ToString());
        }
    }
}
