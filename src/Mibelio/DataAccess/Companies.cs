/*
 * Keeps versions of the company. The current record has NewId equal to Guid.Empty, and a
 * superseded record's NewId holds the Id of the record that replaced it.
 */
using Mibelio.Data.CS;
using Mibelio.DataAccess;
using Mibelio.Storage;
using System;
using System.Linq;

namespace Mibelio.DataAccess
{
    public class Companies : Accessor<Company>
    {
        public static string TableName = "Companies";

        public Companies(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        public Company GetCurrent()
        {
            // First throws if no company is current.
            return GetByConditions(new Condition("NewId", Operator.Equal, default(Guid))).First();
        }

        /// <summary>
        /// Nothing is written if a current company already Equals element. Otherwise a current
        /// company with the same UID_BFS is first marked as replaced by element.Id and rewritten,
        /// and then element is stored, which raises two change events.
        /// </summary>
        public void AddOrUpdate(Company element)
        {
            var companies = GetAll().Where(c => c.NewId == default(Guid)).ToList();

            var companyAlreadyPresent = companies
                .Where(c => c.Equals(element))
                .FirstOrDefault();

            var replacedCompany = companies
                .Where(c => c.UID_BFS == element.UID_BFS)
                .FirstOrDefault();

            if (companyAlreadyPresent == null)
            {
                if (replacedCompany != null)
                {
                    replacedCompany.NewId = element.Id;
                    Upsert(replacedCompany.Id, replacedCompany);
                }
               
                Upsert(element.Id, element);
            }
        }
    }
}
