/*
 * Wraps a file name and its raw bytes with a new random Guid, created on each construction.
 */
using System;

namespace Mibelio.Data.KLE
{
    public class Document
    {
        public Guid Id;
        public string FileName;
        public byte[] Data;

        public Document(string fileName, byte[] data)
        {
            this.Id = Guid.NewGuid();
            this.FileName = fileName;
            this.Data = data;
        }
    }
}
