namespace Mibelio.Data.Properties
{
    public static partial class Resources
    {
        /// <summary>
        /// Schema of the IncidentDeclaration namespace.
        /// </summary>
        public static string V1IncidentDeclaration => """
<?xml version="1.0" encoding="utf-8"?>
<xs:schema xmlns:tns="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" elementFormDefault="qualified" targetNamespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" xmlns:xs="http://www.w3.org/2001/XMLSchema">
  <xs:import namespace="http://www.swissdec.ch/schema/common/20180901/Common" />
  <xs:complexType name="CompanyDescriptionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" xmlns:q1="http://www.swissdec.ch/schema/common/20180901/Common" type="q1:AddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Delegate" xmlns:q2="http://www.swissdec.ch/schema/common/20180901/Common" type="q2:DelegateType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Name" xmlns:q3="http://www.swissdec.ch/schema/common/20180901/Common" type="q3:CompanyNameType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Owner" xmlns:q4="http://www.swissdec.ch/schema/common/20180901/Common" type="q4:CompanyOwnerType" />
      <xs:element minOccurs="0" maxOccurs="1" name="UID-BFS" xmlns:q5="http://www.swissdec.ch/schema/common/20180901/Common" type="q5:UIDBFSUnknownType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Workplace" type="tns:WorkplaceType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WorkplaceType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AddressExtended" xmlns:q6="http://www.swissdec.ch/schema/common/20180901/Common" type="q6:AddressExtensionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="BUR-REE-Number" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyWorkingTime" type="tns:CompanyWorkingTimeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="InHouseID" type="xs:string" />
    </xs:sequence>
    <xs:attribute name="workplaceID" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="CompanyWorkingTimeType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="WeeklyHours" type="xs:decimal" />
        <xs:element minOccurs="0" maxOccurs="1" name="WeeklyLessons" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="WeeklyHoursAndLessons" type="tns:WeeklyHoursAndLessonsType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WeeklyHoursAndLessonsType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="WeeklyHours" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="WeeklyLessons" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PersonIncidentType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KTG-AMC" type="tns:IllnessRegistrationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KU-AC" type="tns:AccidentRegistrationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Particulars" type="tns:ParticularsType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVG-LAA" type="tns:AccidentRegistrationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVGZ-LAAC" type="tns:AccidentRegistrationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Work" type="tns:WorkType" />
    </xs:sequence>
    <xs:attribute name="workplaceIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="IllnessRegistrationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="InsuranceCode" type="xs:string" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="BeginIncapacitiesToWork" type="xs:date" />
        <xs:element minOccurs="1" maxOccurs="1" name="DateOfBirth" type="xs:date" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="TestCase" xmlns:q7="http://www.swissdec.ch/schema/common/20180901/Common" type="q7:EmptyType" />
    </xs:sequence>
    <xs:attribute name="incidentCaseIDMapRef" type="xs:string" />
    <xs:attribute name="institutionIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="AccidentRegistrationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CaseOfIncapacitiesToWork" xmlns:q8="http://www.swissdec.ch/schema/common/20180901/Common" type="q8:EmptyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyCaseID" type="xs:string" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Incident" type="tns:IncidentAccidentRegistrationType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Relapse" type="tns:RelapseAccidentRegistrationType" />
      </xs:choice>
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCode" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="NoInsuranceCode" xmlns:q9="http://www.swissdec.ch/schema/common/20180901/Common" type="q9:EmptyType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="TestCase" xmlns:q10="http://www.swissdec.ch/schema/common/20180901/Common" type="q10:EmptyType" />
    </xs:sequence>
    <xs:attribute name="incidentCaseIDMapRef" type="xs:string" />
    <xs:attribute name="institutionIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="IncidentAccidentRegistrationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentDate" type="tns:RegistrationIncidentDateType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="RegistrationIncidentDateType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="AccidentDate" type="xs:date" />
        <xs:element minOccurs="1" maxOccurs="1" name="AccidentDateEstimation" type="xs:date" />
        <xs:element minOccurs="0" maxOccurs="1" name="UnknownAccidentDate" xmlns:q11="http://www.swissdec.ch/schema/common/20180901/Common" type="q11:EmptyType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="RelapseAccidentRegistrationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentDate" type="tns:RegistrationIncidentDateType" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="RelapseDate" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ParticularsType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" xmlns:q12="http://www.swissdec.ch/schema/common/20180901/Common" type="q12:AddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="CivilStatus" xmlns:q13="http://www.swissdec.ch/schema/common/20180901/Common" type="q13:CivilStatusAndDateType" />
      <xs:element minOccurs="1" maxOccurs="1" name="DateOfBirth" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="EmployeeNumber" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Firstname" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="LanguageCode" xmlns:q14="http://www.swissdec.ch/schema/common/20180901/Common" type="q14:LanguageCodeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Lastname" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="MobilePhoneNumber" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="MunicipalityID" type="xs:int" />
      <xs:element minOccurs="0" maxOccurs="1" name="Nationality" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="PhoneNumber" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="ResidenceCanton" xmlns:q15="http://www.swissdec.ch/schema/common/20180901/Common" type="q15:CantonAndEXType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ResidenceCategory" xmlns:q16="http://www.swissdec.ch/schema/common/20180901/Common" type="q16:ResidenceCategoryType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Sex" xmlns:q17="http://www.swissdec.ch/schema/common/20180901/Common" type="q17:SexType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Social-InsuranceIdentification" xmlns:q18="http://www.swissdec.ch/schema/common/20180901/Common" type="q18:SocialInsuranceIdentificationType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WorkType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="EntryDate" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="WithdrawalDate" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="WorkingTime" type="tns:WorkTypeWorkingTime" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WorkTypeWorkingTime">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Steady" type="tns:WorkTypeWorkingTimeSteady" />
        <xs:element minOccurs="0" maxOccurs="1" name="Irregular" xmlns:q19="http://www.swissdec.ch/schema/common/20180901/Common" type="q19:EmptyType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WorkTypeWorkingTimeSteady">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ActivityRate" type="xs:decimal" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="WeeklyHours" type="xs:decimal" />
        <xs:element minOccurs="0" maxOccurs="1" name="WeeklyLessons" type="xs:string" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncapacitiesToWorkType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="0" maxOccurs="1" name="IncapacityToWork" type="tns:IncapacityToWorkType" />
        <xs:element minOccurs="0" maxOccurs="1" name="NoIncapacityToWork" xmlns:q20="http://www.swissdec.ch/schema/common/20180901/Common" type="q20:EmptyType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncapacityToWorkType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="EffectiveFrom" type="xs:date" />
      <xs:element minOccurs="1" maxOccurs="1" name="Percentage" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Valid" type="tns:ValidToType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ValidToType">
    <xs:sequence>
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="1" maxOccurs="1" name="TakeWorkUpFullyDate" type="xs:date" />
        <xs:element minOccurs="0" maxOccurs="1" name="Unknown" xmlns:q21="http://www.swissdec.ch/schema/common/20180901/Common" type="q21:EmptyType" />
        <xs:element minOccurs="1" maxOccurs="1" name="ValidTo" type="xs:date" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="TakeWorkUpFullyType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="ExpectedIncapacityToWork" type="tns:ExpectedIncapacityToWorkType" />
        <xs:element minOccurs="1" maxOccurs="1" name="ExpectedLastDayOfIncapacityToWork" type="xs:date" />
        <xs:element minOccurs="1" maxOccurs="1" name="TakeWorkUpFullyDate" type="xs:date" />
        <xs:element minOccurs="0" maxOccurs="1" name="Unknown" xmlns:q22="http://www.swissdec.ch/schema/common/20180901/Common" type="q22:EmptyType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="ExpectedIncapacityToWorkType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="lessThan3Days" />
      <xs:enumeration value="from3DaysTo30Days" />
      <xs:enumeration value="moreThan30Days" />
      <xs:enumeration value="unknown" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="TreatmentsType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="FurtherTreatment" type="tns:TreatmentAddressExtensionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="InitialTreatment" type="tns:TreatmentAddressExtensionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="TreatmentAddressExtensionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" xmlns:q23="http://www.swissdec.ch/schema/common/20180901/Common" type="q23:AddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="EmailAddress" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="GLN-Number" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="MobilePhoneNumber" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="PhoneNumber" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="TreatmentInstitution" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="UID-BFS" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ZSR-Number" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AgreementType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="NoOtherInsurance" xmlns:q24="http://www.swissdec.ch/schema/common/20180901/Common" type="q24:EmptyType" />
        <xs:element minOccurs="0" maxOccurs="1" name="OtherInsurance" type="xs:string" />
        <xs:element minOccurs="1" maxOccurs="1" name="OtherInsurancePredefined" type="tns:OtherInsurancePredefinedType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="OtherInsurancePredefinedType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="IV-AI" />
      <xs:enumeration value="MV-AM" />
      <xs:enumeration value="KVG-LAMal" />
      <xs:enumeration value="UVG-LAA" />
      <xs:enumeration value="KTG-AMC" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="AnnualSalaryType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="1" maxOccurs="1" name="AnnualSalaryTotal" type="xs:decimal" />
        <xs:element minOccurs="1" maxOccurs="1" name="ContractValidAsOf" type="xs:date" />
        <xs:element minOccurs="0" maxOccurs="1" name="IncidentMonth" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="Past" type="tns:MonthSalaryType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Present" type="tns:KindOfSalariesTimedType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Statistic" type="tns:SalaryBasesType" />
        <xs:element minOccurs="0" maxOccurs="unbounded" name="ManualAdditions" type="tns:KindOfSalaryType" />
        <xs:element minOccurs="0" maxOccurs="1" name="NoIncapacityToWork" xmlns:q25="http://www.swissdec.ch/schema/common/20180901/Common" type="q25:EmptyType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="MonthSalaryType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="PastAnnualTotal" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Salary" type="tns:InsuredSalaryPastType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InsuredSalaryPastType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="HoursPerMonth" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KindOfSalaries" type="tns:KindOfSalaryType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Month" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Total" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="KindOfSalaryType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Amount" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="KindOfSalary" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="StatisticCode" type="tns:SalaryBaseCodeType" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="SalaryBaseCodeType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="BasicWages" />
      <xs:enumeration value="FamilyIncomeSupplement" />
      <xs:enumeration value="Gratuity" />
      <xs:enumeration value="OtherSupplements" />
      <xs:enumeration value="VacationAndPublicHolidayCompensation" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="KindOfSalariesTimedType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Detail" type="tns:KindOfSalaryTimedType" />
      <xs:element minOccurs="0" maxOccurs="1" name="HourlyPay" type="tns:HourlyPayType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="KindOfSalaryTimedType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Amount" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Factor" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="KindOfSalary" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="StatisticCode" type="tns:SalaryBaseCodeType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="HourlyPayType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Earnings13th" type="xs:decimal" />
      <xs:element minOccurs="1" maxOccurs="1" name="HourlySalary" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="VacationAndPublicHolidayCompensation" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SalaryBasesType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="BasicWages" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="FamilyIncomeSupplement" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Gratuity" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="OtherSupplements" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="VacationAndPublicHolidayCompensation" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PaymentType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Company" xmlns:q26="http://www.swissdec.ch/schema/common/20180901/Common" type="q26:PaymentAddressBaseType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Person" type="tns:PaymentAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PaymentAddressType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AccountOwner" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="AccountOwnerSpecialAddress" xmlns:q27="http://www.swissdec.ch/schema/common/20180901/Common" type="q27:NameAndAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="FinancialInstitution" xmlns:q28="http://www.swissdec.ch/schema/common/20180901/Common" type="q28:NameAndAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IBAN" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AdditionsPersonType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Contract" type="tns:ContractType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ContractDissolveFrom" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="ContractFixedUntil" type="xs:date" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="JobTitle" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Position" type="tns:PositionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="TaxAtSource" type="tns:TaxAtSourceType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ContractType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="KindOf" type="tns:EmploymentContractType" />
      <xs:element minOccurs="1" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="EmploymentContractType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="indefiniteSalaryMth" />
      <xs:enumeration value="indefiniteSalaryMthAWT" />
      <xs:enumeration value="indefiniteSalaryHrs" />
      <xs:enumeration value="indefiniteSalaryNoTimeConstraint" />
      <xs:enumeration value="fixedSalaryMth" />
      <xs:enumeration value="fixedSalaryHrs" />
      <xs:enumeration value="fixedSalaryNoTimeConstraint" />
      <xs:enumeration value="apprentice" />
      <xs:enumeration value="internshipContract" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="PositionType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="highestCadre" />
      <xs:enumeration value="middleCadre" />
      <xs:enumeration value="lowerCadre" />
      <xs:enumeration value="lowestCadre" />
      <xs:enumeration value="noCadre" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="TaxAtSourceType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="TaxAtSourceCanton" xmlns:q29="http://www.swissdec.ch/schema/common/20180901/Common" type="q29:CantonAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="TaxAtSourceCategory" type="tns:TaxAtSourceCategoryType" />
      <xs:element minOccurs="1" maxOccurs="1" name="TaxAtSourceMunicipalityID" type="xs:int" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="TaxAtSourceCategoryType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="CategoryOpen" type="xs:string" />
        <xs:element minOccurs="1" maxOccurs="1" name="CategoryPredefined" type="tns:CategoryPredefinedType" />
        <xs:element minOccurs="0" maxOccurs="1" name="TaxAtSourceCode" type="xs:string" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="CategoryPredefinedType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="A0N" />
      <xs:enumeration value="A1N" />
      <xs:enumeration value="A2N" />
      <xs:enumeration value="B0N" />
      <xs:enumeration value="B1N" />
      <xs:enumeration value="B2N" />
      <xs:enumeration value="C0N" />
      <xs:enumeration value="C1N" />
      <xs:enumeration value="C2N" />
      <xs:enumeration value="D0N" />
      <xs:enumeration value="E0N" />
      <xs:enumeration value="H1N" />
      <xs:enumeration value="L0N" />
      <xs:enumeration value="L1N" />
      <xs:enumeration value="M0N" />
      <xs:enumeration value="N0N" />
      <xs:enumeration value="P0N" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="AbsencesType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Absence" type="tns:AbsenceType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AbsenceType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Hours" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Period" xmlns:q30="http://www.swissdec.ch/schema/common/20180901/Common" type="q30:TimePeriodType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SpecialCodeType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Code" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AccidentDescriptionType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="1" maxOccurs="1" name="ExistInvolvedPersons" xmlns:q31="http://www.swissdec.ch/schema/common/20180901/Common" type="q31:YesNoUnknownType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentDate" type="tns:StoryIncidentDateTimeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentDescription" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentScene" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Injury" type="tns:InjuredPartOfBodyType" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Accident" type="tns:ClassOfInsuranceType" />
        <xs:element minOccurs="0" maxOccurs="1" name="CaseOfDeath" type="tns:CaseOfDeathType" />
        <xs:element minOccurs="0" maxOccurs="1" name="OccupationalDisease" xmlns:q32="http://www.swissdec.ch/schema/common/20180901/Common" type="q32:EmptyType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Relapse" type="tns:StoryRelapseType" />
      </xs:choice>
      <xs:element minOccurs="1" maxOccurs="1" name="PoliceReportExists" xmlns:q33="http://www.swissdec.ch/schema/common/20180901/Common" type="q33:YesNoUnknownType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="StoryIncidentDateTimeType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="Date" type="xs:date" />
        <xs:element minOccurs="1" maxOccurs="1" name="DateTime" type="xs:dateTime" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InjuredPartOfBodyType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="TypeOfInjury" type="tns:TypeOfInjuryType" />
        <xs:element minOccurs="0" maxOccurs="1" name="OtherTypeOfInjury" type="xs:string" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="PartOfBody" type="tns:PartOfBodyType" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="TypeOfInjuryType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="fracture" />
      <xs:enumeration value="dislocation" />
      <xs:enumeration value="sprain" />
      <xs:enumeration value="contusion" />
      <xs:enumeration value="wound" />
      <xs:enumeration value="burn" />
      <xs:enumeration value="poisoning" />
      <xs:enumeration value="other" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="PartOfBodyType">
    <xs:sequence>
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="1" maxOccurs="1" name="BodyPart" type="tns:BodyPartType" />
        <xs:element minOccurs="1" maxOccurs="1" name="Position" type="tns:PositionPartType" />
        <xs:element minOccurs="1" maxOccurs="1" name="BodyOrientedPart" type="tns:BodyOrientedPartType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="BodyPartType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="head" />
      <xs:enumeration value="eye" />
      <xs:enumeration value="neck" />
      <xs:enumeration value="shoulder" />
      <xs:enumeration value="back" />
      <xs:enumeration value="trunk" />
      <xs:enumeration value="arm" />
      <xs:enumeration value="hand" />
      <xs:enumeration value="finger" />
      <xs:enumeration value="hip" />
      <xs:enumeration value="leg" />
      <xs:enumeration value="knee" />
      <xs:enumeration value="foot" />
      <xs:enumeration value="toe" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="PositionPartType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="left" />
      <xs:enumeration value="right" />
      <xs:enumeration value="both" />
      <xs:enumeration value="unknown" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="BodyOrientedPartType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="multiple" />
      <xs:enumeration value="internal" />
      <xs:enumeration value="unknown" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="ClassOfInsuranceType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="AccidentAtLeisure" type="tns:AccidentAtLeisureType" />
        <xs:element minOccurs="0" maxOccurs="1" name="AccidentAtWork" type="tns:AccidentAtWorkType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AccidentAtLeisureType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ActivityAtTimeOfAccident" type="tns:ActivityAtTimeOfAccidentType" />
      <xs:element minOccurs="1" maxOccurs="1" name="LastWorkingDay" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="ActivityAtTimeOfAccidentType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="sport" />
      <xs:enumeration value="game" />
      <xs:enumeration value="household" />
      <xs:enumeration value="traffic" />
      <xs:enumeration value="gardening" />
      <xs:enumeration value="other" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="AccidentAtWorkType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="InvolvedObjects" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CaseOfDeathType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ClassOfInsurance" type="tns:ClassOfInsuranceType" />
      <xs:element minOccurs="1" maxOccurs="1" name="DateOfDeath" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="StoryRelapseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="RelapseDate" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SalaryRaiseType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="ManualAdditions" type="tns:KindOfSalaryType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Present" type="tns:KindOfSalariesTimedType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PersonMutatedType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" xmlns:q34="http://www.swissdec.ch/schema/common/20180901/Common" type="q34:AddressType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Firstname" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Lastname" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="ValidAsOf" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="WithdrawalDate" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SpecialCoverageType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="FamilyMember" xmlns:q35="http://www.swissdec.ch/schema/common/20180901/Common" type="q35:EmptyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="NegotiatedInsurance" xmlns:q36="http://www.swissdec.ch/schema/common/20180901/Common" type="q36:EmptyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="OptionalEnterpriserInsurance" xmlns:q37="http://www.swissdec.ch/schema/common/20180901/Common" type="q37:EmptyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="BooleanStoryType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Valid" type="xs:boolean" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="DialogMessageType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Description" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Paragraph" type="tns:ParagraphType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Previous" type="tns:PreviousType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Section" type="tns:SectionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StandardDialogID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Title" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ParagraphType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ID" type="xs:short" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Answer" type="tns:ParagraphAnswerType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Value" type="tns:ParagraphValueType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="Label" type="xs:string" />
    </xs:sequence>
    <xs:attribute name="sectionIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="ParagraphAnswerType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Boolean" type="tns:AnswerBooleanType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Date" type="tns:AnswerDateType" />
        <xs:element minOccurs="0" maxOccurs="1" name="DateTime" type="tns:AnswerDateTimeType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Double" type="tns:AnswerDoubleType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Integer" type="tns:AnswerIntegerType" />
        <xs:element minOccurs="0" maxOccurs="1" name="String" type="tns:AnswerStringType" />
        <xs:element minOccurs="0" maxOccurs="1" name="YesNoUnknown" type="tns:AnswerYesNoUnknownType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="Problem" type="xs:string" />
    </xs:sequence>
    <xs:attribute name="optional" xmlns:q38="http://www.swissdec.ch/schema/common/20180901/Common" type="q38:EmptySimpleType" />
  </xs:complexType>
  <xs:complexType name="AnswerBooleanType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:boolean" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:boolean" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerDateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerDateTimeType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerDoubleType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:double" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:double" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerIntegerType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerStringType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AnswerYesNoUnknownType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Default" xmlns:q39="http://www.swissdec.ch/schema/common/20180901/Common" type="q39:YesNoUnknownType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Value" xmlns:q40="http://www.swissdec.ch/schema/common/20180901/Common" type="q40:YesNoUnknownType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ParagraphValueType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="Boolean" type="xs:boolean" />
        <xs:element minOccurs="1" maxOccurs="1" name="Date" type="xs:date" />
        <xs:element minOccurs="1" maxOccurs="1" name="DateTime" type="xs:dateTime" />
        <xs:element minOccurs="1" maxOccurs="1" name="Double" type="xs:double" />
        <xs:element minOccurs="1" maxOccurs="1" name="Integer" type="xs:int" />
        <xs:element minOccurs="0" maxOccurs="1" name="String" type="xs:string" />
        <xs:element minOccurs="1" maxOccurs="1" name="YesNoUnknown" xmlns:q41="http://www.swissdec.ch/schema/common/20180901/Common" type="q41:YesNoUnknownType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PreviousType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="RequestID" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="ResponseID" type="xs:string" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SectionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Description" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Heading" type="xs:string" />
    </xs:sequence>
    <xs:attribute name="sectionID" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="AttachmentType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ContentType" type="tns:ContentTypeType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Data" type="xs:base64Binary" />
      <xs:element minOccurs="0" maxOccurs="1" name="Filename" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="ContentTypeType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="application/pdf" />
      <xs:enumeration value="image/jpeg" />
      <xs:enumeration value="image/png" />
      <xs:enumeration value="image/tiff" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="ProcessCtrlRequestType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ChangeIdentities" type="tns:ChangeIdentitiesType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Comment" xmlns:q42="http://www.swissdec.ch/schema/common/20180901/Common" type="q42:NotificationType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentForCompanyClosed" type="tns:IncidentForCompanyClosedType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ChangeIdentitiesType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Company" type="tns:CompanyIdentitiesType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Institution" type="tns:InstitutionIdentitiesType" />
      <xs:element minOccurs="1" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CompanyIdentitiesType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="New" xmlns:q43="http://www.swissdec.ch/schema/common/20180901/Common" type="q43:CompanyUIDType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Old" xmlns:q44="http://www.swissdec.ch/schema/common/20180901/Common" type="q44:CompanyUIDType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InstitutionIdentitiesType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="New" type="tns:InstitutionChangeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Old" type="tns:InstitutionChangeType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InstitutionChangeType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ContractIdentity" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CustomerIdentity" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentForCompanyClosedType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Normal" xmlns:q45="http://www.swissdec.ch/schema/common/20180901/Common" type="q45:EmptyType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Cancel" type="xs:string" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentCaseIDType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Value" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="StateType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Coverage" xmlns:q46="http://www.swissdec.ch/schema/common/20180901/Common" type="q46:YesNoUnknownType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Process" type="tns:MainStateType" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="MainStateType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="Declared" />
      <xs:enumeration value="InProcess" />
      <xs:enumeration value="Stopped" />
      <xs:enumeration value="Closed" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="CoveredDailyAllowanceType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Allowance" type="xs:decimal" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Description" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CrossChannelLinkType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Credentials" type="tns:CredentialsType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Link" type="tns:LinkType" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CredentialsType" />
  <xs:complexType name="LinkType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ExpiryDate" type="xs:date" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="Url" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="WebServiceUri" type="xs:string" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ProcessCtrlResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ChangeInsuranceCaseID" type="tns:OldNewIDType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AwaitStory" type="tns:AwaitPartType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="OldNewIDType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="New" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AwaitPartType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="IncapacitiesToWork" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="TakeWorkUpFully" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Treatments" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Agreement" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AnnualSalary" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Payment" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AdditionsPerson" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Absences" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="SpecialCode" type="tns:AwaitPartControlType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AccidentDescription" type="tns:AwaitPartControlType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AwaitPartControlType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ExpirationDate" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="RepaymentType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ContactInsurance" type="tns:ContactInstitutionType" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="ExpiryDate" type="xs:date" />
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="ESR" type="tns:ESRType" />
        <xs:element minOccurs="0" maxOccurs="1" name="Transfer" type="tns:TransferType" />
      </xs:choice>
      <xs:element minOccurs="0" maxOccurs="1" name="LinkToSettlementID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="RepaymentID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ContactInstitutionType" />
  <xs:complexType name="ESRType" />
  <xs:complexType name="TransferType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AccountNumber" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Balance" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="FinancialInstitution" xmlns:q47="http://www.swissdec.ch/schema/common/20180901/Common" type="q47:PaymentAddressBaseType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Line" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Reference" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SettlementType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AnnualEarnings" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Comment" xmlns:q48="http://www.swissdec.ch/schema/common/20180901/Common" type="q48:NotificationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ContactInsurance" type="tns:ContactInstitutionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Coverage" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CoveredDailyAllowance" type="xs:decimal" />
      <xs:element minOccurs="1" maxOccurs="1" name="Creation" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="Indemnifications" type="tns:IndemnificationsType" />
      <xs:element minOccurs="1" maxOccurs="1" name="SettlementDate" type="xs:date" />
      <xs:element minOccurs="0" maxOccurs="1" name="SettlementID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="StoryID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="TotalBalance" type="tns:TotalBalanceType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IndemnificationsType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Correction" type="tns:IndemnificationCorrectionType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Normal" type="tns:IndemnificationType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IndemnificationCorrectionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="LinkToOldIndemnification" type="tns:LinkToOldIndemnificationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="New" type="tns:IndemnificationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Old" type="tns:IndemnificationType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="LinkToOldIndemnificationType" />
  <xs:complexType name="IndemnificationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Balance" type="tns:BalanceType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Comment" xmlns:q49="http://www.swissdec.ch/schema/common/20180901/Common" type="q49:NotificationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Contract" type="tns:ContractIndemnificationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="CoveringDays" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="EffectiveDailyAllowance" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncapacityToWork" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="IndemnificationID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Period" xmlns:q50="http://www.swissdec.ch/schema/common/20180901/Common" type="q50:TimePeriodType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ProductCategory" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="QuantityOfDays" type="xs:short" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Reduction" type="tns:ReductionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="WaitingDays" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="BalanceType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="1" maxOccurs="1" name="FavourCompany" type="xs:decimal" />
        <xs:element minOccurs="1" maxOccurs="1" name="FavourInstitution" type="xs:decimal" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ContractIndemnificationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ContractIdentity" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="InsuranceCode" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ReductionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AmountBeforeReductionFavourCompany" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="CoveringDays" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Percentage" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Period" xmlns:q51="http://www.swissdec.ch/schema/common/20180901/Common" type="q51:TimePeriodType" />
      <xs:element minOccurs="0" maxOccurs="1" name="QuantityOfDays" type="xs:short" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReasonHospitalAliment" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReasonOnCompensation" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReasonPartialRelease" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReasonReduction" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReductionAllowance" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReductionAmountFavourInstitution" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="TotalBalanceType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="FavourCompany" type="tns:FavourCompanyType" />
        <xs:element minOccurs="0" maxOccurs="1" name="FavourInstitution" type="tns:FavourInstitutionType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="FavourCompanyType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Payment" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="PaymentThird" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="FavourInstitutionType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Repayment" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="RepaymentThird" type="xs:decimal" />
    </xs:sequence>
  </xs:complexType>
</xs:schema>
""";
    }
}
