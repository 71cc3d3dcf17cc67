/*
 * Declares an enumerable set of assemblies whose Include overloads add assemblies by name or path
 * and return the collection for chaining.
 */
using Alririo.Core;
using System.Collections.Generic;
using System.Reflection;

namespace Alririo.Reflection
{
    public interface IAssemblyCollection : IEnumerable<Assembly>
    {
        IAssemblyCollection Include(IEnumerable<AssemblyName> assemblyNames);
        IAssemblyCollection Include(IEnumerable<string> assemblyPaths);
    }
}
