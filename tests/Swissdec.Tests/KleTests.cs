using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// One transmitter and one insurer stand-in shared by the tests of a class, each test in a KLE
    /// cabinet of its own.
    /// </summary>
    public sealed class KleFixture : IDisposable
    {
        public KleFixture()
        {
            Swissdec = new SwissdecProcess();
            StandIn = new PivStandInProcess(new Dictionary<string, string> { ["KLE_INSURER_CERTIFICATE"] = Path.Combine(Swissdec.Home, "insurer.pfx") });
            PivStandInProcess.PointKleSettingsAt(Swissdec, StandIn.Port);
        }

        public SwissdecProcess Swissdec { get; }

        public PivStandInProcess StandIn { get; }

        public void Dispose()
        {
            Swissdec.Dispose();
            StandIn.Dispose();
        }
    }

    /// <summary>
    /// kle SUBCOMMAND in a KLE cabinet of the test (its files in a folder of the same name), with
    /// the insurer stand-in answering the signed and encrypted KLE requests. A subcommand's
    /// earlier steps run through the same command path.
    /// </summary>
    public abstract class KleTests
    {
        private readonly SwissdecProcess swissdec;
        protected readonly string cab = Guid.NewGuid().ToString("N").Substring(0, 8);

        protected KleTests(KleFixture fixture)
        {
            swissdec = fixture.Swissdec;
            Directory.CreateDirectory(Path.Combine(swissdec.WorkingDirectory, cab));
            Assert.Contains($"KLE cabinet '{cab}' opened", Ok("open", "DIR-" + cab));
        }

        protected string CaseId { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// A file of the test, as the client names it.
        /// </summary>
        protected string WriteFile(string name, string content)
        {
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, cab, name), content);
            return Path.Combine(cab, name);
        }

        protected string FullPath(string file) => Path.Combine(swissdec.WorkingDirectory, file);

        protected (int ExitCode, string Output) Kle(params string[] args) => swissdec.Run(args.Prepend("kle").Append("--cab=" + cab).ToArray());

        protected string Ok(params string[] args)
        {
            var (exitCode, output) = Kle(args);
            Assert.True(exitCode == 0, output);
            return output;
        }

        /// <summary>
        /// The reply of the insurer arrives after the command: the query is repeated until it shows.
        /// </summary>
        protected string Await(string pattern, params string[] args)
        {
            var output = "";
            for (var i = 0; i < 40 && !Regex.IsMatch(output, pattern); i++, Thread.Sleep(250))
                output = Ok(args);
            Assert.Matches(pattern, output);
            return output;
        }

        protected string Declaration(string personId) => $@"{{ ""PersonId"": ""{personId}"", ""CompanyCaseID"": ""{CaseId}"",
  ""Data"": {{ ""DeclarationType"": ""Incident"", ""DateOfBirth"": ""1980-05-01"", ""CaseOfIncapacitiesToWork"": true,
            ""IncidentDate"": {{ ""DateType"": ""AccidentDate"", ""Date"": ""2024-03-04"" }}, ""IncidentType"": ""Accident"",
            ""TransmissionDate"": ""2024-03-05T10:00:00"", ""RequestID"": ""REQ-1"", ""TestCase"": true }} }}";

        protected string Stories(string attachment) => $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""TestCase"": true,
  ""Stories"": {{ ""IncapacitiesToWork"": {{ ""StoryId"": ""{Guid.NewGuid()}"", ""Creation"": ""2024-03-06T08:00:00"",
      ""IncapacitiesToWork"": [ {{ ""EffectiveFrom"": ""2024-03-04"", ""Percentage"": 100, ""Valid"": {{ ""Unknown"": true }} }} ] }},
    ""Attachments"": [ {{ ""StoryId"": ""{Guid.NewGuid()}"", ""Creation"": ""2024-03-06T08:00:00"", ""FilePath"": ""{attachment}"", ""ContentType"": ""applicationpdf"" }} ] }} }}";

        protected const string Salary = @"{ ""PartoutNr"": 1, ""Salary"": { ""AnnualSalaryTotal"": 78000, ""ContractValidAsOf"": ""2024-01-01"", ""IncidentMonth"": ""2024-03"",
  ""Present"": { ""HourlyPay"": { ""HourlySalary"": 37.5 }, ""Details"": [] }, ""ManualAdditions"": [] } }";

        protected string StoryIds(params string[] ids) => $@"{{ ""CompanyCaseID"": ""{CaseId}"", ""StoryIds"": [ ""{string.Join(@""", """, ids)}"" ] }}";

        protected static string PersonId(string persons) => Regex.Match(persons, @"""Id"": ""([^""]+)"",\s*""Firstname"": ""Anna""").Groups[1].Value;

        protected void Saved() => Assert.Contains("Save: executed", Ok("Save", "company.json"));

        /// <summary>
        /// Anna Muster's accident, prepared; returns the declaration file.
        /// </summary>
        protected string Prepared()
        {
            Saved();
            var declaration = WriteFile("decl.json", Declaration(PersonId(Ok("GetPersonSummaries"))));
            Assert.Contains("PrepareIncidentCase: executed", Ok("PrepareIncidentCase", declaration));
            return declaration;
        }

        /// <summary>
        /// The prepared accident declared to its insurers: each one's case id is stored.
        /// </summary>
        protected void Sent(string declaration)
        {
            Assert.Contains("SendPreparedIncidentCase: executed", Ok("SendPreparedIncidentCase", declaration));
            Await(@"""InsuranceCaseIds"": {\s*""UVG-LAA"": ""I1-\d+"",\s*""UVGZ-LAAC"": ""I2-\d+"",\s*""KU-AC"": ""I4-\d+""\s*}", "GetIncidentCase", CaseId);
        }

        protected const string Report = "%PDF-1.4 report";

        /// <summary>
        /// Stories with an attachment (report.pdf) sent on the declared case; returns the case once
        /// the insurer's settlement arrived.
        /// </summary>
        protected string StoriesSent()
        {
            Sent(Prepared());
            Assert.Contains("PrepareAndSendStories: executed", Ok("PrepareAndSendStories", "-j", Stories(FullPath(WriteFile("report.pdf", Report)))));
            return Await(@"""SettlementID"": ""I1-\d+-S", "GetIncidentCase", CaseId);
        }
    }

    /// <summary>
    /// The company, its persons and their salary; a bad file and a rollback.
    /// </summary>
    public class KleCompanyTests : KleTests, IClassFixture<KleFixture>
    {
        public KleCompanyTests(KleFixture fixture) : base(fixture) { }

        [Fact]
        public void SaveStoresThePersonsThatGetPersonSummariesListsWithTheirIds()
        {
            Assert.Contains("[]", Ok("GetPersonSummaries"));

            Saved();
            var persons = Ok("GetPersonSummaries");

            Assert.Matches(@"""Id"": ""[0-9a-f-]{36}"",\s*""Firstname"": ""Anna"",\s*""Lastname"": ""Muster""", persons);
            Assert.Matches(@"""Id"": ""[0-9a-f-]{36}"",\s*""Firstname"": ""Beat"",\s*""Lastname"": ""Beispiel""", persons);
        }

        [Fact]
        public void ParseCompanySummaryStoresTheChangedPersons()
        {
            Saved();
            var company = File.ReadAllText(FullPath("company.json")).Replace("\"Beispiel\"", "\"Neumann\"");

            Assert.Contains("ParseCompanySummary: executed", Ok("ParseCompanySummary", "-j", company));

            Assert.Contains("\"Lastname\": \"Neumann\"", Ok("GetPersonSummaries"));
        }

        /// <summary>
        /// A new salary is a new version of the person and a prepared story of the open case.
        /// </summary>
        [Fact]
        public void ParseAnnualSalaryVersionsThePersonAndAddsTheSalaryToTheOpenCase()
        {
            Prepared();
            var before = Ok("GetPersonSummaries");

            Assert.Contains("ParseAnnualSalary: executed", Ok("ParseAnnualSalary", "-j", Salary));

            Assert.DoesNotContain(PersonId(Ok("GetPersonSummaries")), before);
            Assert.Matches(@"""AnnualSalaryTotal"": 78000(?s).*""StoryType"": ""AnnualSalary""", Ok("GetIncidentCase", CaseId));
            Assert.Contains("ParseAnnualSalary: executed", Ok("ParseAnnualSalary", "-j", Salary.Replace(@", ""Details"": []", "")));
        }

        /// <summary>
        /// A closed cabinet leaves no lock behind: opened again in the same server, it keeps its
        /// data and takes new writes.
        /// </summary>
        [Fact]
        public void ACabinetOpenedAgainKeepsItsDataAndTakesNewWrites()
        {
            Prepared();
            Assert.Contains($"KLE cabinet '{cab}' closed", Ok("close"));
            Assert.Contains($"KLE cabinet '{cab}' opened", Ok("open", "DIR-" + cab));

            Assert.Contains("Save: executed", Ok("Save", "-j", File.ReadAllText(FullPath("company.json")).Replace("\"Beispiel\"", "\"Neumann\"")));

            Assert.Contains("\"Lastname\": \"Neumann\"", Ok("GetPersonSummaries"));
            Assert.Contains("\"Firstname\": \"Anna\"", Ok("GetIncidentCase", CaseId));
        }

        [Fact]
        public void AFileThatDoesNotParseIsAnErrorEvent()
        {
            var (exitCode, output) = Kle("Save", WriteFile("bad.json", "{ not json"));

            Assert.NotEqual(0, exitCode);
            Assert.Contains("ERROR: JsonReaderException", output);
        }

        [Fact]
        public void ACommandThatRollsBackIsAnErrorEvent()
        {
            var (exitCode, output) = Kle("ParseAnnualSalary", "-j", "{ \"PartoutNr\": 99 }");

            Assert.NotEqual(0, exitCode);
            Assert.Contains("ParseAnnualSalary: rolled back", output);
        }
    }

    /// <summary>
    /// An incident case prepared, sent or cancelled, and the queries that show it.
    /// </summary>
    public class KleIncidentTests : KleTests, IClassFixture<KleFixture>
    {
        public KleIncidentTests(KleFixture fixture) : base(fixture) { }

        [Fact]
        public void PrepareIncidentCasePreparesTheDeclarationWithoutSendingIt()
        {
            Prepared();

            var incident = Ok("GetIncidentCase", CaseId);
            Assert.Matches(@"""StoryType"": ""Declaration"",\s*""Status"": ""Prepared""", incident);
            Assert.Contains("\"InsuranceCaseIds\": {}", incident);
        }

        /// <summary>
        /// An accident goes to the company's accident insurers (not the daily allowance one).
        /// </summary>
        [Fact]
        public void SendPreparedIncidentCaseStoresTheInsurersCaseIds()
        {
            var declaration = Prepared();

            Sent(declaration);
        }

        /// <summary>
        /// A relapse of a declared accident goes out as a relapse of the accident's insurance
        /// cases, which the insurer goes on with; the accident stays sent, so it is still polled.
        /// </summary>
        [Fact]
        public void SendPreparedIncidentCaseOfARelapseDeclaresItUnderTheMainCase()
        {
            Sent(Prepared());
            var insuranceCaseIds = Regex.Match(Ok("GetIncidentCase", CaseId), @"""InsuranceCaseIds"": {[^}]+}").Value;
            var relapseId = Guid.NewGuid().ToString();
            var relapse = WriteFile("relapse.json", Declaration(PersonId(Ok("GetPersonSummaries")))
                .Replace($@"""CompanyCaseID"": ""{CaseId}""", $@"""CompanyCaseID"": ""{relapseId}"", ""MainCompanyCaseID"": ""{CaseId}""")
                .Replace(@"""DeclarationType"": ""Incident""", @"""DeclarationType"": ""Relapse"", ""RelapseDate"": ""2024-06-10"""));

            Assert.Contains("PrepareIncidentCase: executed", Ok("PrepareIncidentCase", relapse));
            Assert.Contains("SendPreparedIncidentCase: executed", Ok("SendPreparedIncidentCase", relapse));

            Await(Regex.Escape(insuranceCaseIds), "GetIncidentCase", relapseId);
            Assert.Matches(@"""StoryType"": ""Declaration"",\s*""Status"": ""Sent""", Ok("GetIncidentCase", CaseId));
        }

        [Fact]
        public void CancelPreparedIncidentCaseClosesTheCase()
        {
            var declaration = Prepared();

            Assert.Contains("CancelPreparedIncidentCase: executed", Ok("CancelPreparedIncidentCase", declaration));

            Assert.DoesNotContain(CaseId, Ok("GetIncidentCaseSummaries", "Open"));
        }

        [Fact]
        public void GetIncidentCaseShowsTheCaseAndAnUnknownIdIsAnError()
        {
            Prepared();

            Assert.Matches($@"""CompanyCaseID"": ""{CaseId}""(?s).*""Firstname"": ""Anna""", Ok("GetIncidentCase", CaseId));
            var (exitCode, output) = Kle("GetIncidentCase", Guid.NewGuid().ToString());
            Assert.Equal(255, exitCode);
            Assert.Contains("ERROR: ArgumentException: Element not found for id", output);
        }

        [Fact]
        public void GetIncidentCaseSummariesListsTheOpenCases()
        {
            Assert.Contains("{}", Ok("GetIncidentCaseSummaries", "Open"));
            Prepared();
            // An illness declared without an incident date: its row takes the begin of the
            // incapacities to work.
            var illnessId = Guid.NewGuid().ToString();
            Assert.Contains("PrepareIncidentCase: executed", Ok("PrepareIncidentCase", "-j", Declaration(PersonId(Ok("GetPersonSummaries"))).Replace(CaseId, illnessId)
                .Replace(@"""IncidentDate"": { ""DateType"": ""AccidentDate"", ""Date"": ""2024-03-04"" }, ""IncidentType"": ""Accident""", @"""BeginIncapacitiesToWork"": ""2024-04-02"", ""IncidentType"": ""Disease""")));

            var summaries = Ok("GetIncidentCaseSummaries", "Open");
            Assert.Matches($@"""{CaseId}"": {{\s*""CompanyCaseID"": ""{CaseId}""(?s).*""Firstname"": ""Anna""", summaries);
            Assert.Matches($@"""{illnessId}"": {{[^}}]*""IncidentDate"": ""2024-04-02T00:00:00"",\s*""IncidentType"": ""Disease""", summaries);
        }
    }

    /// <summary>
    /// Stories sent on a declared case.
    /// </summary>
    public class KleStoryTests : KleTests, IClassFixture<KleFixture>
    {
        public KleStoryTests(KleFixture fixture) : base(fixture) { }

        /// <summary>
        /// The stories are sent and the insurer's settlement on the case is stored.
        /// </summary>
        [Fact]
        public void PrepareAndSendStoriesBringsTheInsurersSettlement()
        {
            var incident = StoriesSent();

            Assert.Matches(@"""Payment"": [1-9]", incident);
        }

        /// <summary>
        /// A new salary is a prepared story of the open case, which SendPreparedStories sends.
        /// </summary>
        [Fact]
        public void SendPreparedStoriesSendsThePreparedSalaryStory()
        {
            Sent(Prepared());
            Assert.Contains("ParseAnnualSalary: executed", Ok("ParseAnnualSalary", "-j", Salary));
            var salaryStory = Regex.Match(Ok("GetIncidentCase", CaseId), @"""StoryID"": ""([^""]+)"",\s*""Creation"": ""[^""]+"",\s*""StoryType"": ""AnnualSalary""").Groups[1].Value;

            Assert.Contains("SendPreparedStories: executed", Ok("SendPreparedStories", "-j", StoryIds(salaryStory)));

            Await($@"""{salaryStory}"": {{\s*""GlobalStatus"": ""ReceivedByInsurance""", "GetIncidentCase", CaseId);
        }
    }

    /// <summary>
    /// The case once stories went to the insurer: the stored attachment and the stories it sent
    /// back.
    /// </summary>
    public class KleStoryResultTests : KleTests, IClassFixture<KleFixture>
    {
        public KleStoryResultTests(KleFixture fixture) : base(fixture) { }

        [Fact]
        public void GetDocumentReturnsTheSentAttachment()
        {
            var incident = StoriesSent();

            var document = Ok("GetDocument", Regex.Match(incident, @"""DocumentId"": ""([^""]+)""").Groups[1].Value);

            Assert.Contains("\"FileName\": \"report.pdf\"", document);
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes(Report)), document);
        }

        [Fact]
        public void SetStoriesAsReadMarksTheReceivedStoriesRead()
        {
            var incident = StoriesSent();
            var received = Regex.Matches(incident.Substring(incident.IndexOf("\"ReceivedStoriesStatus\"")), @"\n    ""([0-9a-f-]{36})""").Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEmpty(received);

            Assert.Contains("SetStoriesAsRead: executed", Ok("SetStoriesAsRead", "-j", StoryIds(received)));

            Assert.Equal(received.Length, Regex.Matches(Ok("GetIncidentCase", CaseId), @"""GlobalStatus"": ""Read""").Count);
        }
    }
}
