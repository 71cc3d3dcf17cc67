/*
 * Delegate that names a type, given the casing, suffixes and alias maps of the TypeNameOptions
 * that invokes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Alririo.Reflection
{
    public delegate string TypeNameSelector(Type type,
        TypeNameCase typeNameCase, IEnumerable<string> suffixes,
        IReadOnlyDictionary<string, string> namespaceAliases,
        IReadOnlyDictionary<Type, string> typeNamespaceAliases);
}
