/*
 * Lists residence categories, each serialised under its own EnumMember text.
 */
namespace Mibelio.Data.CS
{
    using System.Runtime.Serialization;

    public enum ResidenceCategory {
        [EnumMember(Value = "shortTerm-L")]
        ShortTermL,
        [EnumMember(Value = "annual-B")]
        AnnualB,
        [EnumMember(Value = "settled-C")]
        SettledC,
        [EnumMember(Value = "crossBorder-G")]
        CrossBorderG,
        [EnumMember(Value = "asylumSeeker-N")]
        AsylumSeekerN,
        [EnumMember(Value = "needForProtection-S")]
        NeedForProtectionS,
        /// <summary>
        /// Has no EnumMember, so serializers that honour that attribute write the plain member
        /// name.
        /// </summary>
        OthersNotSwiss
    }
}
