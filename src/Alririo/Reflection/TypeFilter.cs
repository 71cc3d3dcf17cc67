using System;
using System.Collections.Immutable;

namespace Alririo.Reflection
{
    /// <summary>
    /// Immutable set of the namespaces whose types are taken; IncludeNamespace returns a new
    /// instance.
    /// </summary>
    public class TypeFilter
    {
        public TypeFilter()
            : this(ImmutableHashSet<string>.Empty)
        {
        }

        private TypeFilter(ImmutableHashSet<string> namespaces)
        {
            this.namespaces = namespaces;
        }

        public TypeFilter IncludeNamespace(string @namespace) => new TypeFilter(this.namespaces.Add(@namespace));

        /// <summary>
        /// Only top-level types of an included namespace match.
        /// </summary>
        public bool Match(Type type) => !type.IsNested && type.Namespace != null && this.namespaces.Contains(type.Namespace);

        private readonly ImmutableHashSet<string> namespaces;
    }
}
