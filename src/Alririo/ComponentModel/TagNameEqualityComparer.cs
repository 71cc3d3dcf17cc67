/*
 * Provides two shared comparers for TagName. Each compares the namespace first and then the local
 * name, using the invariant culture, either case-sensitively or ignoring case. Each hash is built
 * with the same string comparer as its Equals, so names that compare equal also hash equal.
 */
using System;
using System.Collections.Generic;

namespace Alririo.ComponentModel
{
    public static class TagNameEqualityComparer
    {
        public static readonly IEqualityComparer<TagName> Default = new CaseSensitiveComparer();
        public static readonly IEqualityComparer<TagName> IgnoreCase = new IgnoreCaseComparer();

        private class CaseSensitiveComparer : IEqualityComparer<TagName>
        {
            public bool Equals(TagName x, TagName y)
            {
                // Unlike TagName.Equals, which is ordinal, this uses culture-aware invariant
                // comparison.
                return StringComparer.InvariantCulture.Equals(x.NamespaceName, y.NamespaceName)
                       && StringComparer.InvariantCulture.Equals(x.LocalName, y.LocalName);
            }

            public int GetHashCode(TagName obj)
            {
                // The XOR of the two part hashes also makes names with swapped namespace and local
                // parts hash alike, which only adds collisions.
                return StringComparer.InvariantCulture.GetHashCode(obj.NamespaceName)
                       ^ StringComparer.InvariantCulture.GetHashCode(obj.LocalName);
            }
        }

        private class IgnoreCaseComparer : IEqualityComparer<TagName>
        {
            /// <summary>
            /// RTagSpace keys its reverse lookup with this comparer, so "Item" and "item" in the
            /// same namespace find the same entry.
            /// </summary>
            public bool Equals(TagName x, TagName y)
            {
                return StringComparer.InvariantCultureIgnoreCase.Equals(x.NamespaceName, y.NamespaceName)
                       && StringComparer.InvariantCultureIgnoreCase.Equals(x.LocalName, y.LocalName);
            }

            public int GetHashCode(TagName obj)
            {
                return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.NamespaceName)
                       ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.LocalName);
            }
        }
    }
}
