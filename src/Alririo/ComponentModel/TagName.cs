/*
 * Holds a qualified XML name made of a local name and a namespace, with a null namespace stored as
 * the empty string. It converts implicitly to and from XName, and renders as "{namespace}local",
 * or as the bare local name when there is no namespace. Its own equality and hash are ordinal and
 * case-sensitive. TagNameEqualityComparer offers culture-based alternatives.
 */
using System;
using System.Xml.Linq;

namespace Alririo.ComponentModel
{
    public struct TagName : IEquatable<TagName>
    {
        public static TagName Get(string localName, string namespaceName)
        {
            return new TagName(localName, namespaceName);
        }

        public static TagName Get(string localName)
        {
            return new TagName(localName, string.Empty);
        }

        public static implicit operator XName(TagName source)
        {
            return source.ToXName();
        }

        public static implicit operator TagName(XName source)
        {
            return new TagName(source);
        }

        private TagName(XName xName) : this(xName.LocalName, xName.NamespaceName)
        {
        }

        private TagName(string localName, string namespaceName)
        {
            LocalName = localName;
            // Only the namespace is normalized. With "" in place of null, ExpandedName, equality
            // and EnsureNamespaceName can treat a missing namespace in one way.
            NamespaceName = namespaceName ?? string.Empty;
        }

        public string LocalName { get; }

        public string NamespaceName { get; }

        /// <summary>
        /// For example, local "item" with namespace "urn:a" gives "{urn:a}item", and with no
        /// namespace gives "item".
        /// </summary>
        public string ExpandedName => string.IsNullOrEmpty(NamespaceName) ? LocalName : "{" + NamespaceName + "}" + LocalName;

        public XName ToXName()
        {
            return XName.Get(LocalName, NamespaceName);
        }

        /// <summary>
        /// Replaces only an empty namespace. For example, Get("item").EnsureNamespaceName("urn:a")
        /// has namespace "urn:a", while a name already in "urn:b" is returned unchanged.
        /// </summary>
        public TagName EnsureNamespaceName(string defaultNamespaceName)
        {
            return string.IsNullOrEmpty(NamespaceName) ? new TagName(LocalName, defaultNamespaceName) : this;
        }

        public override string ToString()
        {
            return ExpandedName;
        }

        public override int GetHashCode()
        {
            return LocalName.GetHashCode() ^ NamespaceName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is TagName && Equals((TagName) obj);
        }

        public bool Equals(TagName other)
        {
            // string.Equals compares ordinally, so names that differ only in case or in
            // culture-equivalent forms are unequal here.
            return LocalName.Equals(other.LocalName) && NamespaceName.Equals(other.NamespaceName);
        }
    }
}
