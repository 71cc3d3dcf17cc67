/*
 * Stores Document records keyed by their Id, with no versioning.
 */
using Mibelio.Data.KLE;
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.DataAccess
{
    public class Documents : Accessor<Document>
    {
        public static string TableName = "Documents";

        public Documents(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        public void AddOrUpdate(Document element)
        {
            Upsert(element.Id, element);
        }

        public IEnumerable<Document> Get(IEnumerable<Guid> ids)
        {
            // ToList runs one storage lookup per id at call time, in the order of ids, rather than
            // deferring them.
            return ids.Select(id => Get(id)).ToList();
        }
    }
}
