using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Options;

namespace Alririo.Reflection
{
    public static class Attributes
    {
        public static IEnumerable<TAttribute> Get<TAttribute>(Type type) where TAttribute : Attribute => type.GetCustomAttributes<TAttribute>(true);

        public static IEnumerable<TAttribute> Get<TAttribute, T>() where TAttribute : Attribute => Get<TAttribute>(typeof(T));

        /// <summary>
        /// The attributes of the enum field that declares the value.
        /// </summary>
        public static IEnumerable<TAttribute> GetEnumAttributes<TAttribute, TEnum>(TEnum value) where TAttribute : Attribute => typeof(TEnum).GetField(value.ToString()).GetCustomAttributes<TAttribute>(false);
    }

    public static class AssemblyExtensions
    {
        public static string GetTitle(this Assembly self) => self.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? self.GetName().Name;

        /// <summary>
        /// Title and version on one line.
        /// </summary>
        public static string GetBanner(this Assembly self) => $"{self.GetTitle()} {self.GetName().Version}";
    }

    public static class OptionSetExtensions
    {
        /// <summary>
        /// The option lines that the option set writes for help.
        /// </summary>
        public static string GetDescription(this OptionSet self)
        {
            var writer = new StringWriter();
            self.WriteOptionDescriptions(writer);
            return writer.ToString();
        }
    }
}
