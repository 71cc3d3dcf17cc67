/*
 * Splits a text file into 128-character records and returns substrings of them by position.
 * ReadBlocks checks its argument right away and then delegates to a lazy iterator. The file is
 * therefore only opened when the sequence is enumerated. A line of the wrong length throws only
 * when it is reached, after the earlier blocks have already been yielded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Quanotra.Common.Support.Extensions;

namespace Quanotra.Pain.Converter.DtaToPain
{
    public sealed class Block
    {
        private static readonly int blockLength = 128;

        private readonly string data;
        private Block(string data)
        {
            this.data = data;
        }

        /// <summary>
        /// Allows any slice inside the 128 characters: index 120 with length 8 passes, but length 9
        /// throws.
        /// </summary>
        public string GetStringAt(int index, int length)
        {
            ExceptionThrower.ThrowIf(index, i => i < 0, "index is out of bounds");
            ExceptionThrower.ThrowIf(index, i => i >= blockLength, "index is out of bounds");
            ExceptionThrower.ThrowIf(length, l => l < 0, "length is out of bounds");
            ExceptionThrower.ThrowIf(length, l => index + l > blockLength, "length is out of bounds");

            return this.data.Substring(index, length);
        }

        public static IEnumerable<Block> ReadBlocks(FileInfo file)
        {
            ExceptionThrower.ThrowIfNull(file, "file");

            return ReadBlocksWorker(file);
        }

        private static IEnumerable<Block> ReadBlocksWorker(FileInfo file)
        {
            var filePath = file.FullName;
            // The file is decoded as Windows-1252 and split on line breaks, and every line must be
            // exactly 128 characters.
            var encoding = Encoding.GetEncoding("Windows-1252");
            using (var reader = new StreamReader(filePath, encoding))
            {
                string line;

                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length != blockLength)
                    {
                        throw new FormatException("Invalid file length. It should be a multiple of 128 chars.");
                    }
                    yield return new Block(line);
                }
            }
        }
    }
}
