/*
 * Builds and queries a two-way mapping between the values of an enum and tag names that carry
 * revision ranges, read from RTagAttribute on the enum type and on its members. The constructor
 * must run its steps in order. Namespace names and their exclusive range come first, then the
 * local names of each value, then local names bound to overlapping namespaces, and last a reverse
 * table from tag name to enum tags. The tables are only read after construction. Each public query
 * fills in a missing revision, filters by it and caches the result in its own dictionary, locking
 * on that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alririo.Collections.Generic;
using Alririo.Reflection;

namespace Alririo.ComponentModel
{
    public class RTagSpace<TEnum> : ITagSpace where TEnum : struct
    {
        private static class Helpers
        {
            /// <summary>
            /// C# evaluates arguments left to right, so Reduce has already assigned exclusiveRange
            /// when it is passed as the second constructor argument.
            /// </summary>
            public static RStrings CreateNamespaceNames()
            {
                return new RStrings(Attributes.Get<RTagAttribute, TEnum>()
                    .SelectMany(attribute => attribute.EnumerateRStrings())
                    .ToArray()
                    .Reduce(out var exclusiveRange), exclusiveRange);
            }

            /// <summary>
            /// EnumerateLocalNamesLookupTuples yields one tuple per value from EnumEx.GetValues, so
            /// the table has a key for each of them.
            /// </summary>
            public static Dictionary<TEnum, RString[]> CreateLocalNamesLookupTable(IRange namespaceExclusiveRange)
            {
                return EnumerateLocalNamesLookupTuples(namespaceExclusiveRange).ToDictionary(s => s.Item1, s => s.Item2);
            }

            public static Dictionary<TEnum, RTagNames> CreateNamesLookupTable(Dictionary<TEnum, RString[]> localNamesLookupTable, RStrings namespaceNames)
            {
                return EnumerateNamesLookupTuples(localNamesLookupTable, namespaceNames).ToDictionary(s => s.Item1, s => s.Item2);
            }

            /// <summary>
            /// Inverts the names table. Each bound name becomes a key, and the list under it
            /// gathers one tag per enum value using that name, with the name's revision as the
            /// tag's revision. Two values that share a name at different revisions therefore land
            /// in the same list.
            /// </summary>
            public static Dictionary<TagName, RTags> CreateTagsLookupTable(Dictionary<TEnum, RTagNames> namesLookupTable)
            {
                var tagsByName = new Dictionary<TagName, List<RTag<TEnum>>>(TagNameEqualityComparer.IgnoreCase);

                foreach (var kv in namesLookupTable)
                {
                    foreach (var n in kv.Value.Names)
                    {
                        tagsByName.GetOrAdd((TagName) n, s => new List<RTag<TEnum>>()).Add(new RTag<TEnum>(n.Revision, kv.Key));
                    }
                }

                // Lookup by tag name ignores case in both the namespace and the local name, so
                // names differing only in case land in one entry, collected above under the same
                // comparer.
                return tagsByName.ToDictionary(kv => kv.Key, kv => new RTags(kv.Value.ToArray()), TagNameEqualityComparer.IgnoreCase);
            }

            private static IEnumerable<Tuple<TEnum, RString[]>> EnumerateLocalNamesLookupTuples(IRange namespaceExclusiveRange)
            {
                foreach (var key in EnumEx.GetValues<TEnum>())
                {
                    yield return Tuple.Create(key, EnumerateLocalNames(key, namespaceExclusiveRange).ToArray());
                }
            }

            /// <summary>
            /// Members with RTagAttribute get their attribute strings, reduced against the
            /// namespace exclusive range. Members without one get a single name from
            /// RString.DefaultFor.
            /// </summary>
            private static IEnumerable<RString> EnumerateLocalNames(TEnum value, IRange namespaceExclusiveRange)
            {
                var attributes = Attributes.GetEnumAttributes<RTagAttribute, TEnum>(value);

                if (attributes.Any())
                {
                    return attributes
                        .SelectMany(attribute => attribute.EnumerateRStrings())
                        .ToArray()
                        .Reduce(namespaceExclusiveRange);
                }

                return EnumerableEx.Return(RString.DefaultFor(value));
            }

            private static IEnumerable<Tuple<TEnum, RTagNames>> EnumerateNamesLookupTuples(
                Dictionary<TEnum, RString[]> localNamesLookupTable, RStrings namespaceNames)
            {
                foreach (var key in EnumEx.GetValues<TEnum>())
                {
                    // Both tables enumerate the same EnumEx.GetValues keys, so this indexer finds
                    // every key.
                    RTagName[] names = BindLocalAndNamespaceNames(localNamesLookupTable[key], namespaceNames).ToArray();

                    yield return Tuple.Create(key, new RTagNames(names));
                }
            }

            /// <summary>
            /// For each local name, yields one bound name for each namespace whose revision
            /// overlaps it, carrying only the intersection, and adds that intersection to
            /// usedRevision. If no namespace overlaps, or the local revision is infinite, it also
            /// yields the local name with an empty namespace over the local revision minus
            /// everything already bound. For example, a local name that overlaps no namespace
            /// yields just one namespace-less name.
            /// </summary>
            private static IEnumerable<RTagName> BindLocalAndNamespaceNames(RString[] localNames, RStrings namespaceNames)
            {
                foreach (var localName in localNames)
                {
                    int count = 0;
                    IRange usedRevision = Range.Empty;

                    foreach (var namespaceName in namespaceNames.Names)
                    {
                        var intersection = localName.Revision.Intersect(namespaceName.Revision);

                        if (!Range.IsEmpty(intersection))
                        {
                            count++;

                            yield return new RTagName(intersection, (string) localName, (string) namespaceName);

                            // usedRevision is updated after the yield. This is still done before
                            // the next namespace is checked, because callers drain the sequence
                            // with ToArray.
                            usedRevision = usedRevision.Add(intersection);
                        }
                    }

                    if (count == 0 || Range.IsInfinite(localName.Revision))
                    {
                        yield return new RTagName(localName.Revision.Subtract(usedRevision), (string) localName, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the reduced namespace names. LastRevisionRange is the largest of their revisions,
        /// or Range.Infinity when there are none.
        /// </summary>
        private class RStrings
        {
            public RStrings() : this(new RString[0], Range.Empty)
            {
            }

            public RStrings(RString[] names, IRange exclusiveRange)
            {
                Names = names;
                ExclusiveRange = exclusiveRange;
                LastRevisionRange = names.Length == 0 ? Range.Infinity : names.Select(n => n.Revision).Max();
            }

            public RString[] Names { get; }
            public IRange LastRevisionRange { get; }
            public IRange ExclusiveRange { get; }
        }

        /// <summary>
        /// Same last-revision rule as RStrings, applied to the bound names of one enum value. The
        /// parameterless form is the empty fallback that yields Range.Infinity.
        /// </summary>
        private class RTagNames
        {
            public RTagNames() : this(new RTagName[0])
            {
            }

            public RTagNames(RTagName[] names)
            {
                Names = names;
                LastRevisionRange = names.Length == 0 ? Range.Infinity : names.Select(n => n.Revision).Max();
            }

            public RTagName[] Names { get; }
            public IRange LastRevisionRange { get; }
        }

        /// <summary>
        /// Same last-revision rule over the tags that share one tag name. The empty form serves as
        /// the fallback for unknown names.
        /// </summary>
        private class RTags
        {
            public RTags() : this(new RTag<TEnum>[0])
            {
            }

            public RTags(RTag<TEnum>[] tags)
            {
                Tags = tags;
                LastRevisionRange = tags.Length == 0 ? Range.Infinity : tags.Select(n => n.Revision).Max();
            }

            public RTag<TEnum>[] Tags { get; }
            public IRange LastRevisionRange { get; }
        }

        private readonly RStrings namespaceNames;
        private readonly Dictionary<TEnum, RTagNames> namesLookupTable;
        private readonly Dictionary<TagName, RTags> tagsLookupTable;

        /// <summary>
        /// Each cache is guarded by a lock on the dictionary itself, so concurrent queries of the
        /// same kind are serialized while different kinds do not block each other.
        /// </summary>
        private readonly Dictionary<string, RString> namespaceCache = new Dictionary<string, RString>();
        private readonly Dictionary<IRange, RString[]> namespacesCache = new Dictionary<IRange, RString[]>();
        private readonly Dictionary<RTag<TEnum>, RTagName[]> namesCache = new Dictionary<RTag<TEnum>, RTagName[]>();
        private readonly Dictionary<RTagName, RTag<TEnum>[]> tagsCache = new Dictionary<RTagName, RTag<TEnum>[]>();

        public RTagSpace()
        {
            namespaceNames = Helpers.CreateNamespaceNames();
            var localNamesLookupTable = Helpers.CreateLocalNamesLookupTable(namespaceNames.ExclusiveRange);
            namesLookupTable = Helpers.CreateNamesLookupTable(localNamesLookupTable, namespaceNames);
            tagsLookupTable = Helpers.CreateTagsLookupTable(namesLookupTable);
        }

        /// <summary>
        /// Matches by exact, case-sensitive string equality. A miss caches the default result too,
        /// so later calls with that name skip the search.
        /// </summary>
        public RString Namespace(string namespaceName)
        {
            lock (namespaceCache)
            {
                return namespaceCache.GetOrAdd(namespaceName, n => GetNamespaceOrDefault(n));
            }
        }

        public RString[] NamespaceNames()
        {
            return NamespaceNames((IRange) null);
        }

        public RString[] NamespaceNames(int revision)
        {
            return NamespaceNames(Range.Create(revision));
        }

        /// <summary>
        /// A null revision becomes LastRevision(), the largest namespace revision, so calls without
        /// a revision and calls with that explicit range share one cache entry.
        /// </summary>
        public RString[] NamespaceNames(IRange revision)
        {
            lock (namespacesCache)
            {
                return namespacesCache.GetOrAdd(revision ?? LastRevision(), r => GetNamespacesOrEmpty(r));
            }
        }

        public RTagName[] Names(TEnum value)
        {
            return Names(value, (IRange) null);
        }

        public RTagName[] Names(TEnum value, int revision)
        {
            return Names(RTag.Create(value, revision));
        }

        public RTagName[] Names(TEnum value, IRange revision)
        {
            return Names(RTag.Create(value, revision));
        }

        /// <summary>
        /// The cache key is the tag after EnsureRevision. A call without a revision is therefore
        /// answered for the value's last revision range and stored under that completed tag.
        /// </summary>
        public RTagName[] Names(RTag<TEnum> value)
        {
            lock (namesCache)
            {
                return namesCache.GetOrAdd(value.EnsureRevision(this), tag => GetNamesOrEmpty(tag));
            }
        }

        /// <summary>
        /// The name starts with a null revision, which Tags(RTagName) passes through EnsureRevision
        /// with this space before the cache lookup.
        /// </summary>
        public RTag<TEnum>[] Tags(TagName value)
        {
            return Tags(new RTagName((IRange) null, value));
        }

        public RTag<TEnum>[] Tags(TagName value, int revision)
        {
            return Tags(new RTagName(revision, value));
        }

        public RTag<TEnum>[] Tags(TagName value, IRange revision)
        {
            return Tags(new RTagName(revision, value));
        }

        public RTag<TEnum>[] Tags(RTagName value)
        {
            lock (tagsCache)
            {
                return tagsCache.GetOrAdd(value.EnsureRevision(this), name => GetTagsOrEmpty(name));
            }
        }

        public IRange LastRevision()
        {
            return namespaceNames.LastRevisionRange;
        }

        /// <summary>
        /// An enum value missing from the table, such as an undefined numeric cast, falls back to
        /// an empty RTagNames and so gets Range.Infinity.
        /// </summary>
        public IRange LastRevision(TEnum value)
        {
            return namesLookupTable.GetValueOrDefault(value, k => new RTagNames()).LastRevisionRange;
        }

        /// <summary>
        /// tagsLookupTable was built with the ignore-case comparer, so this lookup ignores case in
        /// both parts of the name.
        /// </summary>
        public IRange LastRevision(TagName value)
        {
            return tagsLookupTable.GetValueOrDefault(value, k => new RTags()).LastRevisionRange;
        }

        /// <summary>
        /// The cast uses RTag's conversion, which throws on a tag without a revision. Names avoids
        /// that by calling EnsureRevision first. Only the names whose Match accepts the tag's
        /// revision are kept.
        /// </summary>
        private RTagName[] GetNamesOrEmpty(RTag<TEnum> tag)
        {
            return namesLookupTable.GetValueOrDefault((TEnum) tag, k => new RTagNames()).Names
                .Where(s => s.Match(tag.Revision))
                .ToArray();
        }

        private RTag<TEnum>[] GetTagsOrEmpty(RTagName name)
        {
            return tagsLookupTable.GetValueOrDefault((TagName) name, k => new RTags()).Tags
                .Where(s => s.Match(name.Revision))
                .ToArray();
        }

        private RString[] GetNamespacesOrEmpty(IRange revision)
        {
            return namespaceNames.Names
                .Where(s => s.Match(revision))
                .ToArray();
        }

        /// <summary>
        /// SingleOrDefault throws if more than one namespace name has this exact value.
        /// </summary>
        private RString GetNamespaceOrDefault(string namespaceName)
        {
            return namespaceNames.Names.Where(s => s.Value == namespaceName).SingleOrDefault();
        }
    }
}
