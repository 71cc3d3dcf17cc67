/*
 * Declares a lookup from names to types that also enumerates its types; Add and Resolve return a
 * resolver, and Resolve gives its result through an out parameter.
 */
using System;
using System.Collections.Generic;

namespace Alririo.Reflection
{
    public interface ITypeResolver : IReadOnlyDictionary<string, Type>, IEnumerable<Type>
    {
        TypeNameOptions TypeNameOptions { get; }

        ITypeResolver Add(IEnumerable<Type> types);
        ITypeResolver Add(string typeName, Type type);

        ITypeResolver Resolve(string typeName, out Type type);
        ITypeResolver Resolve(Type type, out string typeName);
    }
}
