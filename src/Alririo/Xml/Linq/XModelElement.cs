using System.Xml.Linq;
using Alririo.ComponentModel;

namespace Alririo.Xml.Linq
{
    /// <summary>
    /// An XML element read through the tags of an enum: child elements are found by the names the
    /// tags have in their RTagSpace.
    /// </summary>
    public abstract class XModelElement<TEnum> where TEnum : struct
    {
        protected XModelElement(RTag<TEnum> tag, XElement content)
        {
            Tag = tag;
            Content = content;
        }

        public RTag<TEnum> Tag { get; }

        public XElement Content { get; }

        protected XElement ChildElement<TChild>(TChild childTag) where TChild : struct => Content.Element(RTag.Create(childTag).XName());
    }
}
