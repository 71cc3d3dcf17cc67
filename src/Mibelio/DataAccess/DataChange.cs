/*
 * Immutable record of one write made through an Accessor: the table name, the key of the row, and
 * whether it was upserted or deleted.
 */
using System;

namespace Mibelio.DataAccess
{
    public class DataChange
    {
        public DataChange(string entityName, Guid entityId, DataOperation operation)
        {
            EntityName = entityName;
            EntityId = entityId;
            Operation = operation;
        }

        public string EntityName { get; }
        public Guid EntityId { get; }
        public DataOperation Operation { get; }
    }
}
