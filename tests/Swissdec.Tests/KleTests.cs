using System;
using System.IO;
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

        private static string Stories(string storyId) => $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""TestCase"": true,
  ""Stories"": {{ ""IncapacitiesToWork"": {{ ""StoryId"": ""{storyId}"", ""Creation"": ""2024-03-06T08:00:00"",
      ""IncapacitiesToWork"": [ {{ ""EffectiveFrom"": ""2024-03-04"", ""Percentage"": 100, ""Valid"": {{ ""Unknown"": true }} }} ] }} }} }}";

        private static void Declared(SwissdecProcess swissdec)
        {
            Assert.Contains("Save: executed", Ok(swissdec, "kle", "Save", "company.json"));
            var persons = Ok(swissdec, "kle", "GetPersonSummaries");
            var personId = Regex.Match(persons, @"""Id"": ""([^""]+)"",\s*""Firstname"": ""Anna""").Groups[1].Value;
            Assert.Contains("\"Lastname\": \"Beispiel\"", persons);
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "decl.json"), Declaration(personId));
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

            var storyId = Guid.NewGuid().ToString();
            Assert.Contains("PrepareAndSendStories: executed", Ok(swissdec, "kle", "PrepareAndSendStories", "-j", Stories(storyId)));
            var incident = Await(swissdec, @"""SettlementID"": ""I1-\d+-S", "kle", "GetIncidentCase", CaseId);
            Assert.Matches(@"""Payment"": [1-9]", incident);

            var summaries = Ok(swissdec, "kle", "GetIncidentCaseSummaries", "Open");
            Assert.Contains(CaseId, summaries);
            var read = $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""StoryIds"": [ ""{storyId}"" ] }}";
            Assert.Contains("SetStoriesAsRead: executed", Ok(swissdec, "kle", "SetStoriesAsRead", "-j", read));
            Assert.Contains("SendPreparedStories: executed", Ok(swissdec, "kle", "SendPreparedStories", "-j", read));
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
