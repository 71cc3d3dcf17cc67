// Kle.Xsd.V1: the KLE 2018-09-01 message classes the program builds and reads, in the form of
// generated XmlSerializer classes (element names, namespaces, choices, *Specified flags).
using System;
using System.Xml.Serialization;

namespace Kle.Xsd.V1
{
    /// <summary>
    /// The four KLE target namespaces (the ones KleXmlConverter declares).
    /// </summary>
    public static class Ns
    {
        /// <summary>
        /// A class's XmlType namespace also sets the namespace of the child elements it declares,
        /// so a Container-namespace class writes even its IncidentDeclaration-typed children in the
        /// Container namespace.
        /// </summary>
        public const string Common = "http://www.swissdec.ch/schema/common/20180901/Common";
        public const string IncidentDeclaration = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration";
        public const string Container = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer";
        public const string ServiceTypes = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes";
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AbsenceType
    {
        /// <summary>
        /// Hours is a decimal with no Specified flag, so it is always written, 0 when unset; Period
        /// carries the from and until dates.
        /// </summary>
        [XmlElement("Hours")]
        public decimal Hours { get; set; }
        [XmlElement("Period")]
        public TimePeriodType Period { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AbsencesType
    {
        /// <summary>
        /// One Absence element per array entry; a null or empty array writes none.
        /// </summary>
        [XmlElement("Absence")]
        public AbsenceType[] Absence { get; set; }
        /// <summary>
        /// Written as xs:dateTime with a zone suffix that follows DateTime.Kind; with no Specified
        /// flag, an unset value goes out as DateTime.MinValue, and the same holds for every
        /// Creation member below.
        /// </summary>
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// A string, so null leaves the element out; the same holds for each StoryID and every
        /// other string member in these classes.
        /// </summary>
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AccidentAtLeisureType
    {
        /// <summary>
        /// Both members are value types without Specified flags, so both are always written; an
        /// unset activity comes out as sport.
        /// </summary>
        [XmlElement("ActivityAtTimeOfAccident")]
        public ActivityAtTimeOfAccidentType ActivityAtTimeOfAccident { get; set; }
        /// <summary>
        /// DataType date writes only the date part and drops the time of day; every member marked
        /// this way behaves the same.
        /// </summary>
        [XmlElement("LastWorkingDay", DataType = "date")]
        public DateTime LastWorkingDay { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AccidentAtWorkType
    {
        [XmlElement("InvolvedObjects")]
        public string InvolvedObjects { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AccidentDescriptionType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Always written, and Yes when unset, because YesNoUnknownType starts with Yes and there
        /// is no Specified flag.
        /// </summary>
        [XmlElement("ExistInvolvedPersons")]
        public YesNoUnknownType ExistInvolvedPersons { get; set; }
        /// <summary>
        /// Whether this goes out as a Date or a DateTime element is decided by
        /// StoryIncidentDateTimeType.ItemElementName.
        /// </summary>
        [XmlElement("IncidentDate")]
        public StoryIncidentDateTimeType IncidentDate { get; set; }
        [XmlElement("IncidentDescription")]
        public string IncidentDescription { get; set; }
        [XmlElement("IncidentScene")]
        public string IncidentScene { get; set; }
        /// <summary>
        /// Each injured part becomes its own Injury element, in array order.
        /// </summary>
        [XmlElement("Injury")]
        public InjuredPartOfBodyType[] Injury { get; set; }
        /// <summary>
        /// The runtime type of Item picks the element: ClassOfInsuranceType writes Accident,
        /// CaseOfDeathType CaseOfDeath, EmptyType OccupationalDisease and StoryRelapseType Relapse.
        /// Each type appears only once, so no choice identifier is needed; any other type fails to
        /// serialize.
        /// </summary>
        [XmlElement("Accident", typeof(ClassOfInsuranceType))]
        [XmlElement("CaseOfDeath", typeof(CaseOfDeathType))]
        [XmlElement("OccupationalDisease", typeof(EmptyType))]
        [XmlElement("Relapse", typeof(StoryRelapseType))]
        public object Item { get; set; }
        /// <summary>
        /// Like ExistInvolvedPersons, always written and Yes by default.
        /// </summary>
        [XmlElement("PoliceReportExists")]
        public YesNoUnknownType PoliceReportExists { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AccidentRegistrationType
    {
        /// <summary>
        /// EmptyType members act as flags: a non-null value writes an empty element and null writes
        /// nothing.
        /// </summary>
        [XmlElement("CaseOfIncapacitiesToWork")]
        public EmptyType CaseOfIncapacitiesToWork { get; set; }
        [XmlElement("CompanyCaseID")]
        public string CompanyCaseID { get; set; }
        /// <summary>
        /// IncidentAccidentRegistrationType writes Incident and RelapseAccidentRegistrationType
        /// writes Relapse.
        /// </summary>
        [XmlElement("Incident", typeof(IncidentAccidentRegistrationType))]
        [XmlElement("Relapse", typeof(RelapseAccidentRegistrationType))]
        public object Item { get; set; }
        /// <summary>
        /// Entries are named by runtime type, in array order: each string becomes an InsuranceCode
        /// element carrying that text, each EmptyType an empty NoInsuranceCode element.
        /// </summary>
        [XmlElement("InsuranceCode", typeof(string))]
        [XmlElement("NoInsuranceCode", typeof(EmptyType))]
        public object[] Items { get; set; }
        /// <summary>
        /// The same flag pattern as CaseOfIncapacitiesToWork.
        /// </summary>
        [XmlElement("TestCase")]
        public EmptyType TestCase { get; set; }
        /// <summary>
        /// Plain string attributes, left out when null.
        /// </summary>
        [XmlAttribute]
        public string incidentCaseIDMapRef { get; set; }
        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AdditionsPersonType
    {
        [XmlElement("Contract")]
        public ContractType Contract { get; set; }
        /// <summary>
        /// Written only when ContractDissolveFromSpecified is true, and reading the element sets
        /// that flag; without the flag the date stays out even when assigned.
        /// </summary>
        [XmlElement("ContractDissolveFrom", DataType = "date")]
        public DateTime ContractDissolveFrom { get; set; }
        [XmlIgnore] public bool ContractDissolveFromSpecified { get; set; }
        /// <summary>
        /// The same Specified pattern as ContractDissolveFrom.
        /// </summary>
        [XmlElement("ContractFixedUntil", DataType = "date")]
        public DateTime ContractFixedUntil { get; set; }
        [XmlIgnore] public bool ContractFixedUntilSpecified { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("JobTitle")]
        public string JobTitle { get; set; }
        /// <summary>
        /// Always written; an unset Position is highestCadre, the first member, not noCadre.
        /// </summary>
        [XmlElement("Position")]
        public PositionType Position { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        /// <summary>
        /// The canton, category and municipality in TaxAtSource have no Specified flags and are
        /// therefore always written once TaxAtSource is set.
        /// </summary>
        [XmlElement("TaxAtSource")]
        public TaxAtSourceType TaxAtSource { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class AddressExtensionType
    {
        /// <summary>
        /// Canton and MunicipalityID are optional here through their Specified flags, unlike
        /// ParticularsType, where MunicipalityID is always written.
        /// </summary>
        [XmlElement("Canton")]
        public CantonAddressType Canton { get; set; }
        [XmlIgnore] public bool CantonSpecified { get; set; }
        [XmlElement("City")]
        public string City { get; set; }
        [XmlElement("ComplementaryLine")]
        public string ComplementaryLine { get; set; }
        [XmlElement("Country")]
        public string Country { get; set; }
        [XmlElement("Locality")]
        public string Locality { get; set; }
        [XmlElement("MunicipalityID")]
        public int MunicipalityID { get; set; }
        [XmlIgnore] public bool MunicipalityIDSpecified { get; set; }
        [XmlElement("Postbox")]
        public string Postbox { get; set; }
        [XmlElement("Street")]
        public string Street { get; set; }
        /// <summary>
        /// The element name ZIP-Code contains a hyphen, so the C# name drops it and XmlElement
        /// restores it.
        /// </summary>
        [XmlElement("ZIP-Code")]
        public string ZIPCode { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class AddressType
    {
        /// <summary>
        /// Seven string parts, each left out when null; the same fields as AddressExtensionType
        /// without Canton and MunicipalityID.
        /// </summary>
        [XmlElement("City")]
        public string City { get; set; }
        [XmlElement("ComplementaryLine")]
        public string ComplementaryLine { get; set; }
        [XmlElement("Country")]
        public string Country { get; set; }
        [XmlElement("Locality")]
        public string Locality { get; set; }
        [XmlElement("Postbox")]
        public string Postbox { get; set; }
        [XmlElement("Street")]
        public string Street { get; set; }
        [XmlElement("ZIP-Code")]
        public string ZIPCode { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class AddresseeType
    {
        /// <summary>
        /// In the Container namespace; each array writes one element per ControlsType, under the
        /// hyphenated domain name that XmlElement gives it.
        /// </summary>
        [XmlElement("KTG-AMC")]
        public ControlsType[] KTGAMC { get; set; }
        [XmlElement("KU-AC")]
        public ControlsType[] KUAC { get; set; }
        [XmlElement("UVG-LAA")]
        public ControlsType[] UVGLAA { get; set; }
        [XmlElement("UVGZ-LAAC")]
        public ControlsType[] UVGZLAAC { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AgreementType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Item picks its element by runtime type: EmptyType writes NoOtherInsurance, a string
        /// OtherInsurance, and an OtherInsurancePredefinedType value OtherInsurancePredefined, so
        /// OtherInsurancePredefinedType.IVAI comes out as IV-AI.
        /// </summary>
        [XmlElement("NoOtherInsurance", typeof(EmptyType))]
        [XmlElement("OtherInsurance", typeof(string))]
        [XmlElement("OtherInsurancePredefined", typeof(OtherInsurancePredefinedType))]
        public object Item { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnnualSalaryType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Items mixes eight element kinds, each tied to a distinct runtime type, so no choice
        /// array is needed: new object[] { 85000m, new EmptyType() } writes AnnualSalaryTotal 85000
        /// and then NoIncapacityToWork. A DateTime entry becomes ContractValidAsOf with its date
        /// only.
        /// </summary>
        [XmlElement("AnnualSalaryTotal", typeof(decimal))]
        [XmlElement("ContractValidAsOf", typeof(DateTime), DataType = "date")]
        [XmlElement("IncidentMonth", typeof(string))]
        [XmlElement("Past", typeof(MonthSalaryType))]
        [XmlElement("Present", typeof(KindOfSalariesTimedType))]
        [XmlElement("Statistic", typeof(SalaryBasesType))]
        [XmlElement("ManualAdditions", typeof(KindOfSalaryType))]
        [XmlElement("NoIncapacityToWork", typeof(EmptyType))]
        public object[] Items { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerBooleanType
    {
        /// <summary>
        /// Default and Value are written only when their Specified flags are true, so a false
        /// answer can be sent apart from no answer.
        /// </summary>
        [XmlElement("Default")]
        public bool Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlElement("Value")]
        public bool Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerDateTimeType
    {
        /// <summary>
        /// DataType date writes only the date part of both values; each is sent only when its
        /// Specified flag is true.
        /// </summary>
        [XmlElement("Default", DataType = "date")]
        public DateTime Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlElement("Value", DataType = "date")]
        public DateTime Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerDateType
    {
        /// <summary>
        /// The same layout as AnswerDateTimeType: date-only values gated by Specified flags.
        /// </summary>
        [XmlElement("Default", DataType = "date")]
        public DateTime Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlElement("Value", DataType = "date")]
        public DateTime Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerDoubleType
    {
        /// <summary>
        /// double values, each written only when its Specified flag is true.
        /// </summary>
        [XmlElement("Default")]
        public double Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlElement("Value")]
        public double Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerIntegerType
    {
        /// <summary>
        /// Kept as strings with no Specified flags: null leaves an element out, and the text passes
        /// through unparsed, so no C# integer range limits it.
        /// </summary>
        [XmlElement("Default")]
        public string Default { get; set; }
        [XmlElement("Value")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerStringType
    {
        [XmlElement("Default")]
        public string Default { get; set; }
        [XmlElement("Value")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AnswerYesNoUnknownType
    {
        /// <summary>
        /// Without DefaultSpecified or ValueSpecified set, the matching element stays out even
        /// though the property itself holds Yes by default.
        /// </summary>
        [XmlElement("Default")]
        public YesNoUnknownType Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlElement("Value")]
        public YesNoUnknownType Value { get; set; }
        [XmlIgnore] public bool ValueSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AttachmentType
    {
        /// <summary>
        /// Always written; an unset ContentType is application/pdf, the first member.
        /// </summary>
        [XmlElement("ContentType")]
        public ContentTypeType ContentType { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// A byte[] is written as base64 text; null leaves Data out.
        /// </summary>
        [XmlElement("Data")]
        public byte[] Data { get; set; }
        [XmlElement("Filename")]
        public string Filename { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AwaitPartControlType
    {
        /// <summary>
        /// Always written, date only; an unset value is the date of DateTime.MinValue.
        /// </summary>
        [XmlElement("ExpirationDate", DataType = "date")]
        public DateTime ExpirationDate { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class AwaitPartType
    {
        /// <summary>
        /// One optional child per story kind, each left out when null; the element names match the
        /// story elements of IncidentStoriesRequestType.
        /// </summary>
        [XmlElement("IncapacitiesToWork")]
        public AwaitPartControlType IncapacitiesToWork { get; set; }
        [XmlElement("TakeWorkUpFully")]
        public AwaitPartControlType TakeWorkUpFully { get; set; }
        [XmlElement("Treatments")]
        public AwaitPartControlType Treatments { get; set; }
        [XmlElement("Agreement")]
        public AwaitPartControlType Agreement { get; set; }
        [XmlElement("AnnualSalary")]
        public AwaitPartControlType AnnualSalary { get; set; }
        [XmlElement("Payment")]
        public AwaitPartControlType Payment { get; set; }
        [XmlElement("AdditionsPerson")]
        public AwaitPartControlType AdditionsPerson { get; set; }
        [XmlElement("Absences")]
        public AwaitPartControlType Absences { get; set; }
        [XmlElement("SpecialCode")]
        public AwaitPartControlType SpecialCode { get; set; }
        [XmlElement("AccidentDescription")]
        public AwaitPartControlType AccidentDescription { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class BalanceType
    {
        /// <summary>
        /// Both elements carry a decimal, so ItemElementName says which one is written: Item 120m
        /// with FavourInstitution writes FavourInstitution 120. Left unset, the name is
        /// FavourCompany, the first member of the enum.
        /// </summary>
        [XmlElement("FavourCompany", typeof(decimal))]
        [XmlElement("FavourInstitution", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        /// <summary>
        /// XmlIgnore keeps the selector itself out of the XML; reading sets it to the element
        /// found.
        /// </summary>
        [XmlIgnore] public ItemChoiceType5 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class BooleanStoryType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        /// <summary>
        /// Always written; false when unset.
        /// </summary>
        [XmlElement("Valid")]
        public bool Valid { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CaseOfDeathType
    {
        [XmlElement("ClassOfInsurance")]
        public ClassOfInsuranceType ClassOfInsurance { get; set; }
        [XmlElement("DateOfDeath", DataType = "date")]
        public DateTime DateOfDeath { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ChangeIdentitiesType
    {
        /// <summary>
        /// Old and New identities of company and institution; ValidAsOf has no Specified flag and
        /// is always written.
        /// </summary>
        [XmlElement("Company")]
        public CompanyIdentitiesType Company { get; set; }
        [XmlElement("Institution")]
        public InstitutionIdentitiesType Institution { get; set; }
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class CivilStatusAndDateType
    {
        /// <summary>
        /// Status is always written; ValidAsOf only when ValidAsOfSpecified is true.
        /// </summary>
        [XmlElement("Status")]
        public CivilStatusType Status { get; set; }
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
        [XmlIgnore] public bool ValidAsOfSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ClassOfInsuranceType
    {
        /// <summary>
        /// AccidentAtLeisureType writes AccidentAtLeisure and AccidentAtWorkType writes
        /// AccidentAtWork; null writes neither.
        /// </summary>
        [XmlElement("AccidentAtLeisure", typeof(AccidentAtLeisureType))]
        [XmlElement("AccidentAtWork", typeof(AccidentAtWorkType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CompanyDescriptionType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("Delegate")]
        public DelegateType Delegate { get; set; }
        [XmlElement("Name")]
        public CompanyNameType Name { get; set; }
        [XmlElement("Owner")]
        public CompanyOwnerType Owner { get; set; }
        /// <summary>
        /// UID-BFS holds either a number text or an unknown marker, chosen through
        /// UIDBFSUnknownType.Item.
        /// </summary>
        [XmlElement("UID-BFS")]
        public UIDBFSUnknownType UIDBFS { get; set; }
        /// <summary>
        /// Each WorkplaceType becomes its own Workplace element.
        /// </summary>
        [XmlElement("Workplace")]
        public WorkplaceType[] Workplace { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CompanyIdentitiesType
    {
        [XmlElement("New")]
        public CompanyUIDType New { get; set; }
        [XmlElement("Old")]
        public CompanyUIDType Old { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class CompanyNameType
    {
        /// <summary>
        /// Each string in the array becomes its own ComplementaryLine element.
        /// </summary>
        [XmlElement("ComplementaryLine")]
        public string[] ComplementaryLine { get; set; }
        [XmlElement("HR-RC-Name")]
        public string HRRCName { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class CompanyOwnerType
    {
        [XmlElement("Firstname")]
        public string Firstname { get; set; }
        [XmlElement("Lastname")]
        public string Lastname { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class CompanyType
    {
        /// <summary>
        /// CompanyType is in the Container namespace, so its CompanyDescription, Institutions and
        /// Staff elements are written there, while the children inside follow the namespaces of
        /// their own types.
        /// </summary>
        [XmlElement("CompanyDescription")]
        public CompanyDescriptionType CompanyDescription { get; set; }
        [XmlElement("Institutions")]
        public CustomerIdentificationType Institutions { get; set; }
        /// <summary>
        /// One Staff element per person in the array.
        /// </summary>
        [XmlElement("Staff")]
        public PersonIncidentType[] Staff { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class CompanyUIDType
    {
        /// <summary>
        /// Delegate-UID-BFS is plain text, while UID-BFS allows the unknown alternative through
        /// UIDBFSUnknownType.
        /// </summary>
        [XmlElement("Delegate-UID-BFS")]
        public string DelegateUIDBFS { get; set; }
        [XmlElement("UID-BFS")]
        public UIDBFSUnknownType UIDBFS { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CompanyWorkingTimeType
    {
        /// <summary>
        /// A decimal writes WeeklyHours, a string WeeklyLessons, and a WeeklyHoursAndLessonsType
        /// both together.
        /// </summary>
        [XmlElement("WeeklyHours", typeof(decimal))]
        [XmlElement("WeeklyLessons", typeof(string))]
        [XmlElement("WeeklyHoursAndLessons", typeof(WeeklyHoursAndLessonsType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ContactInstitutionType
    {
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ContractIndemnificationType
    {
        [XmlElement("ContractIdentity")]
        public string ContractIdentity { get; set; }
        /// <summary>
        /// One InsuranceCode element per string.
        /// </summary>
        [XmlElement("InsuranceCode")]
        public string[] InsuranceCode { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ContractType
    {
        [XmlElement("KindOf")]
        public EmploymentContractType KindOf { get; set; }
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class ControlsType
    {
        /// <summary>
        /// A bool with no Specified flag: always written, false when unset.
        /// </summary>
        [XmlElement("ProcessByDistributor")]
        public bool ProcessByDistributor { get; set; }
        /// <summary>
        /// The attribute is left out when null.
        /// </summary>
        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CoveredDailyAllowanceType
    {
        /// <summary>
        /// Allowance is always written; ValidAsOf only when ValidAsOfSpecified is true.
        /// </summary>
        [XmlElement("Allowance")]
        public decimal Allowance { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("Description")]
        public string Description { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
        [XmlIgnore] public bool ValidAsOfSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CredentialsType
    {
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class CrossChannelLinkType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// CredentialsType has no members, so a non-null value writes an empty Credentials element.
        /// </summary>
        [XmlElement("Credentials")]
        public CredentialsType Credentials { get; set; }
        [XmlElement("Link")]
        public LinkType Link { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class CustomerIdentificationType
    {
        /// <summary>
        /// KTG-AMC entries use InstitutionIllnessType, with contract and customer as separate
        /// elements; the other three domains use InstitutionType, whose Items choice holds them.
        /// </summary>
        [XmlElement("KTG-AMC")]
        public InstitutionIllnessType[] KTGAMC { get; set; }
        [XmlElement("KU-AC")]
        public InstitutionType[] KUAC { get; set; }
        [XmlElement("UVG-LAA")]
        public InstitutionType[] UVGLAA { get; set; }
        [XmlElement("UVGZ-LAAC")]
        public InstitutionType[] UVGZLAAC { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("DeclareIncident", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public partial class DeclareIncidentRequestType
    {
        /// <summary>
        /// Root DeclareIncident in ServiceTypes; the IncidentDeclaration, Job and RequestContext
        /// elements are in ServiceTypes too, while their contents follow the Container and Common
        /// namespaces of their types.
        /// </summary>
        [XmlElement("IncidentDeclaration")]
        public IncidentDeclarationType IncidentDeclaration { get; set; }
        [XmlElement("Job")]
        public JobType Job { get; set; }
        [XmlElement("RequestContext")]
        public RequestContextType RequestContext { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("DeclareIncidentResponse", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public partial class DeclareIncidentResponseType
    {
        /// <summary>
        /// Root of the reply; the outcome is nested under Plausible and JobState, one array per
        /// domain.
        /// </summary>
        [XmlElement("Plausible")]
        public PlausibleType Plausible { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class DelegateType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("Name")]
        public CompanyNameType Name { get; set; }
        [XmlElement("Owner")]
        public CompanyOwnerType Owner { get; set; }
        /// <summary>
        /// Here UID-BFS is a plain string, not the UIDBFSUnknownType choice that
        /// CompanyDescriptionType uses.
        /// </summary>
        [XmlElement("UID-BFS")]
        public string UIDBFS { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class DialogMessageType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("Description")]
        public string Description { get; set; }
        /// <summary>
        /// Paragraph and Section each write one element per array entry.
        /// </summary>
        [XmlElement("Paragraph")]
        public ParagraphType[] Paragraph { get; set; }
        /// <summary>
        /// Holds a request or a response ID, chosen through PreviousType.ItemElementName.
        /// </summary>
        [XmlElement("Previous")]
        public PreviousType Previous { get; set; }
        [XmlElement("Section")]
        public SectionType[] Section { get; set; }
        [XmlElement("StandardDialogID")]
        public string StandardDialogID { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        [XmlElement("Title")]
        public string Title { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ESRType
    {
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class EmptyType
    {
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class ErrorResponseType
    {
        [XmlElement("FaultInformation")]
        public FaultInformationType FaultInformation { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class FaultContextType
    {
        [XmlElement("RequestID")]
        public string RequestID { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class FaultInformationType
    {
        [XmlElement("FaultContext")]
        public FaultContextType FaultContext { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class FaultStateType
    {
        /// <summary>
        /// Notifications are grouped under the element names Error, Warning and Info, apart from
        /// each entry's own QualityLevel.
        /// </summary>
        [XmlElement("Code")]
        public string Code { get; set; }
        [XmlElement("Error")]
        public NotificationType[] Error { get; set; }
        [XmlElement("Warning")]
        public NotificationType[] Warning { get; set; }
        [XmlElement("Info")]
        public NotificationType[] Info { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class FavourCompanyType
    {
        /// <summary>
        /// Payment is always written; PaymentThird only when PaymentThirdSpecified is true.
        /// </summary>
        [XmlElement("Payment")]
        public decimal Payment { get; set; }
        [XmlElement("PaymentThird")]
        public decimal PaymentThird { get; set; }
        [XmlIgnore] public bool PaymentThirdSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class FavourInstitutionType
    {
        /// <summary>
        /// Repayment is always written; RepaymentThird only when RepaymentThirdSpecified is true.
        /// </summary>
        [XmlElement("Repayment")]
        public decimal Repayment { get; set; }
        [XmlElement("RepaymentThird")]
        public decimal RepaymentThird { get; set; }
        [XmlIgnore] public bool RepaymentThirdSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class GeneralIncidentDeclarationDescriptionType
    {
        /// <summary>
        /// Written as xs:dateTime, including the time of day, with no Specified flag.
        /// </summary>
        [XmlElement("CreationDate")]
        public DateTime CreationDate { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class HourlyPayType
    {
        /// <summary>
        /// Earnings13th and VacationAndPublicHolidayCompensation are optional through Specified
        /// flags; HourlySalary is always written.
        /// </summary>
        [XmlElement("Earnings13th")]
        public decimal Earnings13th { get; set; }
        [XmlIgnore] public bool Earnings13thSpecified { get; set; }
        [XmlElement("HourlySalary")]
        public decimal HourlySalary { get; set; }
        [XmlElement("VacationAndPublicHolidayCompensation")]
        public decimal VacationAndPublicHolidayCompensation { get; set; }
        [XmlIgnore] public bool VacationAndPublicHolidayCompensationSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IllnessRegistrationType
    {
        [XmlElement("CompanyCaseID")]
        public string CompanyCaseID { get; set; }
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
        /// <summary>
        /// One InsuranceCode element per string.
        /// </summary>
        [XmlElement("InsuranceCode")]
        public string[] InsuranceCode { get; set; }
        /// <summary>
        /// Both choices are dates, so ItemElementName decides the name; left unset it is
        /// BeginIncapacitiesToWork, the first member of ItemChoiceType1.
        /// </summary>
        [XmlElement("BeginIncapacitiesToWork", typeof(DateTime), DataType = "date")]
        [XmlElement("DateOfBirth", typeof(DateTime), DataType = "date")]
        [XmlChoiceIdentifier("ItemElementName")]
        public DateTime Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
        /// <summary>
        /// TestCase is a flag: a non-null value writes an empty element.
        /// </summary>
        [XmlElement("TestCase")]
        public EmptyType TestCase { get; set; }
        [XmlAttribute]
        public string incidentCaseIDMapRef { get; set; }
        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IncapacitiesToWorkType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// IncapacityToWorkType entries write IncapacityToWork and EmptyType entries
        /// NoIncapacityToWork, in array order.
        /// </summary>
        [XmlElement("IncapacityToWork", typeof(IncapacityToWorkType))]
        [XmlElement("NoIncapacityToWork", typeof(EmptyType))]
        public object[] Items { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IncapacityToWorkType
    {
        [XmlElement("EffectiveFrom", DataType = "date")]
        public DateTime EffectiveFrom { get; set; }
        /// <summary>
        /// Percentage is always written, 0 when unset.
        /// </summary>
        [XmlElement("Percentage")]
        public decimal Percentage { get; set; }
        /// <summary>
        /// ValidToType holds the end as a list of dates or an Unknown marker.
        /// </summary>
        [XmlElement("Valid")]
        public ValidToType Valid { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IncidentAccidentRegistrationType
    {
        [XmlElement("IncidentDate")]
        public RegistrationIncidentDateType IncidentDate { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IncidentCaseIDType
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class IncidentContextRequestType
    {
        [XmlElement("CompanyCaseID")]
        public string CompanyCaseID { get; set; }
        [XmlElement("IncidentCaseID")]
        public IncidentCaseIDType IncidentCaseID { get; set; }
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
        /// <summary>
        /// StateType writes both Coverage and Process whenever ReceivedState is set.
        /// </summary>
        [XmlElement("ReceivedState")]
        public StateType ReceivedState { get; set; }
        /// <summary>
        /// One ReceivedStoryIDs element per string.
        /// </summary>
        [XmlElement("ReceivedStoryIDs")]
        public string[] ReceivedStoryIDs { get; set; }
        [XmlElement("TestCase")]
        public EmptyType TestCase { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class IncidentContextResponseType
    {
        [XmlElement("ReceivedStoryIDs")]
        public string[] ReceivedStoryIDs { get; set; }
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
        [XmlElement("CompanyCaseID")]
        public string CompanyCaseID { get; set; }
        /// <summary>
        /// Errors reuse the Common NotificationType, one Error element each.
        /// </summary>
        [XmlElement("Error")]
        public NotificationType[] Error { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("IncidentDeclarationFault", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public partial class IncidentDeclarationFaultType
    {
        /// <summary>
        /// Root IncidentDeclarationFault in ServiceTypes; FaultState lists Error, Warning and Info
        /// notifications.
        /// </summary>
        [XmlElement("FaultState")]
        public FaultStateType FaultState { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class IncidentDeclarationType
    {
        [XmlElement("Company")]
        public CompanyType Company { get; set; }
        [XmlElement("GeneralIncidentDeclarationDescription")]
        public GeneralIncidentDeclarationDescriptionType GeneralIncidentDeclarationDescription { get; set; }
        /// <summary>
        /// A decimal attribute with no Specified flag: always written, 0 when unset.
        /// </summary>
        [XmlAttribute]
        public decimal schemaVersion { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IncidentForCompanyClosedType
    {
        /// <summary>
        /// EmptyType writes an empty Normal element; a string writes Cancel with that text.
        /// </summary>
        [XmlElement("Normal", typeof(EmptyType))]
        [XmlElement("Cancel", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class IncidentStateType
    {
        [XmlElement("Staff")]
        public StaffResponseType[] Staff { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class IncidentStoriesRequestType
    {
        /// <summary>
        /// Each story kind is an optional child left out when null; only DialogMessage and
        /// Attachment repeat.
        /// </summary>
        [XmlElement("IncapacitiesToWork")]
        public IncapacitiesToWorkType IncapacitiesToWork { get; set; }
        [XmlElement("TakeWorkUpFully")]
        public TakeWorkUpFullyType TakeWorkUpFully { get; set; }
        [XmlElement("Treatments")]
        public TreatmentsType Treatments { get; set; }
        [XmlElement("Agreement")]
        public AgreementType Agreement { get; set; }
        [XmlElement("AnnualSalary")]
        public AnnualSalaryType AnnualSalary { get; set; }
        [XmlElement("Payment")]
        public PaymentType Payment { get; set; }
        [XmlElement("AdditionsPerson")]
        public AdditionsPersonType AdditionsPerson { get; set; }
        [XmlElement("Absences")]
        public AbsencesType Absences { get; set; }
        [XmlElement("SpecialCode")]
        public SpecialCodeType SpecialCode { get; set; }
        [XmlElement("AccidentDescription")]
        public AccidentDescriptionType AccidentDescription { get; set; }
        [XmlElement("SalaryRaise")]
        public SalaryRaiseType SalaryRaise { get; set; }
        [XmlElement("PersonMutated")]
        public PersonMutatedType PersonMutated { get; set; }
        [XmlElement("SpecialCoverage")]
        public SpecialCoverageType SpecialCoverage { get; set; }
        /// <summary>
        /// OtherEmployers and ShortTimeWork share BooleanStoryType and are told apart only by
        /// element name.
        /// </summary>
        [XmlElement("OtherEmployers")]
        public BooleanStoryType OtherEmployers { get; set; }
        [XmlElement("ShortTimeWork")]
        public BooleanStoryType ShortTimeWork { get; set; }
        [XmlElement("DialogMessage")]
        public DialogMessageType[] DialogMessage { get; set; }
        [XmlElement("Attachment")]
        public AttachmentType[] Attachment { get; set; }
        [XmlElement("ProcessCtrl")]
        public ProcessCtrlRequestType ProcessCtrl { get; set; }
        [XmlElement("IncidentContext")]
        public IncidentContextRequestType IncidentContext { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class IncidentStoriesResponseType
    {
        [XmlElement("State")]
        public StateType State { get; set; }
        [XmlElement("IncidentContext")]
        public IncidentContextResponseType IncidentContext { get; set; }
        [XmlElement("CoveredDailyAllowance")]
        public CoveredDailyAllowanceType CoveredDailyAllowance { get; set; }
        /// <summary>
        /// CrossChannelLink, DialogMessage, Repayment and Settlement repeat once per array entry;
        /// the other children are single and optional.
        /// </summary>
        [XmlElement("CrossChannelLink")]
        public CrossChannelLinkType[] CrossChannelLink { get; set; }
        [XmlElement("DialogMessage")]
        public DialogMessageType[] DialogMessage { get; set; }
        [XmlElement("ProcessCtrl")]
        public ProcessCtrlResponseType ProcessCtrl { get; set; }
        [XmlElement("Repayment")]
        public RepaymentType[] Repayment { get; set; }
        [XmlElement("Settlement")]
        public SettlementType[] Settlement { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IndemnificationCorrectionType
    {
        /// <summary>
        /// LinkToOldIndemnificationType has no members, so a non-null value writes an empty
        /// element.
        /// </summary>
        [XmlElement("LinkToOldIndemnification")]
        public LinkToOldIndemnificationType LinkToOldIndemnification { get; set; }
        /// <summary>
        /// Old and New carry full indemnifications side by side.
        /// </summary>
        [XmlElement("New")]
        public IndemnificationType New { get; set; }
        [XmlElement("Old")]
        public IndemnificationType Old { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IndemnificationType
    {
        [XmlElement("Balance")]
        public BalanceType Balance { get; set; }
        [XmlElement("Comment")]
        public NotificationType[] Comment { get; set; }
        [XmlElement("Contract")]
        public ContractIndemnificationType[] Contract { get; set; }
        /// <summary>
        /// Every numeric member here has a Specified flag, so none is written unless its flag is
        /// true.
        /// </summary>
        [XmlElement("CoveringDays")]
        public decimal CoveringDays { get; set; }
        [XmlIgnore] public bool CoveringDaysSpecified { get; set; }
        [XmlElement("EffectiveDailyAllowance")]
        public decimal EffectiveDailyAllowance { get; set; }
        [XmlIgnore] public bool EffectiveDailyAllowanceSpecified { get; set; }
        [XmlElement("IncapacityToWork")]
        public decimal IncapacityToWork { get; set; }
        [XmlIgnore] public bool IncapacityToWorkSpecified { get; set; }
        [XmlElement("IndemnificationID")]
        public string IndemnificationID { get; set; }
        [XmlElement("Period")]
        public TimePeriodType Period { get; set; }
        [XmlElement("ProductCategory")]
        public string ProductCategory { get; set; }
        /// <summary>
        /// short limits QuantityOfDays to the range up to 32767.
        /// </summary>
        [XmlElement("QuantityOfDays")]
        public short QuantityOfDays { get; set; }
        [XmlIgnore] public bool QuantityOfDaysSpecified { get; set; }
        [XmlElement("Reduction")]
        public ReductionType[] Reduction { get; set; }
        [XmlElement("WaitingDays")]
        public decimal WaitingDays { get; set; }
        [XmlIgnore] public bool WaitingDaysSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class IndemnificationsType
    {
        /// <summary>
        /// Correction and Normal each write one element per array entry.
        /// </summary>
        [XmlElement("Correction")]
        public IndemnificationCorrectionType[] Correction { get; set; }
        [XmlElement("Normal")]
        public IndemnificationType[] Normal { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class InjuredPartOfBodyType
    {
        /// <summary>
        /// A TypeOfInjuryType value writes TypeOfInjury, a string writes OtherTypeOfInjury.
        /// </summary>
        [XmlElement("TypeOfInjury", typeof(TypeOfInjuryType))]
        [XmlElement("OtherTypeOfInjury", typeof(string))]
        public object Item { get; set; }
        [XmlElement("PartOfBody")]
        public PartOfBodyType PartOfBody { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class InstitutionChangeType
    {
        [XmlElement("ContractIdentity")]
        public string ContractIdentity { get; set; }
        [XmlElement("CustomerIdentity")]
        public string CustomerIdentity { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class InstitutionIdentificationType
    {
        [XmlElement("ContractIdentity")]
        public string ContractIdentity { get; set; }
        [XmlElement("CustomerIdentity")]
        public string CustomerIdentity { get; set; }
        /// <summary>
        /// Always written; an unset Domain is UVGLAA and goes out as UVG-LAA.
        /// </summary>
        [XmlElement("Domain")]
        public DomainType Domain { get; set; }
        [XmlElement("InsuranceID")]
        public string InsuranceID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class InstitutionIdentitiesType
    {
        [XmlElement("New")]
        public InstitutionChangeType New { get; set; }
        [XmlElement("Old")]
        public InstitutionChangeType Old { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class InstitutionIllnessType
    {
        [XmlElement("ContractIdentity")]
        public string ContractIdentity { get; set; }
        [XmlElement("CustomerIdentity")]
        public string CustomerIdentity { get; set; }
        [XmlElement("InsuranceCompanyName")]
        public string InsuranceCompanyName { get; set; }
        [XmlElement("InsuranceID")]
        public string InsuranceID { get; set; }
        /// <summary>
        /// The attribute is left out when null.
        /// </summary>
        [XmlAttribute]
        public string institutionID { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class InstitutionType
    {
        [XmlElement("InsuranceCompanyName")]
        public string InsuranceCompanyName { get; set; }
        [XmlElement("InsuranceID")]
        public string InsuranceID { get; set; }
        /// <summary>
        /// Contract and CustomerIdentity are both strings, so ItemsElementName names each entry:
        /// Items {"C1", "K7", DomainType.KUAC} with names {Contract, CustomerIdentity, Domain}
        /// writes Contract C1, CustomerIdentity K7 and Domain KU-AC. Both arrays must have the same
        /// length.
        /// </summary>
        [XmlElement("Contract", typeof(string))]
        [XmlElement("CustomerIdentity", typeof(string))]
        [XmlElement("Domain", typeof(DomainType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }
        [XmlIgnore] public ItemsChoiceType[] ItemsElementName { get; set; }
        [XmlAttribute]
        public string institutionID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class InsuredSalaryPastType
    {
        /// <summary>
        /// HoursPerMonth is written only when HoursPerMonthSpecified is true; Total is always
        /// written.
        /// </summary>
        [XmlElement("HoursPerMonth")]
        public decimal HoursPerMonth { get; set; }
        [XmlIgnore] public bool HoursPerMonthSpecified { get; set; }
        [XmlElement("KindOfSalaries")]
        public KindOfSalaryType[] KindOfSalaries { get; set; }
        /// <summary>
        /// Month is a string and is written as given.
        /// </summary>
        [XmlElement("Month")]
        public string Month { get; set; }
        [XmlElement("Total")]
        public decimal Total { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class JobStateType
    {
        /// <summary>
        /// UVG-LAA, UVGZ-LAAC and KU-AC use WorkingStateType; KTG-AMC has its own
        /// KTGAMCWorkingStateType with its own incident state class.
        /// </summary>
        [XmlElement("UVG-LAA")]
        public WorkingStateType[] UVGLAA { get; set; }
        [XmlElement("UVGZ-LAAC")]
        public WorkingStateType[] UVGZLAAC { get; set; }
        [XmlElement("KU-AC")]
        public WorkingStateType[] KUAC { get; set; }
        [XmlElement("KTG-AMC")]
        public KTGAMCWorkingStateType[] KTGAMC { get; set; }
    }

    [XmlType(Namespace = Ns.Container)]
    public partial class JobType
    {
        [XmlElement("Addressees")]
        public AddresseeType Addressees { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class KTGAMCIncidentStateType
    {
        [XmlElement("Staff")]
        public StaffResponseType[] Staff { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class KTGAMCWorkingStateType
    {
        /// <summary>
        /// IncidentState or ErrorResponse, picked by the runtime type of Item.
        /// </summary>
        [XmlElement("IncidentState", typeof(KTGAMCIncidentStateType))]
        [XmlElement("ErrorResponse", typeof(ErrorResponseType))]
        public object Item { get; set; }
        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class KindOfSalariesTimedType
    {
        [XmlElement("Detail")]
        public KindOfSalaryTimedType[] Detail { get; set; }
        [XmlElement("HourlyPay")]
        public HourlyPayType HourlyPay { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class KindOfSalaryTimedType
    {
        /// <summary>
        /// Amount and StatisticCode are always written, StatisticCode as BasicWages when unset;
        /// Factor only when FactorSpecified is true.
        /// </summary>
        [XmlElement("Amount")]
        public decimal Amount { get; set; }
        [XmlElement("Factor")]
        public decimal Factor { get; set; }
        [XmlIgnore] public bool FactorSpecified { get; set; }
        [XmlElement("KindOfSalary")]
        public string KindOfSalary { get; set; }
        [XmlElement("StatisticCode")]
        public SalaryBaseCodeType StatisticCode { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class KindOfSalaryType
    {
        /// <summary>
        /// The same as KindOfSalaryTimedType without Factor.
        /// </summary>
        [XmlElement("Amount")]
        public decimal Amount { get; set; }
        [XmlElement("KindOfSalary")]
        public string KindOfSalary { get; set; }
        [XmlElement("StatisticCode")]
        public SalaryBaseCodeType StatisticCode { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class LinkToOldIndemnificationType
    {
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class LinkType
    {
        /// <summary>
        /// Always written, date only.
        /// </summary>
        [XmlElement("ExpiryDate", DataType = "date")]
        public DateTime ExpiryDate { get; set; }
        /// <summary>
        /// Url and WebServiceUri are both strings, so ItemElementName chooses between them; the
        /// default is Url.
        /// </summary>
        [XmlElement("Url", typeof(string))]
        [XmlElement("WebServiceUri", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType6 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class MonthSalaryType
    {
        [XmlElement("PastAnnualTotal")]
        public decimal PastAnnualTotal { get; set; }
        [XmlElement("Salary")]
        public InsuredSalaryPastType[] Salary { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class NameAndAddressType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("Name")]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class NotificationType
    {
        [XmlElement("Description")]
        public string Description { get; set; }
        [XmlElement("DescriptionCode")]
        public string DescriptionCode { get; set; }
        /// <summary>
        /// Always written; Info when unset.
        /// </summary>
        [XmlElement("QualityLevel")]
        public QualityLevelType QualityLevel { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class OldNewIDType
    {
        [XmlElement("New")]
        public string New { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ParagraphAnswerType
    {
        /// <summary>
        /// The runtime type picks one of seven answer elements; each class is distinct, so no
        /// choice identifier is needed.
        /// </summary>
        [XmlElement("Boolean", typeof(AnswerBooleanType))]
        [XmlElement("Date", typeof(AnswerDateType))]
        [XmlElement("DateTime", typeof(AnswerDateTimeType))]
        [XmlElement("Double", typeof(AnswerDoubleType))]
        [XmlElement("Integer", typeof(AnswerIntegerType))]
        [XmlElement("String", typeof(AnswerStringType))]
        [XmlElement("YesNoUnknown", typeof(AnswerYesNoUnknownType))]
        public object Item { get; set; }
        [XmlElement("Problem")]
        public string Problem { get; set; }
        /// <summary>
        /// Written only when optionalSpecified is true.
        /// </summary>
        [XmlAttribute]
        public EmptySimpleType optional { get; set; }
        [XmlIgnore] public bool optionalSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ParagraphType
    {
        /// <summary>
        /// A short ID, always written, 0 when unset.
        /// </summary>
        [XmlElement("ID")]
        public short ID { get; set; }
        /// <summary>
        /// ParagraphAnswerType writes Answer and ParagraphValueType writes Value.
        /// </summary>
        [XmlElement("Answer", typeof(ParagraphAnswerType))]
        [XmlElement("Value", typeof(ParagraphValueType))]
        public object Item { get; set; }
        [XmlElement("Label")]
        public string Label { get; set; }
        [XmlAttribute]
        public string sectionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ParagraphValueType
    {
        /// <summary>
        /// Date and DateTime both hold a DateTime, so ItemElementName tells them apart and sets the
        /// format: Date writes only the date, DateTime the full xs:dateTime. The name must also
        /// match Item's type, for example Integer with an int, or writing fails.
        /// </summary>
        [XmlElement("Boolean", typeof(bool))]
        [XmlElement("Date", typeof(DateTime), DataType = "date")]
        [XmlElement("DateTime", typeof(DateTime))]
        [XmlElement("Double", typeof(double))]
        [XmlElement("Integer", typeof(int))]
        [XmlElement("String", typeof(string))]
        [XmlElement("YesNoUnknown", typeof(YesNoUnknownType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType8 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PartOfBodyType
    {
        /// <summary>
        /// Entries write BodyPart, Position or BodyOrientedPart by their enum type, in array order:
        /// {BodyPartType.knee, PositionPartType.left} writes BodyPart knee and then Position left.
        /// </summary>
        [XmlElement("BodyPart", typeof(BodyPartType))]
        [XmlElement("Position", typeof(PositionPartType))]
        [XmlElement("BodyOrientedPart", typeof(BodyOrientedPartType))]
        public object[] Items { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ParticularsType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("CivilStatus")]
        public CivilStatusAndDateType CivilStatus { get; set; }
        /// <summary>
        /// Always written, date only.
        /// </summary>
        [XmlElement("DateOfBirth", DataType = "date")]
        public DateTime DateOfBirth { get; set; }
        [XmlElement("EmployeeNumber")]
        public string EmployeeNumber { get; set; }
        [XmlElement("Firstname")]
        public string Firstname { get; set; }
        [XmlElement("LanguageCode")]
        public LanguageCodeType LanguageCode { get; set; }
        [XmlElement("Lastname")]
        public string Lastname { get; set; }
        [XmlElement("MobilePhoneNumber")]
        public string MobilePhoneNumber { get; set; }
        /// <summary>
        /// MunicipalityID has no Specified flag here, so 0 is written when unset.
        /// </summary>
        [XmlElement("MunicipalityID")]
        public int MunicipalityID { get; set; }
        [XmlElement("Nationality")]
        public string Nationality { get; set; }
        [XmlElement("PhoneNumber")]
        public string PhoneNumber { get; set; }
        /// <summary>
        /// The only canton field here that takes CantonAndEXType and so allows EX; always written,
        /// AG when unset.
        /// </summary>
        [XmlElement("ResidenceCanton")]
        public CantonAndEXType ResidenceCanton { get; set; }
        /// <summary>
        /// Written only when ResidenceCategorySpecified is true.
        /// </summary>
        [XmlElement("ResidenceCategory")]
        public ResidenceCategoryType ResidenceCategory { get; set; }
        [XmlIgnore] public bool ResidenceCategorySpecified { get; set; }
        [XmlElement("Sex")]
        public SexType Sex { get; set; }
        /// <summary>
        /// Holds a number or the unknown marker through SocialInsuranceIdentificationType.
        /// </summary>
        [XmlElement("Social-InsuranceIdentification")]
        public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class PaymentAddressBaseType
    {
        [XmlElement("AccountOwner")]
        public string AccountOwner { get; set; }
        [XmlElement("AccountOwnerSpecialAddress")]
        public NameAndAddressType AccountOwnerSpecialAddress { get; set; }
        [XmlElement("FinancialInstitution")]
        public NameAndAddressType FinancialInstitution { get; set; }
        [XmlElement("IBAN")]
        public string IBAN { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PaymentAddressType
    {
        [XmlElement("AccountOwner")]
        public string AccountOwner { get; set; }
        [XmlElement("AccountOwnerSpecialAddress")]
        public NameAndAddressType AccountOwnerSpecialAddress { get; set; }
        [XmlElement("FinancialInstitution")]
        public NameAndAddressType FinancialInstitution { get; set; }
        [XmlElement("IBAN")]
        public string IBAN { get; set; }
        /// <summary>
        /// Repeats the four PaymentAddressBaseType fields as a separate class and adds ValidAsOf,
        /// always written and date only.
        /// </summary>
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PaymentType
    {
        /// <summary>
        /// Company uses the Common PaymentAddressBaseType and Person the IncidentDeclaration
        /// PaymentAddressType with its ValidAsOf.
        /// </summary>
        [XmlElement("Company")]
        public PaymentAddressBaseType Company { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("Person")]
        public PaymentAddressType Person { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PersonIncidentType
    {
        /// <summary>
        /// The element names carry hyphens, so the properties get a Registration suffix instead;
        /// KTG-AMC entries are IllnessRegistrationType and the other three domains use
        /// AccidentRegistrationType.
        /// </summary>
        [XmlElement("KTG-AMC")]
        public IllnessRegistrationType[] KTGAMCRegistration { get; set; }
        [XmlElement("KU-AC")]
        public AccidentRegistrationType[] KUACRegistration { get; set; }
        [XmlElement("Particulars")]
        public ParticularsType Particulars { get; set; }
        [XmlElement("UVG-LAA")]
        public AccidentRegistrationType[] UVGLAARegistration { get; set; }
        [XmlElement("UVGZ-LAAC")]
        public AccidentRegistrationType[] UVGZLAACRegistration { get; set; }
        [XmlElement("Work")]
        public WorkType Work { get; set; }
        /// <summary>
        /// The attribute is left out when null.
        /// </summary>
        [XmlAttribute]
        public string workplaceIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PersonMutatedType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("Firstname")]
        public string Firstname { get; set; }
        [XmlElement("Lastname")]
        public string Lastname { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        /// <summary>
        /// ValidAsOf is always written; WithdrawalDate only when WithdrawalDateSpecified is true.
        /// </summary>
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
        [XmlElement("WithdrawalDate", DataType = "date")]
        public DateTime WithdrawalDate { get; set; }
        [XmlIgnore] public bool WithdrawalDateSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class PlausibleType
    {
        [XmlElement("JobState")]
        public JobStateType JobState { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class PreviousType
    {
        /// <summary>
        /// Both choices are strings; ItemElementName picks RequestID, the default, or ResponseID.
        /// </summary>
        [XmlElement("RequestID", typeof(string))]
        [XmlElement("ResponseID", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType7 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ProcessCtrlRequestType
    {
        [XmlElement("ChangeIdentities")]
        public ChangeIdentitiesType ChangeIdentities { get; set; }
        /// <summary>
        /// One Comment element per NotificationType.
        /// </summary>
        [XmlElement("Comment")]
        public NotificationType[] Comment { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("IncidentForCompanyClosed")]
        public IncidentForCompanyClosedType IncidentForCompanyClosed { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ProcessCtrlResponseType
    {
        /// <summary>
        /// Each child is left out when null.
        /// </summary>
        [XmlElement("ChangeInsuranceCaseID")]
        public OldNewIDType ChangeInsuranceCaseID { get; set; }
        [XmlElement("AwaitStory")]
        public AwaitPartType AwaitStory { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ReductionType
    {
        /// <summary>
        /// Every numeric member has a Specified flag and is written only when it is true; the
        /// Reason strings are left out when null.
        /// </summary>
        [XmlElement("AmountBeforeReductionFavourCompany")]
        public decimal AmountBeforeReductionFavourCompany { get; set; }
        [XmlIgnore] public bool AmountBeforeReductionFavourCompanySpecified { get; set; }
        [XmlElement("CoveringDays")]
        public decimal CoveringDays { get; set; }
        [XmlIgnore] public bool CoveringDaysSpecified { get; set; }
        [XmlElement("Percentage")]
        public decimal Percentage { get; set; }
        [XmlIgnore] public bool PercentageSpecified { get; set; }
        [XmlElement("Period")]
        public TimePeriodType Period { get; set; }
        [XmlElement("QuantityOfDays")]
        public short QuantityOfDays { get; set; }
        [XmlIgnore] public bool QuantityOfDaysSpecified { get; set; }
        [XmlElement("ReasonHospitalAliment")]
        public string ReasonHospitalAliment { get; set; }
        [XmlElement("ReasonOnCompensation")]
        public string ReasonOnCompensation { get; set; }
        [XmlElement("ReasonPartialRelease")]
        public string ReasonPartialRelease { get; set; }
        [XmlElement("ReasonReduction")]
        public string ReasonReduction { get; set; }
        [XmlElement("ReductionAllowance")]
        public decimal ReductionAllowance { get; set; }
        [XmlIgnore] public bool ReductionAllowanceSpecified { get; set; }
        [XmlElement("ReductionAmountFavourInstitution")]
        public decimal ReductionAmountFavourInstitution { get; set; }
        [XmlIgnore] public bool ReductionAmountFavourInstitutionSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class RegistrationIncidentDateType
    {
        /// <summary>
        /// AccidentDate and AccidentDateEstimation both hold a DateTime, so ItemElementName decides
        /// between them, and an EmptyType Item needs UnknownAccidentDate. A DateTime with
        /// AccidentDateEstimation writes an AccidentDateEstimation element holding the date only.
        /// </summary>
        [XmlElement("AccidentDate", typeof(DateTime), DataType = "date")]
        [XmlElement("AccidentDateEstimation", typeof(DateTime), DataType = "date")]
        [XmlElement("UnknownAccidentDate", typeof(EmptyType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class RegistrationResponseType
    {
        /// <summary>
        /// All three IDs are strings, each left out when null.
        /// </summary>
        [XmlElement("CompanyCaseID")]
        public string CompanyCaseID { get; set; }
        [XmlElement("IncidentCaseID")]
        public string IncidentCaseID { get; set; }
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class RelapseAccidentRegistrationType
    {
        [XmlElement("IncidentDate")]
        public RegistrationIncidentDateType IncidentDate { get; set; }
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
        /// <summary>
        /// Always written, date only; IncidentDate uses the same choice as for a first incident.
        /// </summary>
        [XmlElement("RelapseDate", DataType = "date")]
        public DateTime RelapseDate { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class RepaymentType
    {
        [XmlElement("ContactInsurance")]
        public ContactInstitutionType ContactInsurance { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Written only when ExpiryDateSpecified is true.
        /// </summary>
        [XmlElement("ExpiryDate", DataType = "date")]
        public DateTime ExpiryDate { get; set; }
        [XmlIgnore] public bool ExpiryDateSpecified { get; set; }
        /// <summary>
        /// ESRType writes ESR and TransferType writes Transfer.
        /// </summary>
        [XmlElement("ESR", typeof(ESRType))]
        [XmlElement("Transfer", typeof(TransferType))]
        public object Item { get; set; }
        [XmlElement("LinkToSettlementID")]
        public string LinkToSettlementID { get; set; }
        [XmlElement("RepaymentID")]
        public string RepaymentID { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class RequestContextType
    {
        [XmlElement("CompanyName")]
        public CompanyNameType CompanyName { get; set; }
        /// <summary>
        /// Always written, de when unset.
        /// </summary>
        [XmlElement("LanguageCode")]
        public LanguageCodeType LanguageCode { get; set; }
        [XmlElement("MonitoringID")]
        public string MonitoringID { get; set; }
        [XmlElement("RequestID")]
        public string RequestID { get; set; }
        /// <summary>
        /// A full xs:dateTime whose zone suffix follows DateTime.Kind.
        /// </summary>
        [XmlElement("TransmissionDate")]
        public DateTime TransmissionDate { get; set; }
        [XmlElement("UserAgent")]
        public UserAgentType UserAgent { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SalaryBasesType
    {
        /// <summary>
        /// Five optional amounts, each written only when its Specified flag is true; their names
        /// match the members of SalaryBaseCodeType.
        /// </summary>
        [XmlElement("BasicWages")]
        public decimal BasicWages { get; set; }
        [XmlIgnore] public bool BasicWagesSpecified { get; set; }
        [XmlElement("FamilyIncomeSupplement")]
        public decimal FamilyIncomeSupplement { get; set; }
        [XmlIgnore] public bool FamilyIncomeSupplementSpecified { get; set; }
        [XmlElement("Gratuity")]
        public decimal Gratuity { get; set; }
        [XmlIgnore] public bool GratuitySpecified { get; set; }
        [XmlElement("OtherSupplements")]
        public decimal OtherSupplements { get; set; }
        [XmlIgnore] public bool OtherSupplementsSpecified { get; set; }
        [XmlElement("VacationAndPublicHolidayCompensation")]
        public decimal VacationAndPublicHolidayCompensation { get; set; }
        [XmlIgnore] public bool VacationAndPublicHolidayCompensationSpecified { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SalaryRaiseType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// One ManualAdditions element per entry.
        /// </summary>
        [XmlElement("ManualAdditions")]
        public KindOfSalaryType[] ManualAdditions { get; set; }
        [XmlElement("Present")]
        public KindOfSalariesTimedType Present { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        /// <summary>
        /// Always written, date only.
        /// </summary>
        [XmlElement("ValidAsOf", DataType = "date")]
        public DateTime ValidAsOf { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SectionType
    {
        [XmlElement("Description")]
        public string Description { get; set; }
        [XmlElement("Heading")]
        public string Heading { get; set; }
        [XmlAttribute]
        public string sectionID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SettlementType
    {
        /// <summary>
        /// AnnualEarnings and CoveredDailyAllowance are optional through Specified flags;
        /// SettlementDate has no flag and is always written.
        /// </summary>
        [XmlElement("AnnualEarnings")]
        public decimal AnnualEarnings { get; set; }
        [XmlIgnore] public bool AnnualEarningsSpecified { get; set; }
        [XmlElement("Comment")]
        public NotificationType[] Comment { get; set; }
        [XmlElement("ContactInsurance")]
        public ContactInstitutionType ContactInsurance { get; set; }
        [XmlElement("Coverage")]
        public string Coverage { get; set; }
        [XmlElement("CoveredDailyAllowance")]
        public decimal CoveredDailyAllowance { get; set; }
        [XmlIgnore] public bool CoveredDailyAllowanceSpecified { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("Indemnifications")]
        public IndemnificationsType Indemnifications { get; set; }
        [XmlElement("SettlementDate", DataType = "date")]
        public DateTime SettlementDate { get; set; }
        [XmlElement("SettlementID")]
        public string SettlementID { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
        /// <summary>
        /// TotalBalance holds either a FavourCompany block or a FavourInstitution block.
        /// </summary>
        [XmlElement("TotalBalance")]
        public TotalBalanceType TotalBalance { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class SocialInsuranceIdentificationType
    {
        /// <summary>
        /// A string writes SV-AS-Number; an EmptyType writes an empty unknown element.
        /// </summary>
        [XmlElement("SV-AS-Number", typeof(string))]
        [XmlElement("unknown", typeof(EmptyType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SpecialCodeType
    {
        [XmlElement("Code")]
        public string Code { get; set; }
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class SpecialCoverageType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Three EmptyType flags: each non-null one writes an empty element.
        /// </summary>
        [XmlElement("FamilyMember")]
        public EmptyType FamilyMember { get; set; }
        [XmlElement("NegotiatedInsurance")]
        public EmptyType NegotiatedInsurance { get; set; }
        [XmlElement("OptionalEnterpriserInsurance")]
        public EmptyType OptionalEnterpriserInsurance { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class StaffResponseType
    {
        [XmlElement("Registration")]
        public RegistrationResponseType[] Registration { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class StateType
    {
        /// <summary>
        /// Both are always written; unset, they come out as Yes and Declared.
        /// </summary>
        [XmlElement("Coverage")]
        public YesNoUnknownType Coverage { get; set; }
        [XmlElement("Process")]
        public MainStateType Process { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class StoryIncidentDateTimeType
    {
        /// <summary>
        /// Date and DateTime both hold a DateTime; ItemElementName must be Date or DateTime before
        /// writing, and it sets whether the time of day is sent.
        /// </summary>
        [XmlElement("Date", typeof(DateTime), DataType = "date")]
        [XmlElement("DateTime", typeof(DateTime))]
        [XmlChoiceIdentifier("ItemElementName")]
        public DateTime Item { get; set; }
        [XmlIgnore] public ItemChoiceType4 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class StoryRelapseType
    {
        [XmlElement("InsuranceCaseID")]
        public string InsuranceCaseID { get; set; }
        [XmlElement("RelapseDate", DataType = "date")]
        public DateTime RelapseDate { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class SynchronizeIncidentConsumerType
    {
        [XmlElement("Institution")]
        public InstitutionIdentificationType Institution { get; set; }
        /// <summary>
        /// One IncidentStories element per array entry.
        /// </summary>
        [XmlElement("IncidentStories")]
        public IncidentStoriesResponseType[] IncidentStories { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("SynchronizeIncident", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public partial class SynchronizeIncidentRequestType
    {
        /// <summary>
        /// Root SynchronizeIncident in ServiceTypes; Company, Institution and RequestContext are
        /// single, while IncidentStories repeats per array entry.
        /// </summary>
        [XmlElement("Company")]
        public CompanyUIDType Company { get; set; }
        [XmlElement("IncidentStories")]
        public IncidentStoriesRequestType[] IncidentStories { get; set; }
        [XmlElement("Institution")]
        public InstitutionIdentificationType Institution { get; set; }
        [XmlElement("RequestContext")]
        public RequestContextType RequestContext { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("SynchronizeIncidentResponse", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public partial class SynchronizeIncidentResponseType
    {
        [XmlElement("SynchronizeIncidentConsumer")]
        public SynchronizeIncidentConsumerType SynchronizeIncidentConsumer { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TakeWorkUpFullyType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// Two of the four choices are dates, so ItemElementName is needed; it must also agree with
        /// Item's type, for example Unknown with an EmptyType. The default is
        /// ExpectedIncapacityToWork.
        /// </summary>
        [XmlElement("ExpectedIncapacityToWork", typeof(ExpectedIncapacityToWorkType))]
        [XmlElement("ExpectedLastDayOfIncapacityToWork", typeof(DateTime), DataType = "date")]
        [XmlElement("TakeWorkUpFullyDate", typeof(DateTime), DataType = "date")]
        [XmlElement("Unknown", typeof(EmptyType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TaxAtSourceCategoryType
    {
        /// <summary>
        /// CategoryOpen and TaxAtSourceCode are both strings, so ItemElementName picks the name; a
        /// CategoryPredefinedType value goes with CategoryPredefined.
        /// </summary>
        [XmlElement("CategoryOpen", typeof(string))]
        [XmlElement("CategoryPredefined", typeof(CategoryPredefinedType))]
        [XmlElement("TaxAtSourceCode", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TaxAtSourceType
    {
        /// <summary>
        /// All three members are always written; unset, the canton is AG and the municipality 0.
        /// </summary>
        [XmlElement("TaxAtSourceCanton")]
        public CantonAddressType TaxAtSourceCanton { get; set; }
        [XmlElement("TaxAtSourceCategory")]
        public TaxAtSourceCategoryType TaxAtSourceCategory { get; set; }
        [XmlElement("TaxAtSourceMunicipalityID")]
        public int TaxAtSourceMunicipalityID { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class TimePeriodType
    {
        /// <summary>
        /// The lowercase element names from and until are kept as C# names; both are always
        /// written, date only.
        /// </summary>
        [XmlElement("from", DataType = "date")]
        public DateTime from { get; set; }
        [XmlElement("until", DataType = "date")]
        public DateTime until { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TotalBalanceType
    {
        /// <summary>
        /// FavourCompanyType writes FavourCompany and FavourInstitutionType writes
        /// FavourInstitution.
        /// </summary>
        [XmlElement("FavourCompany", typeof(FavourCompanyType))]
        [XmlElement("FavourInstitution", typeof(FavourInstitutionType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TransferType
    {
        [XmlElement("AccountNumber")]
        public string AccountNumber { get; set; }
        /// <summary>
        /// Balance is always written, 0 when unset.
        /// </summary>
        [XmlElement("Balance")]
        public decimal Balance { get; set; }
        [XmlElement("FinancialInstitution")]
        public PaymentAddressBaseType FinancialInstitution { get; set; }
        /// <summary>
        /// One Line element per string.
        /// </summary>
        [XmlElement("Line")]
        public string[] Line { get; set; }
        [XmlElement("Reference")]
        public string Reference { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TreatmentAddressExtensionType
    {
        [XmlElement("Address")]
        public AddressType Address { get; set; }
        [XmlElement("EmailAddress")]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Hyphenated element names map to C# names without the hyphens.
        /// </summary>
        [XmlElement("GLN-Number")]
        public string GLNNumber { get; set; }
        [XmlElement("MobilePhoneNumber")]
        public string MobilePhoneNumber { get; set; }
        [XmlElement("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [XmlElement("TreatmentInstitution")]
        public string TreatmentInstitution { get; set; }
        [XmlElement("UID-BFS")]
        public string UIDBFS { get; set; }
        [XmlElement("ZSR-Number")]
        public string ZSRNumber { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class TreatmentsType
    {
        [XmlElement("Creation")]
        public DateTime Creation { get; set; }
        /// <summary>
        /// FurtherTreatment repeats per entry; InitialTreatment is single.
        /// </summary>
        [XmlElement("FurtherTreatment")]
        public TreatmentAddressExtensionType[] FurtherTreatment { get; set; }
        [XmlElement("InitialTreatment")]
        public TreatmentAddressExtensionType InitialTreatment { get; set; }
        [XmlElement("StoryID")]
        public string StoryID { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class UIDBFSUnknownType
    {
        /// <summary>
        /// A string writes UID-BFS; an EmptyType writes an empty unknown element.
        /// </summary>
        [XmlElement("UID-BFS", typeof(string))]
        [XmlElement("unknown", typeof(EmptyType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class UserAgentType
    {
        [XmlElement("Certificate")]
        public string Certificate { get; set; }
        [XmlElement("Name")]
        public string Name { get; set; }
        [XmlElement("Producer")]
        public string Producer { get; set; }
        /// <summary>
        /// A decimal, always written, 0 when unset; the four strings around it are left out when
        /// null.
        /// </summary>
        [XmlElement("StandardVersion")]
        public decimal StandardVersion { get; set; }
        [XmlElement("Version")]
        public string Version { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class ValidToType
    {
        /// <summary>
        /// Parallel arrays: Items[i] is written under ItemsElementName[i], so both must have the
        /// same length, and the two date choices need the name to tell them apart, as in {d, new
        /// EmptyType()} with {ValidTo, Unknown}.
        /// </summary>
        [XmlElement("TakeWorkUpFullyDate", typeof(DateTime), DataType = "date")]
        [XmlElement("Unknown", typeof(EmptyType))]
        [XmlElement("ValidTo", typeof(DateTime), DataType = "date")]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }
        [XmlIgnore] public ItemsChoiceType1[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class WeeklyHoursAndLessonsType
    {
        /// <summary>
        /// WeeklyHours is always written; WeeklyLessons only when non-null.
        /// </summary>
        [XmlElement("WeeklyHours")]
        public decimal WeeklyHours { get; set; }
        [XmlElement("WeeklyLessons")]
        public string WeeklyLessons { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class WorkType
    {
        /// <summary>
        /// EntryDate is always written; WithdrawalDate only when WithdrawalDateSpecified is true.
        /// </summary>
        [XmlElement("EntryDate", DataType = "date")]
        public DateTime EntryDate { get; set; }
        [XmlElement("WithdrawalDate", DataType = "date")]
        public DateTime WithdrawalDate { get; set; }
        [XmlIgnore] public bool WithdrawalDateSpecified { get; set; }
        [XmlElement("WorkingTime")]
        public WorkTypeWorkingTime WorkingTime { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class WorkTypeWorkingTime
    {
        /// <summary>
        /// WorkTypeWorkingTimeSteady writes Steady and EmptyType writes an empty Irregular element.
        /// </summary>
        [XmlElement("Steady", typeof(WorkTypeWorkingTimeSteady))]
        [XmlElement("Irregular", typeof(EmptyType))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class WorkTypeWorkingTimeSteady
    {
        /// <summary>
        /// ActivityRate is always written; Item picks WeeklyHours for a decimal and WeeklyLessons
        /// for a string.
        /// </summary>
        [XmlElement("ActivityRate")]
        public decimal ActivityRate { get; set; }
        [XmlElement("WeeklyHours", typeof(decimal))]
        [XmlElement("WeeklyLessons", typeof(string))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Ns.ServiceTypes)]
    public partial class WorkingStateType
    {
        /// <summary>
        /// IncidentStateType writes IncidentState and ErrorResponseType writes ErrorResponse.
        /// </summary>
        [XmlElement("IncidentState", typeof(IncidentStateType))]
        [XmlElement("ErrorResponse", typeof(ErrorResponseType))]
        public object Item { get; set; }
        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public partial class WorkplaceType
    {
        [XmlElement("AddressExtended")]
        public AddressExtensionType AddressExtended { get; set; }
        [XmlElement("BUR-REE-Number")]
        public string BURREENumber { get; set; }
        [XmlElement("CompanyWorkingTime")]
        public CompanyWorkingTimeType CompanyWorkingTime { get; set; }
        [XmlElement("InHouseID")]
        public string InHouseID { get; set; }
        /// <summary>
        /// The attribute is left out when null.
        /// </summary>
        [XmlAttribute]
        public string workplaceID { get; set; }
    }

}
