/*
 * Tags the SOAP envelope namespace and its Fault element name onto an enum and its only member.
 */
namespace Alririo.Xml.Security
{
    using System.Xml.Serialization;


    /// <remarks/>
    [Alririo.ComponentModel.RTagAttribute("http://schemas.xmlsoap.org/soap/envelope/")]
    public enum SoapFaultTag
    {
        [Alririo.ComponentModel.RTagAttribute("Fault")]
        Fault,
    }
}
