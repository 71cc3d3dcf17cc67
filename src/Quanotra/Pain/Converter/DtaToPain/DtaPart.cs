/*
 * Holds a DTA record's blocks in fixed slots, placing each block by the two-digit number at its
 * start, so block 01 goes to slot 0. Subclasses set MinBlockNumber and MaxBlockNumber. The
 * constructor rejects null blocks, rejects numbers above the maximum, and requires the first
 * MinBlockNumber slots to be filled. Protected readers return text from a block, or null when that
 * optional block is absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Quanotra.Pain.Converter.DtaToPain
{
    public abstract class DtaPart
    {
        protected DtaPart(IEnumerable<Block> blocks)
        {
            var collection = new List<Block>();

            // Pre-fills MaxBlockNumber empty slots. The subclass override is read here, before the
            // subclass constructor body runs.
            while (collection.Count < this.MaxBlockNumber)
            {
                collection.Add(null);
            }

            foreach (var block in blocks)
            {
                if (block == null)
                {
                    throw new ArgumentException("Blocks cannot be null");
                }

                // A repeated block number overwrites the earlier block.
                var index = int.Parse(block.GetStringAt(0, 2), CultureInfo.InvariantCulture) - 1;
                if (index >= collection.Count)
                {
                    throw new ArgumentException("Block + " + index + " is out of range");
                }

                collection[index] = block;
            }

            for (var i = 0; i < this.MinBlockNumber; i++)
            {
                if (collection[i] == null)
                {
                    throw new ArgumentException("Block " + i + " is missing");
                }
            }

            this.blocks = collection.AsReadOnly();
        }

        protected string GetStringAt(int blockIndex, int charIndex, int length)
        {
            var block = this.blocks[blockIndex];
            return block?.GetStringAt(charIndex, length);
        }

        /// <summary>
        /// Reads nbLines fixed-width fields laid end to end; for example, charIndex 10 and length
        /// 35 read offsets 10, 45 and 80. Blank fields are skipped and the others lose trailing
        /// spaces. Nothing is yielded for an absent block.
        /// </summary>
        protected IEnumerable<string> GetStringsAt(int blockIndex, int charIndex, int nbLines, int length)
        {
            if (this.blocks[blockIndex] != null)
            {
                for (var i = 0; i < nbLines; i++)
                {
                    var offset = charIndex + (i * length);
                    var value = this.GetStringAt(blockIndex, offset, length);

                    if (!Tools.Converter.IsNullOrWhiteSpace(value))
                    {
                        yield return value.TrimEnd();
                    }
                }
            }
        }

        protected abstract int MinBlockNumber { get; }
        protected abstract int MaxBlockNumber { get; }

        private readonly ReadOnlyCollection<Block> blocks;
    }
}
