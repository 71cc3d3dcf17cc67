/*
 * Stores incidents keyed by CompanyCaseID and answers lookups by request ID, by open status, and
 * by whether the incident's person has a newer version in Persons.
 */
using Mibelio.Data.KLE;
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.DataAccess
{
    public class Incidents : Accessor<Incident>
    {
        public static string TableName = "Incidents";

        public Incidents(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        public bool Contains(Guid id)
        {
            return Exists(id);
        }

        public Incident GetByRequestID(string requestId)
        {
            // The condition path reaches into the nested declaration story. Any result other than
            // exactly one match, whether none or several, throws.
            var result = GetByConditions(new Condition("History.DeclarationStory.RequestID", Operator.Equal, requestId)).ToList();
            if (result.Count != 1)
            {
                throw new Exception($"Incident with {requestId} not found");
            }

            return result.Single();
        }

        public IEnumerable<Incident> GetOpen()
        {
            // Status is compared against the enum names Open and Processing as strings.
            return GetByConditions(new Condition("Status", Operator.Equal, IncidentStatus.Open.ToString()), new Condition("Status", Operator.Or, IncidentStatus.Processing.ToString())).ToList();
        }

        public void AddOrUpdate(Incident element)
        {
            // The key is CompanyCaseID rather than an Id field, so Get, Contains and Remove take
            // that value.
            Upsert(element.CompanyCaseID, element);
        }

        public void Remove(Guid id)
        {
            Delete(id);
        }

        /// <summary>
        /// Get all the incidents that contain a person that has an updated version
        /// </summary>
        public IEnumerable<Incident> GetIncidentsToUpdate()
        {
            // This makes one Persons lookup per open incident. An incident qualifies when its
            // person record has been superseded.
            return GetOpen().Where(incident => accessors.Persons.NeedsUpdate(incident.PersonId)).ToList();
        }
    }
}
