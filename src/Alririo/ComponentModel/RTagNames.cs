using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Alririo.ComponentModel
{
    public interface ITagSpace
    {
        IRange LastRevision();
        IRange LastRevision(TagName value);
    }

    /// <summary>
    /// Names an enum type (its namespace) or an enum value (its local name) for all revisions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = true)]
    public class RTagAttribute : Attribute
    {
        private readonly string name;

        public RTagAttribute(string name)
        {
            this.name = name;
        }

        public IEnumerable<RString> EnumerateRStrings()
        {
            yield return new RString(name, Range.Infinity);
        }
    }

    /// <summary>
    /// A string valid for a range of revisions.
    /// </summary>
    public class RString : IEquatable<RString>
    {
        public static explicit operator string(RString s) => s.Value;

        public static RString DefaultFor<TEnum>(TEnum value) => new RString(value.ToString(), Range.Infinity);

        public RString(string value, IRange revision)
        {
            Value = value;
            Revision = revision;
        }

        public IRange Revision { get; }
        public string Value { get; }

        public bool Match(IRange revision) => !Range.IsEmpty(Revision.Intersect(revision));

        public bool Equals(RString other) => other != null && Value == other.Value && Revision.Equals(other.Revision);

        public override bool Equals(object obj) => Equals(obj as RString);

        public override int GetHashCode() => (Value?.GetHashCode() ?? 0) ^ Revision.GetHashCode();

        public override string ToString() => $"{Range.ToStringSafe(Revision)} : {Value}";
    }

    /// <summary>
    /// An element name valid for a range of revisions; a null revision stands for the last one.
    /// </summary>
    public struct RTagName : IEquatable<RTagName>
    {
        private readonly TagName name;

        public static explicit operator TagName(RTagName n) => n.name;

        public RTagName(IRange revision, string localName, string namespaceName) : this(revision, TagName.Get(localName, namespaceName))
        {
        }

        public RTagName(int revision, TagName name) : this(Range.Create(revision), name)
        {
        }

        public RTagName(IRange revision, TagName name)
        {
            Revision = revision;
            this.name = name;
        }

        public IRange Revision { get; }

        public bool Match(IRange revision) => !Range.IsEmpty(Revision.Intersect(revision));

        public RTagName EnsureRevision(ITagSpace space) => Revision == null ? new RTagName(space.LastRevision(name), name) : this;

        public bool Equals(RTagName other) => name.Equals(other.name) && Equals(Revision, other.Revision);

        public override bool Equals(object obj) => obj is RTagName other && Equals(other);

        public override int GetHashCode() => name.GetHashCode() ^ (Revision?.GetHashCode() ?? 0);

        public override string ToString() => $"{Range.ToStringSafe(Revision)} : {name}";
    }

    public static class RTag
    {
        private static class Space<TEnum> where TEnum : struct
        {
            public static readonly RTagSpace<TEnum> Instance = new RTagSpace<TEnum>();
        }

        /// <summary>
        /// A tag without a revision: the last revision of the value is used where one is needed.
        /// </summary>
        public static RTag<TEnum> Create<TEnum>(TEnum value) where TEnum : struct => new RTag<TEnum>((IRange) null, value);

        public static RTag<TEnum> Create<TEnum>(TEnum value, int revision) where TEnum : struct => new RTag<TEnum>(revision, value);

        public static RTag<TEnum> Create<TEnum>(TEnum value, IRange revision) where TEnum : struct => new RTag<TEnum>(revision, value);

        public static XName XName<TEnum>(this RTag<TEnum> self) where TEnum : struct => (TagName) Space<TEnum>.Instance.Names(self).First();
    }

    public static class RStringExtensions
    {
        /// <summary>
        /// Merges the strings of one value into one entry over all their revisions; the exclusive
        /// range is the union of all revisions.
        /// </summary>
        public static RString[] Reduce(this RString[] self, out IRange exclusiveRange)
        {
            exclusiveRange = self.Aggregate(Range.Empty, (range, s) => range.Add(s.Revision));
            return Merge(self).ToArray();
        }

        /// <summary>
        /// Merges the strings of one value; with a non-empty exclusive range only those valid in it are kept.
        /// </summary>
        public static IEnumerable<RString> Reduce(this RString[] self, IRange exclusiveRange) => Merge(self).Where(s => Range.IsEmpty(exclusiveRange) || s.Match(exclusiveRange));

        private static IEnumerable<RString> Merge(IEnumerable<RString> strings) => strings
            .GroupBy(s => s.Value)
            .Select(g => new RString(g.Key, g.Aggregate(Range.Empty, (range, s) => range.Add(s.Revision))));
    }
}
