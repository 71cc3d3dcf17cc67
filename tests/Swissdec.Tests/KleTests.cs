using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// kle SUBCOMMAND in one KLE cabinet, with the insurer stand-in answering the signed and
    /// encrypted KLE requests.
    /// </summary>
    public class KleTests
    {
        private const string CaseId = "3f2b6c1e-0000-4000-8000-000000000001";

        private static (PivStandInProcess StandIn, SwissdecProcess Swissdec) Start()
        {
            var swissdec = new SwissdecProcess();
            File.WriteAllBytes(Path.Combine(swissdec.Home, "client.pfx"), XmlSecurityTests.CreateCertificate("client").Export(X509ContentType.Pfx));
            var insurer = XmlSecurityTests.CreateCertificate("insurer");
            File.WriteAllBytes(Path.Combine(swissdec.Home, "insurer.pfx"), insurer.Export(X509ContentType.Pfx));
            File.WriteAllBytes(Path.Combine(swissdec.Home, "insurer.cer"), insurer.Export(X509ContentType.Cert));
            Environment.SetEnvironmentVariable("KLE_INSURER_CERTIFICATE", Path.Combine(swissdec.Home, "insurer.pfx"));
            var standIn = new PivStandInProcess();
            var settings = Path.Combine(swissdec.Home, "swissdec.settings.json");
            File.WriteAllText(settings, $@"{{ ""ClientCertificate"": ""client.pfx"", ""Services"": {{
  ""Kle"": {{ ""Uri"": ""http://127.0.0.1:{standIn.Port}/piv/kle"", ""Version"": 1, ""ServerCertificate"": ""insurer.cer"" }} }} }}");
            swissdec.Environment["SWISSDEC_SETTINGS"] = settings;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Kle", "company.json"), Path.Combine(swissdec.WorkingDirectory, "company.json"));
            Assert.Equal(0, swissdec.Run("kle", "open", "cab").ExitCode);
            return (standIn, swissdec);
        }

        private static string Ok(SwissdecProcess swissdec, params string[] args)
        {
            var (exitCode, output) = swissdec.Run(args);
            Assert.True(exitCode == 0, output);
            return output;
        }

        /// <summary>
        /// The reply of the insurer arrives after the command: the query is repeated until it shows.
        /// </summary>
        private static string Await(SwissdecProcess swissdec, string pattern, params string[] args)
        {
            var output = "";
            for (var i = 0; i < 20 && !Regex.IsMatch(output, pattern); i++, Thread.Sleep(500))
                output = Ok(swissdec, args);
            Assert.Matches(pattern, output);
            return output;
        }

        private static string Declaration(string personId) => $@"{{ ""PersonId"": ""{personId}"", ""CompanyCaseID"": ""{CaseId}"",
  ""Data"": {{ ""DeclarationType"": ""Incident"", ""DateOfBirth"": ""1980-05-01"", ""CaseOfIncapacitiesToWork"": true,
            ""IncidentDate"": {{ ""DateType"": ""AccidentDate"", ""Date"": ""2024-03-04"" }}, ""IncidentType"": ""Accident"",
            ""TransmissionDate"": ""2024-03-05T10:00:00"", ""RequestID"": ""REQ-1"", ""TestCase"": true }} }}";

        private static string Stories(string storyId, string attachment) => $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""TestCase"": true,
  ""Stories"": {{ ""IncapacitiesToWork"": {{ ""StoryId"": ""{storyId}"", ""Creation"": ""2024-03-06T08:00:00"",
      ""IncapacitiesToWork"": [ {{ ""EffectiveFrom"": ""2024-03-04"", ""Percentage"": 100, ""Valid"": {{ ""Unknown"": true }} }} ] }},
    ""Attachments"": [ {{ ""StoryId"": ""{Guid.NewGuid()}"", ""Creation"": ""2024-03-06T08:00:00"", ""FilePath"": ""{attachment}"", ""ContentType"": ""applicationpdf"" }} ] }} }}";

        private const string Salary = @"{ ""PartoutNr"": 1, ""Salary"": { ""AnnualSalaryTotal"": 78000, ""ContractValidAsOf"": ""2024-01-01"", ""IncidentMonth"": ""2024-03"",
  ""Present"": { ""HourlyPay"": { ""HourlySalary"": 37.5 }, ""Details"": [] }, ""ManualAdditions"": [] } }";

        private static string StoryIds(params string[] ids) => $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""StoryIds"": [ ""{string.Join(@""", """, ids)}"" ] }}";

        private static string PersonId(string persons) => Regex.Match(persons, @"""Id"": ""([^""]+)"",\s*""Firstname"": ""Anna""").Groups[1].Value;

        private static void Declared(SwissdecProcess swissdec)
        {
            Assert.Contains("Save: executed", Ok(swissdec, "kle", "Save", "company.json"));
            var persons = Ok(swissdec, "kle", "GetPersonSummaries");
            Assert.Contains("\"Lastname\": \"Beispiel\"", persons);
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "decl.json"), Declaration(PersonId(persons)));
            Assert.Contains("PrepareIncidentCase: executed", Ok(swissdec, "kle", "PrepareIncidentCase", "decl.json"));
        }

        [Fact]
        public void DeclarationStoriesAndSettlementGoThroughTheInsurer()
        {
            var (standIn, swissdec) = Start();
            using var _ = standIn;
            using var __ = swissdec;
            Declared(swissdec);

            Assert.Contains("SendPreparedIncidentCase: executed", Ok(swissdec, "kle", "SendPreparedIncidentCase", "decl.json"));
            Await(swissdec, @"""UVG-LAA"": ""I1-\d+""", "kle", "GetIncidentCase", CaseId);

            var attachment = Path.Combine(swissdec.WorkingDirectory, "report.pdf");
            File.WriteAllText(attachment, "%PDF-1.4 report");
            Assert.Contains("PrepareAndSendStories: executed", Ok(swissdec, "kle", "PrepareAndSendStories", "-j", Stories(Guid.NewGuid().ToString(), attachment)));
            var incident = Await(swissdec, @"""SettlementID"": ""I1-\d+-S", "kle", "GetIncidentCase", CaseId);
            Assert.Matches(@"""Payment"": [1-9]", incident);

            // The attachment is stored as a document; the received stories are read.
            var document = Ok(swissdec, "kle", "GetDocument", Regex.Match(incident, @"""DocumentId"": ""([^""]+)""").Groups[1].Value);
            Assert.Contains("\"FileName\": \"report.pdf\"", document);
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(attachment)), document);
            var received = Regex.Matches(incident.Substring(incident.IndexOf("\"ReceivedStoriesStatus\"")), @"\n    ""([0-9a-f-]{36})""").Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEmpty(received);
            Assert.Contains("SetStoriesAsRead: executed", Ok(swissdec, "kle", "SetStoriesAsRead", "-j", StoryIds(received)));
            Assert.Equal(received.Length, Regex.Matches(Ok(swissdec, "kle", "GetIncidentCase", CaseId), @"""GlobalStatus"": ""Read""").Count);
            Assert.Contains(CaseId, Ok(swissdec, "kle", "GetIncidentCaseSummaries", "Open"));

            // A new salary is a new version of the person and a prepared story of the open case,
            // which SendPreparedStories sends.
            var before = Ok(swissdec, "kle", "GetPersonSummaries");
            Assert.Contains("ParseAnnualSalary: executed", Ok(swissdec, "kle", "ParseAnnualSalary", "-j", Salary));
            Assert.DoesNotContain(PersonId(Ok(swissdec, "kle", "GetPersonSummaries")), before);
            incident = Ok(swissdec, "kle", "GetIncidentCase", CaseId);
            Assert.Contains("\"AnnualSalaryTotal\": 78000", incident);
            var salaryStory = Regex.Match(incident, @"""StoryID"": ""([^""]+)"",\s*""Creation"": ""[^""]+"",\s*""StoryType"": ""AnnualSalary""").Groups[1].Value;
            Assert.Contains("SendPreparedStories: executed", Ok(swissdec, "kle", "SendPreparedStories", "-j", StoryIds(salaryStory)));
            Await(swissdec, $@"""{salaryStory}"": {{\s*""GlobalStatus"": ""ReceivedByInsurance""", "kle", "GetIncidentCase", CaseId);
        }

        [Fact]
        public void PreparedCaseIsCancelledAndABadFileIsAnErrorEvent()
        {
            var (standIn, swissdec) = Start();
            using var _ = standIn;
            using var __ = swissdec;
            Declared(swissdec);

            Assert.Contains("CancelPreparedIncidentCase: executed", Ok(swissdec, "kle", "CancelPreparedIncidentCase", "decl.json"));
            Assert.DoesNotContain(CaseId, Ok(swissdec, "kle", "GetIncidentCaseSummaries", "Open"));

            var company = File.ReadAllText(Path.Combine(swissdec.WorkingDirectory, "company.json")).Replace("\"Beispiel\"", "\"Neumann\"");
            Assert.Contains("ParseCompanySummary: executed", Ok(swissdec, "kle", "ParseCompanySummary", "-j", company));
            Assert.Contains("\"Lastname\": \"Neumann\"", Ok(swissdec, "kle", "GetPersonSummaries"));

            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "bad.json"), "{ not json");
            var (exitCode, output) = swissdec.Run("kle", "Save", "bad.json");
            Assert.NotEqual(0, exitCode);
            Assert.Contains("ERROR: JsonReaderException", output);
            var (rollbackExit, rollbackOutput) = swissdec.Run("kle", "ParseAnnualSalary", "-j", "{ \"PartoutNr\": 99 }");
            Assert.NotEqual(0, rollbackExit);
            Assert.Contains("ParseAnnualSalary: rolled back", rollbackOutput);
        }
    }
}
