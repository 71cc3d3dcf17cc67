/*
 * Holds a company's register name and extra name lines. Two names are equal when the name matches
 * and the lines match in order.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class CompanyName : IEquatable<CompanyName>
    {
        [JsonProperty("HR-RC-Name")]
        public string HRRCName;
        public IEnumerable<string> ComplementaryLines;

        public CompanyName() { }

        public CompanyName(string hRRCName, IEnumerable<string> complementaryLines)
        {
            HRRCName = hRRCName;
            ComplementaryLines = complementaryLines;
        }

        /// <summary>
        /// Lines count as equal when both are null, are the same list, or are equal item by item.
        /// An empty list against null is unequal.
        /// </summary>
        public bool Equals(CompanyName other)
        {
            return (HRRCName == other.HRRCName &&
                    (ComplementaryLines == other.ComplementaryLines ||
                    (ComplementaryLines != null && other.ComplementaryLines != null && ComplementaryLines.SequenceEqual(other.ComplementaryLines))));
        }
    }
}
