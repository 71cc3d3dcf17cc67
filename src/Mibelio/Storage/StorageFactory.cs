/*
 * Builds either backend behind IStorage, passing the table names straight to its constructor.
 */
namespace Mibelio.Storage
{
    public static class StorageFactory
    {
        public static IStorage CreateMemory(params string[] tables) => new MemoryStorage(tables);

        public static IStorage CreateSQLite(string path, params string[] tables) => new SQLiteStorage(path, tables);
    }
}
