namespace Mibelio.Data.Properties
{
    public static partial class Resources
    {
        /// <summary>
        /// Schema of the IncidentDeclarationContainer namespace.
        /// </summary>
        public static string V1IncidentDeclarationContainer => """
<?xml version="1.0" encoding="utf-8"?>
<xs:schema xmlns:tns="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer" elementFormDefault="qualified" targetNamespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer" xmlns:xs="http://www.w3.org/2001/XMLSchema">
  <xs:import namespace="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" />
  <xs:import namespace="http://www.swissdec.ch/schema/common/20180901/Common" />
  <xs:complexType name="IncidentDeclarationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Company" type="tns:CompanyType" />
      <xs:element minOccurs="0" maxOccurs="1" name="GeneralIncidentDeclarationDescription" type="tns:GeneralIncidentDeclarationDescriptionType" />
    </xs:sequence>
    <xs:attribute name="schemaVersion" type="xs:decimal" use="required" />
  </xs:complexType>
  <xs:complexType name="CompanyType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyDescription" xmlns:q1="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q1:CompanyDescriptionType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Institutions" type="tns:CustomerIdentificationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Staff" xmlns:q2="http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration" type="q2:PersonIncidentType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CustomerIdentificationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KTG-AMC" type="tns:InstitutionIllnessType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KU-AC" type="tns:InstitutionType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVG-LAA" type="tns:InstitutionType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVGZ-LAAC" type="tns:InstitutionType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="InstitutionIllnessType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="ContractIdentity" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="CustomerIdentity" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCompanyName" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceID" type="xs:string" />
    </xs:sequence>
    <xs:attribute name="institutionID" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="InstitutionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceCompanyName" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="InsuranceID" type="xs:string" />
      <xs:choice minOccurs="0" maxOccurs="unbounded">
        <xs:element minOccurs="0" maxOccurs="1" name="Contract" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="CustomerIdentity" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="Domain" xmlns:q9="http://www.swissdec.ch/schema/common/20180901/Common" type="q9:DomainType" />
      </xs:choice>
    </xs:sequence>
    <xs:attribute name="institutionID" type="xs:string" />
  </xs:complexType>
  <xs:complexType name="GeneralIncidentDeclarationDescriptionType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="CreationDate" type="xs:dateTime" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="JobType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Addressees" type="tns:AddresseeType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="AddresseeType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KTG-AMC" type="tns:ControlsType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="KU-AC" type="tns:ControlsType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVG-LAA" type="tns:ControlsType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="UVGZ-LAAC" type="tns:ControlsType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="ControlsType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="ProcessByDistributor" type="xs:boolean" />
    </xs:sequence>
    <xs:attribute name="institutionIDRef" type="xs:string" />
  </xs:complexType>
</xs:schema>
""";
    }
}
