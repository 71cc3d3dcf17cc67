/*
 * Base for all OPAE line views, holding one 700-character line and slicing fixed-width fields out
 * of it.
 */
using System;
using System.Collections.Generic;

using Quanotra.Common.Support.Extensions;

using Quanotra.Pain.Converter.Tools;

namespace Quanotra.Pain.Converter.OpaeToPain
{
    public abstract class OpaePart
    {
        private readonly string data;
        protected OpaePart(string data)
        {
            ExceptionThrower.ThrowIfNull(data, "data");
            // Fixing the length here lets GetTextAt rely on Substring without its own bounds
            // checks.
            ExceptionThrower.ThrowIf(data, d => d.Length != 700, "Invalid data");
            this.data = data;
        }

        protected string GetTextAt(int index, int length)
        {
            return this.data.Substring(index, length);
        }

        protected IEnumerable<string> GetLinesAt(int index, int nbLines, int length)
        {
            // Slot i starts at index + i*length, for example 402, 437, 472 and 507 for four
            // 35-character lines. Blank slots are skipped, so fewer than nbLines strings may come
            // back.
            for (var i = 0; i < nbLines; i++)
            {
                var lineIndex = index + (i * length);
                var line = this.GetTextAt(lineIndex, length).TrimEnd();
                if (!line.IsNullOrWhiteSpace())
                {
                    yield return line;
                }
            }
        }
    }
}
