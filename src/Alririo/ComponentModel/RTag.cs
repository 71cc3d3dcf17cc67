/*
 * Pairs an enum value with the revision range it applies to. A tag whose Revision is null counts
 * as null. Conversion to TEnum refuses such a tag, while conversion to TEnum? turns it into null.
 * EnsureRevision fills a missing revision from an RTagSpace, which RTagSpace itself does before
 * using a tag as a cache key.
 */
using System;

namespace Alririo.ComponentModel
{
    public struct RTag<TEnum> : IEquatable<RTag<TEnum>> where TEnum : struct
    {
        /// <summary>
        /// Throws InvalidOperationException when Revision is null, even though Value holds an enum
        /// value then.
        /// </summary>
        public static implicit operator TEnum(RTag<TEnum> source)
        {
            if (source.IsNull)
            {
                throw new InvalidOperationException();
            }

            return source.Value;
        }

        public static implicit operator TEnum?(RTag<TEnum> source)
        {
            return source.IsNull ? (TEnum?) null : source.Value;
        }

        /// <summary>
        /// A single revision is turned into a range through Range.Create, so both constructors
        /// store an IRange.
        /// </summary>
        public RTag(int revision, TEnum value) : this(Range.Create(revision), value)
        {
        }

        public RTag(IRange revision, TEnum value)
        {
            Revision = revision;
            Value = value;
        }

        public IRange Revision { get; }
        public TEnum Value { get; }

        /// <summary>
        /// Only the revision decides nullness, so default(RTag&lt;TEnum&gt;) is null whatever its
        /// Value.
        /// </summary>
        public bool IsNull => Revision == null;

        public bool Match(int revision)
        {
            return Revision.Contains(revision);
        }

        /// <summary>
        /// True when the two ranges share at least one revision, not only when one contains the
        /// other.
        /// </summary>
        public bool Match(IRange revision)
        {
            return !Range.IsEmpty(Revision.Intersect(revision));
        }

        /// <summary>
        /// A tag without a revision takes the space's last revision range for its value. A tag that
        /// already has one is returned unchanged.
        /// </summary>
        public RTag<TEnum> EnsureRevision(RTagSpace<TEnum> space)
        {
            return Revision == null ? new RTag<TEnum>(space.LastRevision(Value), Value) : this;
        }

        public override string ToString()
        {
            return $"{Range.ToStringSafe(Revision)} : {Value}";
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ Revision.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is RTag<TEnum> && Equals((RTag<TEnum>) obj);
        }

        /// <summary>
        /// Both the value and the revision range must be equal, so the same value at different
        /// revisions gives distinct tags and distinct cache keys.
        /// </summary>
        public bool Equals(RTag<TEnum> other)
        {
            return Value.Equals(other.Value) && Revision.Equals(other.Revision);
        }
    }
}
