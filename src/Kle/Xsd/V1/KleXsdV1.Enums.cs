// Kle.Xsd.V1: the KLE 2018-09-01 message classes the program builds and reads, in the form of
// generated XmlSerializer classes (element names, namespaces, choices, *Specified flags).
using System.Xml.Serialization;

namespace Kle.Xsd.V1
{
    /// <summary>
    /// Member names are the XML text: sport is written and read as sport, and text that matches no
    /// member makes reading throw. A property of an enum type with no Specified partner is always
    /// written, using the first member when unset.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum ActivityAtTimeOfAccidentType
    {
        sport,
        game,
        household,
        traffic,
        gardening,
        other,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum BodyOrientedPartType
    {
        multiple,
        /// <summary>
        /// internal is a C# keyword, so the member is named Internal and XmlEnum restores the
        /// lowercase text.
        /// </summary>
        [XmlEnum("internal")] Internal,
        unknown,
    }

    /// <summary>
    /// Used inside PartOfBodyType.Items, where the enum's type alone names the BodyPart element.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum BodyPartType
    {
        head,
        eye,
        neck,
        shoulder,
        back,
        trunk,
        arm,
        hand,
        finger,
        hip,
        leg,
        knee,
        foot,
        toe,
    }

    /// <summary>
    /// Twenty-six codes; CantonAndEXType below repeats them and adds EX, so a property of this type
    /// cannot hold EX.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum CantonAddressType
    {
        AG,
        AI,
        AR,
        BE,
        BL,
        BS,
        FR,
        GE,
        GL,
        GR,
        JU,
        LU,
        NE,
        NW,
        OW,
        SG,
        SH,
        SO,
        SZ,
        TG,
        TI,
        UR,
        VD,
        VS,
        ZG,
        ZH,
    }

    [XmlType(Namespace = Ns.Common)]
    public enum CantonAndEXType
    {
        AG,
        AI,
        AR,
        BE,
        BL,
        BS,
        FR,
        GE,
        GL,
        GR,
        JU,
        LU,
        NE,
        NW,
        OW,
        SG,
        SH,
        SO,
        SZ,
        TG,
        TI,
        UR,
        VD,
        VS,
        ZG,
        ZH,
        EX,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum CategoryPredefinedType
    {
        /// <summary>
        /// Member names go out unchanged as the category text; a value of this type is the
        /// CategoryPredefined choice of TaxAtSourceCategoryType.
        /// </summary>
        A0N,
        A1N,
        A2N,
        B0N,
        B1N,
        B2N,
        C0N,
        C1N,
        C2N,
        D0N,
        E0N,
        H1N,
        L0N,
        L1N,
        M0N,
        N0N,
        P0N,
    }

    /// <summary>
    /// unknown comes first, so an unset CivilStatusAndDateType.Status is written as unknown.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum CivilStatusType
    {
        unknown,
        single,
        married,
        widowed,
        divorced,
        separated,
        registeredPartnership,
        partnershipDissolvedByLaw,
        partnershipDissolvedByDeath,
        partnershipDissolvedByDeclarationOfLost,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum ContentTypeType
    {
        /// <summary>
        /// XmlEnum maps each member to a media type text, for example imagepng to image/png, since
        /// C# names cannot contain a slash.
        /// </summary>
        [XmlEnum("application/pdf")] applicationpdf,
        [XmlEnum("image/jpeg")] imagejpeg,
        [XmlEnum("image/png")] imagepng,
        [XmlEnum("image/tiff")] imagetiff,
    }

    [XmlType(Namespace = Ns.Common)]
    public enum DomainType
    {
        /// <summary>
        /// C# names cannot contain hyphens, so each member drops them and XmlEnum restores the
        /// text: UVGLAA is written as UVG-LAA.
        /// </summary>
        [XmlEnum("UVG-LAA")] UVGLAA,
        [XmlEnum("UVGZ-LAAC")] UVGZLAAC,
        [XmlEnum("KTG-AMC")] KTGAMC,
        [XmlEnum("KU-AC")] KUAC,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum EmploymentContractType
    {
        /// <summary>
        /// indefiniteSalaryMth is first, so an unset ContractType.KindOf is written with that
        /// value.
        /// </summary>
        indefiniteSalaryMth,
        indefiniteSalaryMthAWT,
        indefiniteSalaryHrs,
        indefiniteSalaryNoTimeConstraint,
        fixedSalaryMth,
        fixedSalaryHrs,
        fixedSalaryNoTimeConstraint,
        apprentice,
        internshipContract,
    }

    [XmlType(Namespace = Ns.Common)]
    public enum EmptySimpleType
    {
        /// <summary>
        /// Single member; since there is only one value, what carries information is whether the
        /// attribute is present, which ParagraphAnswerType.optionalSpecified decides.
        /// </summary>
        [XmlEnum("")] Item,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum ExpectedIncapacityToWorkType
    {
        lessThan3Days,
        from3DaysTo30Days,
        moreThan30Days,
        unknown,
    }

    /// <summary>
    /// Choice enums: each member name must equal an element name of the Item or Items it steers,
    /// and IncludeInSchema false keeps them out of schemas. The first member is the default, so a
    /// new RegistrationIncidentDateType names AccidentDate until ItemElementName is set.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType { AccidentDate, AccidentDateEstimation, ActualDateTime, InPast, UnknownAccidentDate }

    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType1 { BeginIncapacitiesToWork, DateOfBirth }

    /// <summary>
    /// Steers TakeWorkUpFullyType: a value of ExpectedIncapacityToWorkType must go with
    /// ExpectedIncapacityToWork, and an EmptyType with Unknown.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType2 { ExpectedIncapacityToWork, ExpectedLastDayOfIncapacityToWork, TakeWorkUpFullyDate, Unknown }

    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType3 { CategoryOpen, CategoryPredefined, TaxAtSourceCode }

    /// <summary>
    /// StoryIncidentDateTimeType.Item maps only Date and DateTime, so ItemElementName must be set
    /// to one of these before writing; the default member ActualDateTime matches neither element.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType4 { ActualDateTime, Date, DateTime, InPast }

    /// <summary>
    /// Pairs with BalanceType; FavourCompany is first, so an unset ItemElementName writes the
    /// amount as FavourCompany.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType5 { FavourCompany, FavourInstitution }

    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType6 { Url, WebServiceUri }

    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType7 { RequestID, ResponseID }

    /// <summary>
    /// Steers ParagraphValueType, one name per CLR type, except Date and DateTime, which both carry
    /// a DateTime.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemChoiceType8 { Boolean, Date, DateTime, Double, Integer, String, YesNoUnknown }

    /// <summary>
    /// In the Container namespace; InstitutionType keeps an array of these in step with its Items,
    /// one name per item.
    /// </summary>
    [XmlType(Namespace = Ns.Container, IncludeInSchema = false)]
    public enum ItemsChoiceType { Contract, CustomerIdentity, Domain }

    /// <summary>
    /// An array of these runs in step with ValidToType.Items.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration, IncludeInSchema = false)]
    public enum ItemsChoiceType1 { TakeWorkUpFullyDate, Unknown, ValidTo }

    /// <summary>
    /// de is first, so ParticularsType.LanguageCode and RequestContextType.LanguageCode are written
    /// as de when unset.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum LanguageCodeType
    {
        de,
        fr,
        it,
        rm,
        en,
    }

    /// <summary>
    /// Declared is first and is therefore what an unset StateType.Process writes.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum MainStateType
    {
        Declared,
        InProcess,
        Stopped,
        Closed,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum OtherInsurancePredefinedType
    {
        [XmlEnum("IV-AI")] IVAI,
        [XmlEnum("MV-AM")] MVAM,
        [XmlEnum("KVG-LAMal")] KVGLAMal,
        [XmlEnum("UVG-LAA")] UVGLAA,
        [XmlEnum("KTG-AMC")] KTGAMC,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum PositionPartType
    {
        left,
        right,
        both,
        unknown,
    }

    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum PositionType
    {
        highestCadre,
        middleCadre,
        lowerCadre,
        lowestCadre,
        noCadre,
    }

    /// <summary>
    /// Info is first, so an unset NotificationType.QualityLevel is written as Info.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum QualityLevelType
    {
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// None is an ordinary member text; leaving the value out altogether is done through
    /// ParticularsType.ResidenceCategorySpecified.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum ResidenceCategoryType
    {
        L,
        B,
        C,
        G,
        N,
        S,
        None,
    }

    /// <summary>
    /// Member names match the element names of SalaryBasesType one to one.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum SalaryBaseCodeType
    {
        BasicWages,
        FamilyIncomeSupplement,
        Gratuity,
        OtherSupplements,
        VacationAndPublicHolidayCompensation,
    }

    /// <summary>
    /// ParticularsType.Sex has no Specified flag, so it is always written, and an unset value comes
    /// out as F.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum SexType
    {
        F,
        M,
    }

    /// <summary>
    /// InjuredPartOfBodyType picks TypeOfInjury for a value of this enum, and OtherTypeOfInjury
    /// when free text is given as a string instead.
    /// </summary>
    [XmlType(Namespace = Ns.IncidentDeclaration)]
    public enum TypeOfInjuryType
    {
        fracture,
        dislocation,
        sprain,
        contusion,
        wound,
        burn,
        poisoning,
        other,
    }

    /// <summary>
    /// Yes is first: properties of this type with no Specified flag, such as
    /// AccidentDescriptionType.PoliceReportExists and StateType.Coverage, are written as Yes when
    /// left unset.
    /// </summary>
    [XmlType(Namespace = Ns.Common)]
    public enum YesNoUnknownType
    {
        Yes,
        No,
        Unknown,
    }

}
