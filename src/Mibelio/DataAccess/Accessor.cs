/*
 * Gives each table a typed wrapper over the shared IStorage. Every call passes this accessor's
 * fixed table name through to storage. The two write methods then report a DataChange to the
 * owning Accessors, so its observers learn of the write. Reads never raise a change.
 */
using Mibelio.Storage;
using System;
using System.Collections.Generic;

namespace Mibelio.DataAccess
{
    public abstract class Accessor<T>
    {
        public Accessor(string tableName, IStorage storage, Accessors accessors)
        {
            this.tableName = tableName;
            this.storage = storage;
            this.accessors = accessors;
        }
        
        /// <summary>
        /// The change is reported only after storage.Upsert returns, so if the write throws, no
        /// observer is told of it.
        /// </summary>
        public void Upsert(Guid id, T content)
        {
            storage.Upsert(tableName, id, content);

            accessors.OnChange(new DataChange(tableName, id, DataOperation.Upsert));
        }

        public void Delete(Guid id)
        {
            storage.Delete(tableName, id);

            accessors.OnChange(new DataChange(tableName, id, DataOperation.Delete));
        }

        public T Get(Guid id)
        {
            return storage.Get<T>(tableName, id);
        }

        public IEnumerable<T> GetAll()
        {
            return storage.GetAll<T>(tableName);
        }

        public IEnumerable<T> GetByConditions(params Condition[] conditions)
        {
            return storage.GetByConditions<T>(tableName, conditions);
        }

        public int Count()
        {
            return storage.Count(tableName);
        }

        public bool Exists(Guid id)
        {
            return storage.Exists(tableName, id);
        }

        protected string tableName;
        protected IStorage storage;
        protected Accessors accessors;
    }
}
