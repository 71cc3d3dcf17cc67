/*
 * Stores workplace records with versioning: a record is current while its NewId is empty, and a
 * replaced record keeps its row but gets its NewId set to the replacement's id. Reads can filter
 * on that empty NewId to get only current records. AddRange compares incoming items with current
 * records, skips equal ones and links a changed workplace to its predecessor by WorkplaceID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Storage;

namespace Mibelio.DataAccess
{
    public class Workplaces : Accessor<Workplace>
    {

        public static string TableName = nameof(Workplaces);

        public Workplaces(IStorage storage, Accessors accessors) : base(TableName, storage, accessors)
        {
        }

        public IEnumerable<Workplace> Get(IEnumerable<Guid> ids)
        {
            // Each id is looked up on its own, and ToList runs the lookups at once.
            return ids.Select(id => base.Get(id)).ToList();
        }

        public Workplace GetByRef(string workplaceRef)
        {
            // First throws if no current record has this WorkplaceID.
            return GetByConditions(new Condition(nameof(Workplace.WorkplaceID), Operator.Equal, workplaceRef),
                new Condition(nameof(Workplace.NewId), Operator.And, Guid.Empty)).First();
        }

        public IEnumerable<Workplace> GetAllCurrent()
        {
            return GetByConditions(new Condition(nameof(Workplace.NewId), Operator.Equal, Guid.Empty)).ToList();
        }

        public void AddRange(IEnumerable<Workplace> elements)
        {
            // The snapshot is taken once, so items added during this call are not compared with
            // each other.
            var allWkpls = GetAll().Where(w => w.NewId == default(Guid)).ToList();

            foreach (var element in elements)
            {
                var existingWkpl = allWkpls.Where(w => w.Equals(element)).FirstOrDefault();
                var oldWkpl = allWkpls.Where(w => w.WorkplaceID == element.WorkplaceID).FirstOrDefault();
                if (existingWkpl == null)
                {
                    if (oldWkpl != null)
                    {
                        // When the incoming item reuses the old record's id, it gets a fresh id so
                        // NewId never points to itself.
                        if (oldWkpl.Id == element.Id)
                        {
                            element.Id = Guid.NewGuid();
                        }
                        oldWkpl.NewId = element.Id;
                        Upsert(oldWkpl.Id, oldWkpl);
                    }
                    Upsert(element.Id, element);
                }
            }
        }

        public IEnumerable<WorkplaceType> ToDTO()
        {
            return GetAll().Select(workplace => workplace.ToDTO()).ToList();
        }
    }
}
