namespace Mibelio.Data.Properties
{
    public static partial class Resources
    {
        /// <summary>
        /// Schema of the IncidentDeclarationServiceTypes namespace.
        /// </summary>
        public static string V1IncidentDeclarationServiceTypes => """
<?xml version="1.0" encoding="utf-8"?>
<xs:schema xmlns:tns="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes" elementFormDefault="qualified" targetNamespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes" xmlns:xs="http://www.w3.org/2001/XMLSchema">
  <xs:import namespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer" />
  <xs:import namespace="http://www.swissdec.ch/schema/common/20180901/Common" />
  <xs:import namespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" />
  <xs:element name="DeclareIncident" type="tns:DeclareIncidentRequestType" />
  <xs:complexType name="DeclareIncidentRequestType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentDeclaration" xmlns:q1="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer" type="q1:IncidentDeclarationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Job" xmlns:q2="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer" type="q2:JobType" />
      <xs:element minOccurs="0" maxOccurs="1" name="RequestContext" xmlns:q3="http://www.swissdec.ch/schema/common/20180901/Common" type="q3:RequestContextType" />
    </xs:sequence>
  </xs:complexType>
  <xs:element name="DeclareIncidentResponse" type="tns:DeclareIncidentResponseType" />
  <xs:complexType name="DeclareIncidentResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Plausible" type="tns:PlausibleType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PlausibleType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="JobState" type="tns:JobStateType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="JobStateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVG-LAA" type="tns:WorkingStateType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVGZ-LAAC" type="tns:WorkingStateType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KU-AC" type="tns:WorkingStateType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KTG-AMC" type="tns:KTGAMCWorkingStateType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="WorkingStateType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="IncidentState" type="tns:IncidentStateType" />
        <xs:element minOccurs="0" maxOccurs="1" name="ErrorResponse" type="tns:ErrorResponseType" />
      </xs:choice>
    </xs:sequence>
    <xs:attribute name="institutionIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="IncidentStateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Staff" type="tns:StaffResponseType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="StaffResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Registration" type="tns:RegistrationResponseType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="RegistrationResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ErrorResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="FaultInformation" type="tns:FaultInformationType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="FaultInformationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="FaultContext" type="tns:FaultContextType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="FaultContextType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="RequestID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="KTGAMCWorkingStateType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="IncidentState" type="tns:KTGAMCIncidentStateType" />
        <xs:element minOccurs="0" maxOccurs="1" name="ErrorResponse" type="tns:ErrorResponseType" />
      </xs:choice>
    </xs:sequence>
    <xs:attribute name="institutionIDRef" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="KTGAMCIncidentStateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Staff" type="tns:StaffResponseType" />
    </xs:sequence>
  </xs:complexType>
  <xs:element name="SynchronizeIncident" type="tns:SynchronizeIncidentRequestType" />
  <xs:complexType name="SynchronizeIncidentRequestType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Company" xmlns:q4="http://www.swissdec.ch/schema/common/20180901/Common" type="q4:CompanyUIDType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="IncidentStories" type="tns:IncidentStoriesRequestType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Institution" type="tns:InstitutionIdentificationType" />
      <xs:element minOccurs="0" maxOccurs="1" name="RequestContext" xmlns:q5="http://www.swissdec.ch/schema/common/20180901/Common" type="q5:RequestContextType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentStoriesRequestType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="IncapacitiesToWork" xmlns:q6="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q6:IncapacitiesToWorkType" />
      <xs:element minOccurs="0" maxOccurs="1" name="TakeWorkUpFully" xmlns:q7="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q7:TakeWorkUpFullyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Treatments" xmlns:q8="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q8:TreatmentsType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Agreement" xmlns:q9="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q9:AgreementType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AnnualSalary" xmlns:q10="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q10:AnnualSalaryType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Payment" xmlns:q11="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q11:PaymentType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AdditionsPerson" xmlns:q12="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q12:AdditionsPersonType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Absences" xmlns:q13="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q13:AbsencesType" />
      <xs:element minOccurs="0" maxOccurs="1" name="SpecialCode" xmlns:q14="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q14:SpecialCodeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="AccidentDescription" xmlns:q15="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q15:AccidentDescriptionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="SalaryRaise" xmlns:q16="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q16:SalaryRaiseType" />
      <xs:element minOccurs="0" maxOccurs="1" name="PersonMutated" xmlns:q17="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q17:PersonMutatedType" />
      <xs:element minOccurs="0" maxOccurs="1" name="SpecialCoverage" xmlns:q18="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q18:SpecialCoverageType" />
      <xs:element minOccurs="0" maxOccurs="1" name="OtherEmployers" xmlns:q19="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q19:BooleanStoryType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ShortTimeWork" xmlns:q20="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q20:BooleanStoryType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="DialogMessage" xmlns:q21="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q21:DialogMessageType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Attachment" xmlns:q22="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q22:AttachmentType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ProcessCtrl" xmlns:q23="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q23:ProcessCtrlRequestType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentContext" type="tns:IncidentContextRequestType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentContextRequestType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentCaseID" xmlns:q24="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q24:IncidentCaseIDType" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ReceivedState" xmlns:q25="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q25:StateType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="ReceivedStoryIDs" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="TestCase" xmlns:q26="http://www.swissdec.ch/schema/common/20180901/Common" type="q26:EmptyType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InstitutionIdentificationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ContractIdentity" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CustomerIdentity" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="Domain" xmlns:q27="http://www.swissdec.ch/schema/common/20180901/Common" type="q27:DomainType" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceID" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:element name="SynchronizeIncidentResponse" type="tns:SynchronizeIncidentResponseType" />
  <xs:complexType name="SynchronizeIncidentResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="SynchronizeIncidentConsumer" type="tns:SynchronizeIncidentConsumerType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="SynchronizeIncidentConsumerType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Institution" type="tns:InstitutionIdentificationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="IncidentStories" type="tns:IncidentStoriesResponseType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentStoriesResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="State" xmlns:q28="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q28:StateType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IncidentContext" type="tns:IncidentContextResponseType" />
      <xs:element minOccurs="0" maxOccurs="1" name="CoveredDailyAllowance" xmlns:q29="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q29:CoveredDailyAllowanceType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="CrossChannelLink" xmlns:q30="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q30:CrossChannelLinkType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="DialogMessage" xmlns:q31="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q31:DialogMessageType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ProcessCtrl" xmlns:q32="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q32:ProcessCtrlResponseType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Repayment" xmlns:q33="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q33:RepaymentType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Settlement" xmlns:q34="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q34:SettlementType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="IncidentContextResponseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="ReceivedStoryIDs" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyCaseID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Error" xmlns:q35="http://www.swissdec.ch/schema/common/20180901/Common" type="q35:NotificationType" />
    </xs:sequence>
  </xs:complexType>
  <xs:element name="IncidentDeclarationFault" type="tns:IncidentDeclarationFaultType" />
  <xs:complexType name="IncidentDeclarationFaultType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="FaultState" xmlns:q36="http://www.swissdec.ch/schema/common/20180901/Common" type="q36:FaultStateType" />
    </xs:sequence>
  </xs:complexType>
</xs:schema>
""";
    }
}
