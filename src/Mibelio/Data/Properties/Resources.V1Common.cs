namespace Mibelio.Data.Properties
{
    public static partial class Resources
    {
        /// <summary>
        /// Schema of the Common namespace.
        /// </summary>
        public static string V1Common => """
<?xml version="1.0" encoding="utf-8"?>
<xs:schema xmlns:tns="http://www.swissdec.ch/schema/common/20180901/Common" elementFormDefault="qualified" targetNamespace="http://www.swissdec.ch/schema/common/20180901/Common" xmlns:xs="http://www.w3.org/2001/XMLSchema">
  <xs:complexType name="AddressType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="City" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ComplementaryLine" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Country" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Locality" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Postbox" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Street" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ZIP-Code" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="DelegateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" type="tns:AddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Name" type="tns:CompanyNameType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Owner" type="tns:CompanyOwnerType" />
      <xs:element minOccurs="0" maxOccurs="1" name="UID-BFS" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CompanyNameType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="unbounded" name="ComplementaryLine" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="HR-RC-Name" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CompanyOwnerType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Firstname" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Lastname" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="UIDBFSUnknownType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="UID-BFS" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="unknown" type="tns:EmptyType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="EmptyType" />
  <xs:complexType name="AddressExtensionType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Canton" type="tns:CantonAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="City" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ComplementaryLine" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Country" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Locality" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="MunicipalityID" type="xs:int" />
      <xs:element minOccurs="0" maxOccurs="1" name="Postbox" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Street" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="ZIP-Code" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="CantonAddressType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="AG" />
      <xs:enumeration value="AI" />
      <xs:enumeration value="AR" />
      <xs:enumeration value="BE" />
      <xs:enumeration value="BL" />
      <xs:enumeration value="BS" />
      <xs:enumeration value="FR" />
      <xs:enumeration value="GE" />
      <xs:enumeration value="GL" />
      <xs:enumeration value="GR" />
      <xs:enumeration value="JU" />
      <xs:enumeration value="LU" />
      <xs:enumeration value="NE" />
      <xs:enumeration value="NW" />
      <xs:enumeration value="OW" />
      <xs:enumeration value="SG" />
      <xs:enumeration value="SH" />
      <xs:enumeration value="SO" />
      <xs:enumeration value="SZ" />
      <xs:enumeration value="TG" />
      <xs:enumeration value="TI" />
      <xs:enumeration value="UR" />
      <xs:enumeration value="VD" />
      <xs:enumeration value="VS" />
      <xs:enumeration value="ZG" />
      <xs:enumeration value="ZH" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="CivilStatusAndDateType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="Status" type="tns:CivilStatusType" />
      <xs:element minOccurs="0" maxOccurs="1" name="ValidAsOf" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="CivilStatusType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="unknown" />
      <xs:enumeration value="single" />
      <xs:enumeration value="married" />
      <xs:enumeration value="widowed" />
      <xs:enumeration value="divorced" />
      <xs:enumeration value="separated" />
      <xs:enumeration value="registeredPartnership" />
      <xs:enumeration value="partnershipDissolvedByLaw" />
      <xs:enumeration value="partnershipDissolvedByDeath" />
      <xs:enumeration value="partnershipDissolvedByDeclarationOfLost" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="LanguageCodeType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="de" />
      <xs:enumeration value="fr" />
      <xs:enumeration value="it" />
      <xs:enumeration value="rm" />
      <xs:enumeration value="en" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="CantonAndEXType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="AG" />
      <xs:enumeration value="AI" />
      <xs:enumeration value="AR" />
      <xs:enumeration value="BE" />
      <xs:enumeration value="BL" />
      <xs:enumeration value="BS" />
      <xs:enumeration value="FR" />
      <xs:enumeration value="GE" />
      <xs:enumeration value="GL" />
      <xs:enumeration value="GR" />
      <xs:enumeration value="JU" />
      <xs:enumeration value="LU" />
      <xs:enumeration value="NE" />
      <xs:enumeration value="NW" />
      <xs:enumeration value="OW" />
      <xs:enumeration value="SG" />
      <xs:enumeration value="SH" />
      <xs:enumeration value="SO" />
      <xs:enumeration value="SZ" />
      <xs:enumeration value="TG" />
      <xs:enumeration value="TI" />
      <xs:enumeration value="UR" />
      <xs:enumeration value="VD" />
      <xs:enumeration value="VS" />
      <xs:enumeration value="ZG" />
      <xs:enumeration value="ZH" />
      <xs:enumeration value="EX" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="ResidenceCategoryType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="L" />
      <xs:enumeration value="B" />
      <xs:enumeration value="C" />
      <xs:enumeration value="G" />
      <xs:enumeration value="N" />
      <xs:enumeration value="S" />
      <xs:enumeration value="None" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="SexType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="F" />
      <xs:enumeration value="M" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="SocialInsuranceIdentificationType">
    <xs:sequence>
      <xs:choice minOccurs="1" maxOccurs="1">
        <xs:element minOccurs="0" maxOccurs="1" name="SV-AS-Number" type="xs:string" />
        <xs:element minOccurs="0" maxOccurs="1" name="unknown" type="tns:EmptyType" />
      </xs:choice>
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="RequestContextType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="CompanyName" type="tns:CompanyNameType" />
      <xs:element minOccurs="1" maxOccurs="1" name="LanguageCode" type="tns:LanguageCodeType" />
      <xs:element minOccurs="0" maxOccurs="1" name="MonitoringID" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="RequestID" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="TransmissionDate" type="xs:dateTime" />
      <xs:element minOccurs="0" maxOccurs="1" name="UserAgent" type="tns:UserAgentType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="UserAgentType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Certificate" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Name" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="Producer" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="StandardVersion" type="xs:decimal" />
      <xs:element minOccurs="0" maxOccurs="1" name="Version" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="CompanyUIDType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Delegate-UID-BFS" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="UID-BFS" type="tns:UIDBFSUnknownType" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="PaymentAddressBaseType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="AccountOwner" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="AccountOwnerSpecialAddress" type="tns:NameAndAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="FinancialInstitution" type="tns:NameAndAddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="IBAN" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="NameAndAddressType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Address" type="tns:AddressType" />
      <xs:element minOccurs="0" maxOccurs="1" name="Name" type="xs:string" />
    </xs:sequence>
  </xs:complexType>
  <xs:complexType name="TimePeriodType">
    <xs:sequence>
      <xs:element minOccurs="1" maxOccurs="1" name="from" type="xs:date" />
      <xs:element minOccurs="1" maxOccurs="1" name="until" type="xs:date" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="YesNoUnknownType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="Yes" />
      <xs:enumeration value="No" />
      <xs:enumeration value="Unknown" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="EmptySimpleType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="NotificationType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Description" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="1" name="DescriptionCode" type="xs:string" />
      <xs:element minOccurs="1" maxOccurs="1" name="QualityLevel" type="tns:QualityLevelType" />
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name="QualityLevelType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="Info" />
      <xs:enumeration value="Warning" />
      <xs:enumeration value="Error" />
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name="DomainType">
    <xs:restriction base="xs:string">
      <xs:enumeration value="UVG-LAA" />
      <xs:enumeration value="UVGZ-LAAC" />
      <xs:enumeration value="KTG-AMC" />
      <xs:enumeration value="KU-AC" />
    </xs:restriction>
  </xs:simpleType>
  <xs:complexType name="FaultStateType">
    <xs:sequence>
      <xs:element minOccurs="0" maxOccurs="1" name="Code" type="xs:string" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Error" type="tns:NotificationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Warning" type="tns:NotificationType" />
      <xs:element minOccurs="0" maxOccurs="unbounded" name="Info" type="tns:NotificationType" />
    </xs:sequence>
  </xs:complexType>
</xs:schema>
""";
    }
}
