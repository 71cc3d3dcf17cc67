/*
 * Maps lookup names to types in an immutable dictionary. Add and Resolve leave the instance
 * unchanged and return a resolver holding any new entries, so callers must keep the returned
 * value. Names come from the TypeNameSelectors of the TypeNameOptions, one per selector per type.
 * Resolve(string) first looks the name up directly. For a bracketed generic name it finds the open
 * form, resolves each argument, closes the type with MakeGenericType and registers it under the
 * requested name.
 */
using Alririo.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Alririo.Reflection
{
    public class TypeResolver : ITypeResolver
    {
        private readonly ImmutableDictionary<string, Type> types;

        public TypeResolver(IEnumerable<Type> types)
            : this(types, TypeNameOptions.Default) { }

        public TypeResolver(IEnumerable<Type> types, TypeNameOptions options)
        {
            // Memoize lets CheckDuplicateKeys and AddRange share a single enumeration of the
            // type-by-selector pairs.
            var kvs = types.SelectMany(type =>
                options.TypeNameSelectors.Select(selector => selector(type)).Select(name => KeyValuePair.Create(name, type)))
                .Memoize();

            // Any key produced twice throws, even by the same type. E.g. with
            // Default.AddTypeNameSelectors(t => t.Name), a non-generic Order in a namespace with
            // no alias yields "Order" twice.
            CheckDuplicateKeys(kvs);
            this.types = ImmutableDictionary<string, Type>.Empty.AddRange(kvs);
            TypeNameOptions = options;
        }

        public TypeResolver(string typeName, Type type, TypeNameOptions options)
        {
            types = ImmutableDictionary<string, Type>.Empty.Add(typeName, type);
            TypeNameOptions = options;
        }

        public TypeNameOptions TypeNameOptions { get; }

        /// <summary>
        /// Returns null for an unknown name instead of throwing KeyNotFoundException.
        /// </summary>
        public Type this[string key] { get => types.TryGetValue(key, out var type) ? type : null; }

        public IEnumerable<string> Keys { get => types.Keys; }
        
        public IEnumerable<Type> Values { get => types.Values; }

        public int Count { get => types.Count; }

        public ITypeResolver Add(IEnumerable<Type> types)
        {
            // Types already present are skipped; a type that only shares a Name with one of them is
            // added.
            types = types.Except(this.types.Values);

            // Except is lazy and set-based, so repeated input types collapse; the sequence is
            // enumerated by Any and again by SetItems.
            if (types.Any())
            {
                // Unlike the constructor, SetItems never throws on clashes. A name already mapped
                // to another type is overwritten, and a name produced twice keeps the last type.
                var newTypes = this.types.SetItems(types.SelectMany(type =>
                    (TypeNameOptions.TypeNameSelectors.Select(selector => selector(type)))
                    .Select(name => KeyValuePair.Create(name, type))));

                // SetItems returns the same instance when every pair is already present, and then
                // no new resolver is built.
                if (!object.ReferenceEquals(newTypes, this.types))
                {
                    return new TypeResolver(newTypes, this.TypeNameOptions);
                }

                return this;
            }

            return this;
        }

        public ITypeResolver Add(string typeName, Type type)
        {
            var newTypes = types;
            // TryAdd works on a local copy and leaves the field untouched. It fails when the name
            // exists for any type, so the first registration for a name wins.
            if (ImmutableInterlocked.TryAdd(ref newTypes, typeName, type))
            {
                return new TypeResolver(newTypes, TypeNameOptions);
            }

            return this;
        }

        /// <summary>
        /// The returned resolver may hold a newly closed generic type, so keeping it caches that
        /// name. On a miss the type is null and this is returned.
        /// </summary>
        public ITypeResolver Resolve(string typeName, out Type type)
        {
            if (!types.TryGetValue(typeName, out type))
            {
                return ResolveGenericType(typeName, out type);
            }

            return this;
        }

        /// <summary>
        /// Registers every name the selectors produce for the type and returns the first that
        /// names it as typeName; a name already taken by another type stays with that type.
        /// </summary>
        public ITypeResolver Resolve(Type type, out string typeName)
        {
            typeName = null;

            var currentResolver = (ITypeResolver)this;

            foreach (var selector in TypeNameOptions.TypeNameSelectors)
            {
                var tn = selector.Invoke(type);
                currentResolver = currentResolver.Add(tn, type);

                // The name maps to this type either because it was just added or because it was
                // already registered to it. If every name belongs to another type, typeName stays
                // null.
                if (typeName == null && currentResolver[tn] == type)
                {
                    typeName = tn;
                }
            }

            return currentResolver;
        }

        public bool ContainsKey(string key)
        {
            return types.ContainsKey(key);
        }

        public bool TryGetValue(string key, out Type value)
        {
            return types.TryGetValue(key, out value);
        }

        public IEnumerator<Type> GetEnumerator()
        {
            return types.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator<KeyValuePair<string, Type>> IEnumerable<KeyValuePair<string, Type>>.GetEnumerator()
        {
            return types.GetEnumerator();
        }

        private static void CheckDuplicateKeys(IEnumerable<KeyValuePair<string, Type>> kvs)
        {
            // Groups by key. Every key with two or more values gets its own line in the exception
            // message, listing its types.
            var duplicates = kvs.ToLookup(kv => kv.Key, kv => kv.Value).Where(g => g.Count() >= 2).ToArray();

            if (duplicates.Any())
            {
                throw new InvalidOperationException(string.Join("\n", duplicates.Select(g => "'" + g.ToStringInline() + "' types have the same key '" + g.Key + "'")));
            }
        }

        /// <summary>
        /// Wraps an already-built dictionary without checks, keeping the same options; Add uses it.
        /// </summary>
        private TypeResolver(ImmutableDictionary<string, Type> types, TypeNameOptions options)
        {
            this.types = types;
            TypeNameOptions = options;
        }

        private ITypeResolver ResolveGenericType(string typeName, out Type type)
        {
            // E.g. "Page[Order]" gives the open form "Page[]". That form is found only if the open
            // Page<> was registered, since GetTypeName names it that way.
            var (gtypeName, gparamNames) = TypeNameOptions.ParseGenericTypeName(typeName);

            if (gtypeName == null)
            {
                type = null;
                return this;
            }

            var currentResolver = ResolveEmptyGenericType(gtypeName, out var gtype);
            if (gtype == null)
            {
                type = null;
                return this;
            }

            var typeArgs = new Type[gparamNames.Length];
            for (int i = 0; i < typeArgs.Length; i++)
            {
                // Each argument name goes back through Resolve, so a bracketed argument is itself
                // resolved as a generic.
                currentResolver = Resolve(gparamNames[i], out var typeArg);
                typeArgs[i] = typeArg;
            }

            // An argument that could not be resolved gives no type, as an unknown name does.
            if (typeArgs.Contains(null))
            {
                type = null;
                return this;
            }

            // MakeGenericType throws ArgumentException if an argument breaks a constraint of the
            // open type. The result is keyed by the exact requested text, so the same type written
            // with different spacing gets separate keys.
            type = gtype.MakeGenericType(typeArgs);
            return currentResolver.Add(typeName, type);
        }

        private ITypeResolver ResolveEmptyGenericType(string gtypeName, out Type gtype)
        {
            // A plain lookup: gtype is null when the open form is not registered.
            types.TryGetValue(gtypeName, out gtype);
            return this;
        }
    }
}
