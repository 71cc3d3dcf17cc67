/*
 * Tests the KLE data layer through AccessorsFactory, running the same scenarios once on memory and
 * once on SQLite storage. Summary builds a CompanySummary from JSON with one lastname and one
 * activity rate open to change. Persisting it again and again is how the versioning tests produce
 * changed and unchanged rows. The versioning rule checked throughout: a changed person, company or
 * workplace gets a new row, and the row it replaces points to it through NewId. The current row
 * has NewId equal to Guid.Empty, and an unchanged save adds nothing. Further tests cover condition
 * queries, change notifications, story DTOs, and a declaration request validated against the KLE
 * schemas and parsed back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Alririo.Xml;
using Kle.Xsd;
using Kle.Xsd.V1;
using Mibelio.Data;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using Mibelio.Domains.Salaires;
using Mibelio.Storage;
using Newtonsoft.Json;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// Runs alone: building the KLE XmlSerializer takes the CPU for a moment, and the process tests
    /// read their output within a fixed time.
    /// </summary>
    [CollectionDefinition(nameof(KleDataTests), DisableParallelization = true)]
    public class KleDataCollection { }

    /// <summary>
    /// The KLE data layer through AccessorsFactory, the same scenarios on memory and on SQLite
    /// storage, and a KLE request written and read back through KleXmlConverter.
    /// </summary>
    [Collection(nameof(KleDataTests))]
    public class KleDataTests : IDisposable
    {
        /// <summary>
        /// The random GUID gives each test instance its own folder, and xUnit builds a new instance
        /// for every test. Dispose deletes the folder afterwards.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "swissdec-kle-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check lets memory runs pass, since they may never create the folder.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        private Accessors Create(string storage) =>
            storage == "sqlite" ? AccessorsFactory.CreateSQLite(folder) : AccessorsFactory.CreateMemory();

        /// <summary>
        /// Newtonsoft accepts single-quoted JSON. Only the first person's lastname and activity
        /// rate are spliced in, so any call with different values changes that person (partout
        /// number 1) alone. The second person stays the same in every call.
        /// </summary>
        private static CompanySummary Summary(string lastname, int activityRate = 100) => JsonConvert.DeserializeObject<CompanySummary>(@"{
  'RefCresus': 'R1', 'FilePath': '/data', 'FileName': 'muster.crs',
  'Institutions': [ { 'Type': 'UVG-LAA', 'InstitutionID': 'I1', 'InsuranceID': 'S1', 'InsuranceCompanyName': 'Suva',
                      'CustomerIdentity': 'C1', 'ContractIdentity': 'K1', 'Codes': [ 'A1' ] } ],
  'CompanyDescription': {
    'Name': { 'HR-RC-Name': 'Muster AG' },
    'Address': { 'Street': 'Weg 1', 'ZIP-Code': '8000', 'City': 'Zürich' },
    'UID-BFS': 'CHE-123.456.789',
    'Workplace': [ { 'WorkplaceID': 'W1', 'BUR-REE-Number': 'A12345678',
                     'AddressExtended': { 'Street': 'Weg 1', 'ZIP-Code': '8000', 'City': 'Zürich', 'Canton': 'ZH' },
                     'CompanyWorkingTime': { 'WeeklyHours': 42 } } ],
    'Staff': [
      { 'Person': { 'WorkplaceIDRef': 'W1', 'UVG-LAA': { 'InstitutionIDRef': 'I1', 'IncidentCaseIDMapRef': '#M1', 'InsuranceCode': 'A1' },
                    'Work': { 'EntryDate': '2020-01-01', 'WeeklyHours': 42, 'ActivityRate': " + activityRate + @" },
                    'Particulars': { 'EmployeePartoutNr': 1, 'Social-InsuranceIdentification': '756.1234.5678.97',
                                     'Firstname': 'Anna', 'Lastname': '" + lastname + @"', 'Sex': 'F', 'DateOfBirth': '1980-05-01',
                                     'Nationality': 'CH', 'CivilStatus': { 'Status': 'single' }, 'ResidenceCanton': 'ZH',
                                     'MunicipalityID': 261, 'LanguageCode': 'de',
                                     'Address': { 'Street': 'Gasse 2', 'ZIP-Code': '8001', 'City': 'Zürich' } } } },
      { 'Person': { 'WorkplaceIDRef': 'W1',
                    'Work': { 'EntryDate': '2021-03-01', 'WeeklyHours': 42, 'ActivityRate': 80 },
                    'Particulars': { 'EmployeePartoutNr': 2, 'Firstname': 'Beat', 'Lastname': 'Beispiel', 'Sex': 'M',
                                     'DateOfBirth': '1975-02-03', 'CivilStatus': { 'Status': 'married' }, 'LanguageCode': 'de' } } }
    ]
  }
}");

        /// <summary>
        /// Each incident gets a fresh CompanyCaseID and a story in the Sent state. Only the person
        /// and the status vary between calls.
        /// </summary>
        private static Incident NewIncident(Guid personId, IncidentStatus status) =>
            new Incident(Guid.NewGuid(), personId, Guid.Empty, null, null, null,
                         new History(new DeclarationStoryStatus(Guid.NewGuid(), "REQ", StoryStatus.Sent)),
                         new IncidentDate(ItemChoiceType.AccidentDate, new DateTime(2024, 3, 4)), IncidentType.Accident, status);

        [Theory]
        [InlineData("memory")]
        [InlineData("sqlite")]
        public void SavedPersonsComeBackAndAChangedPersonIsANewVersion(string storage)
        {
            using var accessors = Create(storage);
            accessors.Persist(Summary("Muster"));

            var first = accessors.Persons.GetByPartoutNr(1);
            Assert.Equal("Muster", first.Particulars.Lastname);
            Assert.Equal(SexType.F, first.Particulars.Sex);
            Assert.Equal("Beispiel", accessors.Persons.GetByPartoutNr(2).Particulars.Lastname);
            // One summary with two staff entries gives two person rows.
            Assert.Equal(2, accessors.Persons.Count());

            // Saving the same summary again changes nothing; a changed person gets a new row.
            accessors.Persist(Summary("Muster"));
            // Persisting an identical summary adds no row, because nothing changed.
            Assert.Equal(2, accessors.Persons.Count());
            accessors.Persist(Summary("Neumann"));

            var current = accessors.Persons.GetByPartoutNr(1);
            Assert.Equal("Neumann", current.Particulars.Lastname);
            Assert.NotEqual(first.Id, current.Id);
            // Three rows now: the old and new versions of person 1 plus the unchanged person 2.
            Assert.Equal(3, accessors.Persons.Count());
            // The superseded row points to its replacement, and only a row with a replacement
            // needs an update.
            Assert.Equal(current.Id, accessors.Persons.Get(first.Id).NewId);
            Assert.True(accessors.Persons.NeedsUpdate(first.Id));
            Assert.False(accessors.Persons.NeedsUpdate(current.Id));

            // A second change versions the newest row, not the first one.
            accessors.Persist(Summary("Meier"));
            // After the third version the chain is first → current → newest. The second version
            // points on, and the first keeps its old link.
            Assert.Equal(accessors.Persons.GetByPartoutNr(1).Id, accessors.Persons.Get(current.Id).NewId);
            Assert.Equal(current.Id, accessors.Persons.Get(first.Id).NewId);

            // A change of the work alone is a change too.
            accessors.Persist(Summary("Meier", 90));
            // Only the activity rate differs (90 instead of 100), and the current row shows 90.
            Assert.Equal(90m, accessors.Persons.GetByPartoutNr(1).Work.ActivityRate);
        }

        [Theory]
        [InlineData("memory")]
        [InlineData("sqlite")]
        public void AChangedCompanyOrWorkplaceIsANewVersionOfTheCurrentRow(string storage)
        {
            using var accessors = Create(storage);
            // Builds one company version: the city varies, and the workplace's working time can be
            // dropped.
            CompanySummary Version(string city, bool workingTime)
            {
                var summary = Summary("Muster");
                summary.CompanyDescription.Address.City = city;
                summary.CompanyDescription.Payments = new[] { new Payment("Muster AG", null, "CH9300762011623852957", null) };
                if (!workingTime) summary.CompanyDescription.Workplace[0].CompanyWorkingTime = null;
                return summary;
            }

            // The same company again (a payment with no financial institution), then a workplace
            // without its working time, then a third version of both.
            accessors.Persist(Version("Zürich", true));
            // An identical save, payment included, adds no company row.
            accessors.Persist(Version("Zürich", true));
            accessors.Persist(Version("Bern", false));
            accessors.Persist(Version("Basel", true));

            // Zürich, Bern and Basel give three company versions, and the repeated Zürich adds
            // none.
            Assert.Equal(3, accessors.Companies.Count());
            // The current company is the single row with no successor, and it carries the last
            // city saved.
            Assert.Equal("Basel", Assert.Single(accessors.Companies.GetAll(), company => company.NewId == Guid.Empty).Address.City);
            // The workplace changes twice (working time removed, then back), giving three
            // versions. The current one has a working time again.
            Assert.Equal(3, accessors.Workplaces.Count());
            Assert.NotNull(Assert.Single(accessors.Workplaces.GetAllCurrent()).CompanyWorkingTime);
        }

        [Theory]
        [InlineData("memory")]
        [InlineData("sqlite")]
        public void AnAccidentIsAddressedToTheCurrentCompanyAccidentInsurers(string storage)
        {
            using var accessors = Create(storage);
            Institution Insurer(string type, string name) => JsonConvert.DeserializeObject<Institution>(
                $"{{ 'Type': '{type}', 'InstitutionID': '{type}', 'InsuranceID': 'S', 'InsuranceCompanyName': '{name}' }}");
            // Insurer "A" is saved as a company institution for three types: UVG-LAA, UVGZ-LAAC
            // and KTG-AMC.
            accessors.Institutions.AddRange(new[] { "UVG-LAA", "UVGZ-LAAC", "KTG-AMC" }.Select(type => Insurer(type, "A").SetAsCompanyInstitution()));
            // A later UVGZ-LAAC from "B" is added as a company institution. KU-AC from "C" is
            // added without being set as one.
            accessors.Institutions.AddRange(new[] { Insurer("UVGZ-LAAC", "B").SetAsCompanyInstitution(), Insurer("KU-AC", "C") });

            var addressed = accessors.Institutions.GetAllIds(IncidentType.Accident).Select(id => accessors.Institutions.Get(id));
            // Only UVG-LAA from A and UVGZ-LAAC from B are expected. A's earlier UVGZ-LAAC, the
            // KTG-AMC entry and the KU-AC entry that is not a company institution all drop out.
            // OrderBy makes the comparison independent of the order the ids come back in.
            Assert.Equal(new[] { "UVG-LAA A", "UVGZ-LAAC B" }, addressed.Select(i => $"{i.InstitutionID} {i.InsuranceCompanyName}").OrderBy(n => n));
        }

        [Theory]
        [InlineData("memory")]
        [InlineData("sqlite")]
        public void EnumFieldsAreQueriedByNameAndADeleteRemovesTheRow(string storage)
        {
            using var accessors = Create(storage);
            accessors.Persist(Summary("Muster"));

            var institution = accessors.Institutions.GetAll().Single();
            // The domain is given as an enum, and the lookup has to find the row whose type text
            // matches it.
            Assert.Equal(institution.Id, accessors.Institutions.GetByInsuranceIDAndDomain("S1", DomainType.UVGLAA));
            // An insurance id with no row in that domain throws instead of returning an empty id.
            Assert.Throws<InvalidOperationException>(() => accessors.Institutions.GetByInsuranceIDAndDomain("S1", DomainType.KTGAMC));

            var personId = accessors.Persons.GetByPartoutNr(1).Id;
            var open = NewIncident(personId, IncidentStatus.Open);
            var processing = NewIncident(personId, IncidentStatus.Processing);
            accessors.Incidents.AddOrUpdate(open);
            accessors.Incidents.AddOrUpdate(processing);
            accessors.Incidents.AddOrUpdate(NewIncident(personId, IncidentStatus.Closed));
            // GetOpen covers Open and Processing but not Closed. Both sides are sorted, so row
            // order does not matter.
            Assert.Equal(new[] { open.CompanyCaseID, processing.CompanyCaseID }.OrderBy(id => id),
                         accessors.Incidents.GetOpen().Select(incident => incident.CompanyCaseID).OrderBy(id => id));

            // AND binds tighter than OR, and a null value matches a field without one.
            Assert.Equal(open.CompanyCaseID, accessors.Incidents.GetByConditions(new Condition("Status", Operator.Equal, "Open"),
                new Condition("Status", Operator.Or, "Processing"), new Condition("Status", Operator.And, "Closed")).Single().CompanyCaseID);
            // With AND first, the query above reads Open OR (Processing AND Closed). No incident
            // has both statuses, so only the open one is left. Matching IncidentCaseID against
            // null is expected to return all three incidents.
            Assert.Equal(3, accessors.Incidents.GetByConditions(new Condition("IncidentCaseID", Operator.Equal, null)).Count());

            var changes = new List<DataChange>();
            // The subscription is disposed right after Remove, so only the changes from that call
            // are collected. Single then proves the remove raised exactly one change, a Delete.
            using (accessors.GetChanges().Subscribe(changes.Add))
            {
                accessors.Incidents.Remove(open.CompanyCaseID);
            }
            Assert.False(accessors.Incidents.Contains(open.CompanyCaseID));
            Assert.Equal(2, accessors.Incidents.Count());
            // After the removal only the processing incident is still open.
            Assert.Equal(processing.CompanyCaseID, accessors.Incidents.GetOpen().Single().CompanyCaseID);
            Assert.Equal(DataOperation.Delete, changes.Single().Operation);
        }

        [Fact]
        public void StoriesAreSentWithEachSalaryAdditionAndTheAnswersOwnDefault()
        {
            // Two manual additions come on top of the annual total.
            var salary = JsonConvert.DeserializeObject<AnnualSalary>(@"{ 'AnnualSalaryTotal': 78000, 'ManualAdditions': [
                { 'KindOfSalary': 'Bonus', 'Amount': 1200, 'StatisticCode': 'BasicWages' }, { 'KindOfSalary': 'Prize', 'Amount': 300, 'StatisticCode': 'BasicWages' } ] }");
            var salaryStory = new AnnualSalaryStory(Guid.NewGuid(), DateTime.Now, AnnualSalaryChoice.AnnualSalary, salary).ToDTO();
            // Each manual addition becomes a KindOfSalaryType item in the DTO, keeping its order.
            Assert.Equal(new[] { "Bonus", "Prize" }, salaryStory.Items.OfType<KindOfSalaryType>().Select(addition => addition.KindOfSalary));

            // The answer value is set to true on top of the flags given to the constructor.
            var answer = new AnswerValueParagraph(true, true, true, false, false) { Boolean = true };
            var dialog = new DialogMessageSent(Guid.NewGuid(), DateTime.Now, StoryType.DialogMessage, "D",
                new[] { new Paragraph(1, "Q", null, true, null, new AnswerParagraph("Q", default, false, answer)) }, new Previous("REQ-1", null), new Section[0], "D1", "T").ToDTO();
            var sent = Assert.IsType<AnswerBooleanType>(Assert.IsType<ParagraphAnswerType>(dialog.Paragraph.Single().Item).Item);
            // Expected: Default false with DefaultSpecified true, and the value true with
            // ValueSpecified true. The answer's own default is sent explicitly, not left out.
            Assert.Equal((false, true, true, true), (sent.Default, sent.DefaultSpecified, sent.Value, sent.ValueSpecified));
        }

        [Fact]
        public void ADeclarationRequestIsValidXmlAndReadsBack()
        {
            using var accessors = AccessorsFactory.CreateMemory();
            var summary = Summary("Muster");
            accessors.Persist(summary);
            var person = accessors.Persons.GetByPartoutNr(1);
            var institutions = accessors.Institutions.GetAll().ToList();
            var company = summary.CompanyDescription.ToCompany();
            var incidentDate = new IncidentDate(ItemChoiceType.AccidentDate, new DateTime(2024, 3, 4));
            // The incident date is the same accident date given to the incident registration
            // checked below.
            var data = new DeclarationData(Mibelio.Data.KLE.DeclarationType.Incident, default, person.Particulars.DateOfBirth, true, incidentDate,
                                           default, IncidentType.Accident, new DateTime(2024, 3, 5, 10, 0, 0), "REQ-1", true);
            var declaration = new DeclarationStory(Guid.NewGuid(), DateTime.Now, data, null, person.Id, company.Id, institutions.Select(i => i.Id), null);

            // The same institution list is passed twice, along with the current workplaces and the
            // person's institution references.
            var request = declaration.ToDTO(Guid.NewGuid(), company, accessors.Workplaces.GetAllCurrent(), person, institutions, institutions,
                                            person.GetInstitutionRefs(), "quanotra");
            var document = KleXmlConverter.Instance.ToXmlDocument(request);

            // Validation against the KLE schemas throws XmlSchemaValidationException on an invalid
            // document, as the last step shows. Reaching the next line means the document is
            // valid.
            document.Validate(KleXmlSchemas.Get());
            Assert.Equal("DeclareIncident", document.DocumentElement.LocalName);

            // Parse returns the request type chosen by the root element, here DeclareIncident.
            var back = Assert.IsType<DeclareIncidentRequestType>(KleXmlConverter.Instance.Parse(document.OuterXml));
            Assert.Equal("REQ-1", back.RequestContext.RequestID);
            var staff = back.IncidentDeclaration.Company.Staff.Single();
            Assert.Equal("Muster", staff.Particulars.Lastname);
            // The social insurance number is read through Item, one choice of the identification
            // element.
            Assert.Equal("756.1234.5678.97", staff.Particulars.SocialInsuranceIdentification.Item);
            var registration = staff.UVGLAARegistration.Single();
            Assert.Equal("A1", registration.Items.Single());
            var incident = Assert.IsType<IncidentAccidentRegistrationType>(registration.Item);
            Assert.Equal(ItemChoiceType.AccidentDate, incident.IncidentDate.ItemElementName);
            Assert.Equal(new DateTime(2024, 3, 4), incident.IncidentDate.Item);
            // The summary's institution has both a customer and a contract identity, which come
            // back as these two choice names in that order.
            Assert.Equal(new[] { ItemsChoiceType.CustomerIdentity, ItemsChoiceType.Contract },
                         back.IncidentDeclaration.Company.Institutions.UVGLAA.Single().ItemsElementName);

            // An institution without its customer identity is sent with its domain.
            var withoutIdentity = Assert.Single(institutions);
            // The change is made on the object in the list, so it reaches the second ToDTO call
            // below.
            withoutIdentity.CustomerIdentity = null;
            var domainOnly = KleXmlConverter.Instance.ToXmlDocument(declaration.ToDTO(Guid.NewGuid(), company, accessors.Workplaces.GetAllCurrent(),
                person, institutions, institutions, person.GetInstitutionRefs(), "quanotra"));
            domainOnly.Validate(KleXmlSchemas.Get());
            var sentInstitution = ((DeclareIncidentRequestType)KleXmlConverter.Instance.Parse(domainOnly.OuterXml)).IncidentDeclaration.Company.Institutions.UVGLAA.Single();
            // Without a customer identity the institution's items hold only its domain, UVGLAA,
            // and the document is still valid.
            Assert.Equal(DomainType.UVGLAA, Assert.Single(sentInstitution.Items));

            // An element the schemas do not know makes the document invalid.
            var stray = document.CreateElement("Stray", Ns.ServiceTypes);
            document.DocumentElement.AppendChild(stray);
            // The extra element sits in the service types namespace under the root, where the
            // schemas allow no such element.
            Assert.Throws<XmlSchemaValidationException>(() => document.Validate(KleXmlSchemas.Get()));
        }
    }
}
