/*
 * Holds immutable settings for turning types into lookup names, and applies them. Every setter
 * returns a new instance built through the five-argument constructor, or this when nothing
 * changes, so one instance can be shared. TypeNameSelectors binds each stored selector to this
 * instance's case, suffixes and alias maps, giving plain Func<Type, string> delegates that
 * TypeResolver calls once per type. The default selector strips listed suffixes, converts case and
 * prefixes a namespace alias, writing generic arguments in square brackets. ParseGenericTypeName
 * splits such bracketed names back into the open form and the argument names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using static System.Linq.EnumerableEx;

namespace Alririo.Reflection
{
    public class TypeNameOptions
    {
        /// <summary>
        /// PascalCase, only the built-in selector, no suffixes and no aliases, so List&lt;int&gt;
        /// is named "List[Int32]".
        /// </summary>
        public static readonly TypeNameOptions Default = new TypeNameOptions(
            TypeNameCase.PascalCase,
            Return(DefaultTypeNameSelector),
            Enumerable.Empty<string>(),
            ImmutableDictionary<string, string>.Empty,
            ImmutableDictionary<Type, string>.Empty);

        /// <summary>
        /// Each read returns a new delegate over GetTypeName, so unlike adapted Func selectors it
        /// uses every setting passed to it.
        /// </summary>
        public static TypeNameSelector DefaultTypeNameSelector
        {
            get
            {
                return (type, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases) =>
                    GetTypeName(type, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases);
            }
        }

        /// <summary>
        /// The same brackets are written by GetTypeName and read by ParseGenericTypeName, so the
        /// two stay in step.
        /// </summary>
        private const char GenericBegin = '[';
        private const char GenericEnd = ']';

        /// <summary>
        /// Never empty after construction. Order matters: TypeResolver.Resolve(Type) keeps the
        /// first name that is free.
        /// </summary>
        private readonly IEnumerable<TypeNameSelector> typeNameSelectors;
        private readonly ImmutableDictionary<string, string> namespaceAliases;
        private readonly ImmutableDictionary<Type, string> typeNamespaceAliases;

        /// <summary>
        /// Returns (null, null) when the name has no '[' or starts with one, since gbegin must be
        /// above 0. Otherwise the text after '[' goes through TrimEnd(1), is split on every comma,
        /// and each piece is trimmed. The base becomes the open form with one slot per piece, e.g.
        /// two pieces give "Dictionary[,]", the same text GetTypeName writes for an open
        /// definition. Split yields at least one piece, so the count passed on is never zero.
        /// </summary>
        public static (string baseName, string[] genericParams) ParseGenericTypeName(string typeName)
        {
            var gbegin = typeName.IndexOf(GenericBegin);
            if (gbegin > 0)
            {
                var baseName = typeName.Substring(0, gbegin);
                var genericParams = typeName.Substring(gbegin + 1).TrimEnd(1)
                    .Split(',').Select(gparam => gparam.Trim()).ToArray();

                return (GetEmptyGenericTypeName(baseName, genericParams.Length), genericParams);
            }

            return (null, null);
        }

        public TypeNameOptions(params string[] suffixes)
            : this(TypeNameCase.PascalCase, suffixes.AsEnumerable()) { }

        public TypeNameOptions(TypeNameCase typeNameCase, params string[] suffixes)
            : this(typeNameCase, suffixes.AsEnumerable()) { }

        /// <summary>
        /// Keeps the default selector and no aliases; the two params overloads above only supply
        /// PascalCase.
        /// </summary>
        public TypeNameOptions(TypeNameCase typeNameCase, IEnumerable<string> suffixes)
            : this(typeNameCase, Return(DefaultTypeNameSelector), suffixes, 
                  ImmutableDictionary<string, string>.Empty,
                  ImmutableDictionary<Type, string>.Empty) { }

        public TypeNameOptions(TypeNameSelector typeNameSelector, params TypeNameSelector[] typeNameSelectors)
            : this(TypeNameCase.PascalCase, typeNameSelector, typeNameSelectors) { }

        /// <summary>
        /// StartWith puts the required first selector ahead of the rest, so call order becomes the
        /// selectors' priority.
        /// </summary>
        public TypeNameOptions(TypeNameCase typeNameCase, TypeNameSelector typeNameSelector, params TypeNameSelector[] typeNameSelectors)
            : this(typeNameCase, typeNameSelectors.StartWith(typeNameSelector), Enumerable.Empty<string>(),
                  ImmutableDictionary<string, string>.Empty,
                  ImmutableDictionary<Type, string>.Empty) { }

        public TypeNameOptions(Func<Type, string> typeNameSelector, params Func<Type, string>[] typeNameSelectors)
            : this(TypeNameCase.PascalCase, typeNameSelector, typeNameSelectors) { }

        /// <summary>
        /// Plain Func selectors are adapted to ignore case, suffixes and aliases, so their names
        /// are used exactly as returned.
        /// </summary>
        public TypeNameOptions(TypeNameCase typeNameCase, Func<Type, string> typeNameSelector, params Func<Type, string>[] typeNameSelectors)
            : this(typeNameCase, ToRichTypeNameSelectors(typeNameSelectors.StartWith(typeNameSelector)), Enumerable.Empty<string>(),
                  ImmutableDictionary<string, string>.Empty,
                  ImmutableDictionary<Type, string>.Empty) { }

        public IEnumerable<string> Suffixes { get; } = Enumerable.Empty<string>();

        /// <summary>
        /// The main constructor, which every other constructor reaches. Null suffixes and null
        /// alias maps become empty collections.
        /// </summary>
        public TypeNameOptions(
            TypeNameCase typeNameCase,
            IEnumerable<TypeNameSelector> typeNameSelectors, IEnumerable<string> suffixes,
            ImmutableDictionary<string, string> namespaceAliases,
            ImmutableDictionary<Type, string> typeNamespaceAliases)
        {
            TypeNameCase = typeNameCase;
            Suffixes = suffixes ?? Enumerable.Empty<string>();

            this.typeNameSelectors = typeNameSelectors ?? Return(DefaultTypeNameSelector);

            // A null or empty selector list is replaced by the default selector. A lazy sequence
            // such as a Concat is enumerated here and again on each read of TypeNameSelectors.
            if (typeNameSelectors != null && typeNameSelectors.Any())
            {
                this.typeNameSelectors = typeNameSelectors;
            }
            else
            {
                this.typeNameSelectors = Return(DefaultTypeNameSelector);
            }

            this.namespaceAliases = namespaceAliases ?? ImmutableDictionary<string, string>.Empty;
            this.typeNamespaceAliases = typeNamespaceAliases ?? ImmutableDictionary<Type, string>.Empty;
        }

        public TypeNameCase TypeNameCase { get; }

        public IReadOnlyDictionary<string, string> NamespaceAliases => namespaceAliases;

        public IReadOnlyDictionary<Type, string> TypeNamespaceAliases => typeNamespaceAliases;

        /// <summary>
        /// Each read builds fresh wrappers lazily. Each wrapper passes this instance's case,
        /// suffixes and alias maps to its selector; the foreach variable is captured per iteration,
        /// so each wrapper calls its own selector.
        /// </summary>
        public IEnumerable<Func<Type, string>> TypeNameSelectors
        {
            get
            {
                if (typeNameSelectors.Any())
                {
                    foreach (var selector in typeNameSelectors)
                    {
                        yield return (type) =>
                            selector.Invoke(type, TypeNameCase, Suffixes, namespaceAliases, typeNamespaceAliases);
                    }
                }
                else
                {
                    yield return (type) =>
                        DefaultTypeNameSelector.Invoke(type, TypeNameCase, Suffixes, namespaceAliases, typeNamespaceAliases);
                }
            }
        }

        /// <summary>
        /// Builds a new instance and leaves this one unchanged, so shared instances such as Default
        /// are never altered.
        /// </summary>
        public TypeNameOptions SetTypeNameCase(TypeNameCase typeNameCase)
        {
            return new TypeNameOptions(typeNameCase, typeNameSelectors, Suffixes,
                namespaceAliases, typeNamespaceAliases);
        }

        /// <summary>
        /// Appends to the existing suffix list rather than replacing it. These are the suffixes to
        /// strip from type names, applied in list order by the private RemoveSuffixes.
        /// </summary>
        public TypeNameOptions RemoveSuffixes(params string[] suffixes)
        {
            return new TypeNameOptions(TypeNameCase, typeNameSelectors, Suffixes.Concat(suffixes), namespaceAliases, typeNamespaceAliases);
        }

        /// <summary>
        /// New selectors go after the existing ones, so in TypeResolver.Resolve(Type) they supply
        /// the name only when every earlier name is taken.
        /// </summary>
        public TypeNameOptions AddTypeNameSelectors(params TypeNameSelector[] selectors)
        {
            return new TypeNameOptions(TypeNameCase, typeNameSelectors.Concat(selectors), Suffixes,
                namespaceAliases, typeNamespaceAliases);
        }

        public TypeNameOptions AddTypeNameSelectors(params Func<Type, string>[] selectors)
        {
            return new TypeNameOptions(TypeNameCase, typeNameSelectors.Concat(ToRichTypeNameSelectors(selectors)), Suffixes,
                namespaceAliases, typeNamespaceAliases);
        }

        /// <summary>
        /// ImmutableDictionary.Add returns the same instance when the key already maps to an equal
        /// value, and then this is returned. A different alias for a namespace already present
        /// makes Add throw ArgumentException.
        /// </summary>
        public TypeNameOptions AddNamespaceAlias(string @namespace, string alias)
        {
            var newAliases = namespaceAliases.Add(@namespace, alias);
            if (newAliases == namespaceAliases)
            {
                return this;
            }

            return new TypeNameOptions(TypeNameCase, typeNameSelectors, Suffixes, newAliases, typeNamespaceAliases);
        }

        /// <summary>
        /// Same rules as AddNamespaceAlias, keyed by the exact Type. A type's own alias outranks
        /// the alias of its namespace.
        /// </summary>
        public TypeNameOptions AddTypeNamespaceAlias(Type type, string alias)
        {
            var newAliases = typeNamespaceAliases.Add(type, alias);
            if (newAliases == typeNamespaceAliases)
            {
                return this;
            }

            return new TypeNameOptions(TypeNameCase, typeNameSelectors, Suffixes, namespaceAliases, newAliases);
        }

        private static string GetTypeName(Type type, TypeNameCase typeNameCase, IEnumerable<string> suffixes,
            IReadOnlyDictionary<string, string> namespaceAliases, IReadOnlyDictionary<Type, string> typeNamespaceAliases)
        {
            // Generics take the bracket form; every other type goes straight to GetSimpleTypeName.
            if (type.IsGenericType)
            {
                var baseName = GetSimpleGenericTypeName(type, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases);
                // Closed generics recurse over their arguments, so under Default
                // Dictionary<string, List<int>> becomes "Dictionary[String, List[Int32]]". Each
                // argument gets its own suffix removal, casing and alias.
                if (type.GenericTypeArguments.Any())
                {
                    var genericParams = type.GenericTypeArguments.Select(arg =>
                        GetTypeName(arg, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases));
                    return string.Format("{0}{1}{2}{3}", baseName, GenericBegin,
                        string.Join(", ", genericParams), GenericEnd);
                }
                else
                {
                    // An open definition such as List<> has no arguments but has parameters, and
                    // becomes "List[]". A generic type with neither throws
                    // InvalidOperationException.
                    var typeInfo = type.GetTypeInfo();
                    if (typeInfo.GenericTypeParameters.Any())
                    {
                        return GetEmptyGenericTypeName(baseName, typeInfo.GenericTypeParameters.Length);
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }
                }
            }

            return GetSimpleTypeName(type, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases);
        }

        private static string GetSimpleTypeName(Type type, TypeNameCase typeNameCase, IEnumerable<string> suffixes,
            IReadOnlyDictionary<string, string> namespaceAliases, IReadOnlyDictionary<Type, string> typeNamespaceAliases)
        {
            // Suffixes are stripped from the raw name before casing, so they must be written in
            // the type's own casing. The alias is prefixed last, so suffix removal never touches
            // it.
            var simpleName = RemoveSuffixes(type.Name, suffixes);
            simpleName = ConvertCase(typeNameCase, simpleName);
            simpleName = AddNamespaceAlias(simpleName, type, typeNameCase, namespaceAliases, typeNamespaceAliases);

            return simpleName;
        }

        private static string GetSimpleGenericTypeName(Type type, TypeNameCase typeNameCase, IEnumerable<string> suffixes,
            IReadOnlyDictionary<string, string> namespaceAliases, IReadOnlyDictionary<Type, string> typeNamespaceAliases)
        {
            // Cuts the arity marker first, so "List`1" becomes "List" before suffixes are
            // stripped.
            var simpleName = RemoveSuffixes(type.Name.Remove(type.Name.IndexOf('`')), suffixes);
            simpleName = ConvertCase(typeNameCase, simpleName);
            simpleName = AddNamespaceAlias(simpleName, type, typeNameCase, namespaceAliases, typeNamespaceAliases);

            return simpleName;
        }

        private static string GetEmptyGenericTypeName(string typeName, int paramCount)
        {
            // Writes paramCount - 1 commas: a count of 1 gives "List[]" and 2 gives
            // "Dictionary[,]". A count of 0 would make new string throw, and neither caller passes
            // one.
            return string.Format("{0}{1}{2}{3}", typeName, GenericBegin, new string(',', paramCount - 1), GenericEnd);
        }

        /// <summary>
        /// Suffixes are applied in list order, each as a regex anchored at the end, so regex
        /// metacharacters in a suffix keep their regex meaning. A name equal to the suffix is kept
        /// whole: with suffixes ["Handler", "Command"], "CommandHandler" becomes "Command" and then
        /// stays "Command" instead of becoming empty.
        /// </summary>
        private static string RemoveSuffixes(string value, IEnumerable<string> suffixes)
        {
            return suffixes.Aggregate(value, (v, suffix) => v == suffix ? v :
                Regex.Replace(v, suffix + "$", string.Empty));
        }

        /// <summary>
        /// Casing is applied separately to the base name, to each generic argument and to the
        /// alias. Values outside the three enum members throw NotImplementedException.
        /// </summary>
        private static string ConvertCase(TypeNameCase typeNameCase, string value)
        {
            switch (typeNameCase)
            {
                case TypeNameCase.PascalCase:
                    return value;
                case TypeNameCase.CamelCase:
                    return value.ToCamelCase();
                case TypeNameCase.SnakeCase:
                    return value.ToSnakeCase();
                default:
                    throw new NotImplementedException();
            }
        }

        private static string AddNamespaceAlias(string typeName, Type type, TypeNameCase typeNameCase,
            IReadOnlyDictionary<string, string> namespaceAliases, IReadOnlyDictionary<Type, string> typeNamespaceAliases)
        {
            // The per-type alias short-circuits the namespace lookup, which matches only the exact
            // namespace string, not parent namespaces. E.g. namespace "Shop.Models" aliased
            // "Models" turns Order into "Models.Order" under PascalCase. It turns List<Order> into
            // "List[Models.Order]", because List's own namespace has no alias.
            if (typeNamespaceAliases.TryGetValue(type, out var alias) ||
                namespaceAliases.TryGetValue(type.Namespace, out alias))
            {
                alias = ConvertCase(typeNameCase, alias);
                return alias + "." + typeName; 
            }

            return typeName;
        }

        /// <summary>
        /// Adapted selectors ignore every option argument, so a plain Func&lt;Type, string&gt; is
        /// never affected by case, suffixes or aliases.
        /// </summary>
        private static IEnumerable<TypeNameSelector> ToRichTypeNameSelectors(
            IEnumerable<Func<Type, string>> typeNameSelectors)
        {
            foreach (var selector in typeNameSelectors)
            {
                yield return (type, typeNameCase, suffixes, namespaceAliases, typeNamespaceAliases) =>
                    selector.Invoke(type);
            }
        }
    }
}
