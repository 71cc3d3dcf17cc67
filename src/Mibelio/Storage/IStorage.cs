/*
 * Common contract of the memory and SQLite backends: objects keyed by Guid within named tables,
 * read back as T, with optional transaction calls around writes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mibelio.Storage
{
    public interface IStorage : IDisposable
    {
        void BeginTransaction();

        void CommitTransaction();

        void AbortTransaction();

        void Upsert(string table, Guid id, object content);

        /// <summary>
        /// Both backends throw ArgumentException when the id is absent.
        /// </summary>
        T Get<T>(string table, Guid id);

        IEnumerable<T> GetAll<T>(string table);

        IEnumerable<T> GetByConditions<T>(string table, IEnumerable<Condition> conditions);

        int Count(string table);

        bool Exists(string table, Guid id);

        /// <summary>
        /// Removes the row; a missing id is no error.
        /// </summary>
        void Delete(string table, Guid id);
    }
}
