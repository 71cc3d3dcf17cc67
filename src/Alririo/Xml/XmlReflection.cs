/*
 * Reads the Namespace of the single XmlTypeAttribute or XmlRootAttribute on T. Single throws when
 * there is none or more than one.
 */
using System.Linq;
using System.Xml.Serialization;
using Alririo.Reflection;

namespace Alririo.Xml
{
    public static class XmlReflection
    {
        public static string GetTypeNamespace<T>()
        {
            return Attributes.Get<XmlTypeAttribute, T>().Single().Namespace;
        }

        public static string GetRootNamespace<T>()
        {
            return Attributes.Get<XmlRootAttribute, T>().Single().Namespace;
        }
    }
}
