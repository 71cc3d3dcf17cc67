/*
 * Creates an Accessors set over either in-memory or SQLite storage, in both cases handing the
 * storage the full list of table names from Accessors.EnumerateTables.
 */
using Mibelio.Storage;
using System.IO;
using System.Linq;

namespace Mibelio.DataAccess
{
    public static class AccessorsFactory
    {
        public static Accessors CreateMemory()
        {
            string[] tableNames = Accessors.EnumerateTables().ToArray();

            var storage = StorageFactory.CreateMemory(tableNames);
            return new Accessors(storage);
        }

        public static Accessors CreateSQLite(string folder, string fileName = "Kle.sqlite")
        {
            // The folder is created on demand so it exists before StorageFactory gets the combined
            // path; the file name defaults to Kle.sqlite.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            string[] tableNames = Accessors.EnumerateTables().ToArray();
            var storage = StorageFactory.CreateSQLite(Path.Combine(folder, fileName), tableNames);
            return new Accessors(storage);
        }
    }
}
