/*
 * Lists two backend kinds: in-memory dictionaries and a SQLite file.
 */
namespace Mibelio.Storage
{
    public enum StorageType
    {
        Memory,
        SQLite
    }
}
