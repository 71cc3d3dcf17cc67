/*
 * Keeps assemblies in insertion order without duplicates; Include calls chain from Empty, and the
 * name and path overloads load each assembly and fold it into the collection built so far.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;

namespace Alririo.Reflection
{
    /// <summary>
    /// Immutable list of distinct assemblies; each Include returns a new collection.
    /// </summary>
    public class AssemblyCollection : IAssemblyCollection
    {
        /// <summary>
        /// The only starting point, as the constructor is private.
        /// </summary>
        public static AssemblyCollection Empty { get; } = new AssemblyCollection(ImmutableList<Assembly>.Empty);

        private AssemblyCollection(ImmutableList<Assembly> assemblies)
        {
            this.assemblies = assemblies;
        }

        /// <summary>
        /// Hands back this same instance when the assembly is already listed, so a duplicate adds
        /// nothing.
        /// </summary>
        public AssemblyCollection Include(Assembly assembly) => this.assemblies.Contains(assembly) ? this : new AssemblyCollection(this.assemblies.Add(assembly));

        public IAssemblyCollection Include(IEnumerable<AssemblyName> assemblyNames) => assemblyNames.Aggregate(this, (c, name) => c.Include(Assembly.Load(name)));

        public IAssemblyCollection Include(IEnumerable<string> assemblyPaths) => assemblyPaths.Aggregate(this, (c, path) => c.Include(Assembly.LoadFrom(path)));

        public IEnumerator<Assembly> GetEnumerator() => this.assemblies.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        private readonly ImmutableList<Assembly> assemblies;
    }
}
