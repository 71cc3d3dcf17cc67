/*
 * Lists four institution kinds; each member's EnumMember and Description text is its name with a
 * hyphen in place of the underscore.
 */
namespace Mibelio.Data.CS
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public enum InstitutionType { 
        [EnumMember(Value = "UVG-LAA"), Description("UVG-LAA")]
        UVG_LAA,
        [EnumMember(Value = "KTG-AMC"), Description("KTG-AMC")]
        KTG_AMC,
        [EnumMember(Value = "UVGZ-LAAC"),Description("UVGZ-LAAC")]
        UVGZ_LAAC,
        [EnumMember(Value = "KU-AC"), Description("KU-AC")]
        KU_AC
    }
}
