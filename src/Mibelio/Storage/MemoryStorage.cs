/*
 * Keeps each table as a dictionary from Guid to the stored object itself, with no serialization,
 * so reads cast that object to T. Condition queries walk each object by reflection and combine
 * terms left to right, with AND binding tighter than OR. Transactions are no-ops: writes apply at
 * once and an abort undoes nothing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Storage
{
    public class MemoryStorage : IStorage
    {
        /// <summary>
        /// Only tables named at construction exist; any other name throws KeyNotFoundException in
        /// every data method.
        /// </summary>
        Dictionary<string, Dictionary<Guid, object>> Tables = new Dictionary<string, Dictionary<Guid, object>>();

        public MemoryStorage(params string[] tables)
        {
            foreach (var table in tables)
            {
                Tables.Add(table, new Dictionary<Guid, object>());
            }
        }

        public void Dispose() => Tables.Clear();

        public void BeginTransaction() { }

        public void CommitTransaction() { }

        public void AbortTransaction() { }

        /// <summary>
        /// Replaces any object already under the id; a reference-type object changed later by the
        /// caller reads back changed.
        /// </summary>
        public void Upsert(string table, Guid id, object content) => Tables[table][id] = content;

        public T Get<T>(string table, Guid id)
        {
            if (!Exists(table, id))
            {
                throw new ArgumentException($"Element not found for id {id}", nameof(id));
            }
            return (T)Tables[table][id];
        }

        public IEnumerable<T> GetAll<T>(string table) =>
            Tables[table].Select(element => (T)element.Value);

        public IEnumerable<T> GetByConditions<T>(string table, IEnumerable<Condition> conditions) =>
            GetByPredicate<T>(table, element => ResolveConditions(element, conditions));

        public int Count(string table) => Tables[table].Count();

        public bool Exists(string table, Guid id) => Tables[table].ContainsKey(id);

        public void Delete(string table, Guid id) => Tables[table].Remove(id);

        /// <summary>
        /// Lazy; each stored object is cast to T before the predicate sees it, so an object of
        /// another type makes enumeration throw.
        /// </summary>
        public IEnumerable<T> GetByPredicate<T>(string table, Func<T, bool> predicate) =>
            Tables[table].Where(element => predicate((T)element.Value)).Select(element => (T)element.Value);

        /// <summary>
        /// The first term's PrefixOperator is ignored, and a later Initial term matches no case and
        /// is skipped. Example: A, And B, Or C, And D sets result to A &amp;&amp; B, then at C
        /// returns that || ResolveConditions([C, And D]), which yields C &amp;&amp; D.
        /// </summary>
        static bool ResolveConditions(object element, IEnumerable<Condition> conditions)
        {
            if (conditions == null || !conditions.Any())
            {
                return true;
            }
            else if (conditions.Count() == 1)
            {
                return ResolveCondition(element, conditions.Single());
            }
            var result = ResolveCondition(element, conditions.First());
            List<Condition> subconditions = conditions.Skip(1).ToList();
            for (int conditionIndex = 0; conditionIndex < subconditions.Count; conditionIndex++)
            {
                var condition = subconditions[conditionIndex];
                switch (condition.PrefixOperator)
                {
                    case Operator.And:
                        result = result && ResolveCondition(element, condition);
                        break;
                    case Operator.Or:
                        // The recursive call starts at the Or term itself and uses its
                        // Initial-like first-term rule, and takes every later term, as AND binds
                        // tighter than OR.
                        return result || ResolveConditions(element, subconditions.Skip(conditionIndex).ToList());
                }
            }
            return result;
        }

        static bool ResolveCondition(object element, Condition condition)
        {
            var path = condition.Path.Split('.');
            var result = element;
            foreach (var subpath in path)
            {
                // A null partway along the path makes the term false, even when the condition
                // value is null.
                if (result == null) return false;
                var type = result.GetType();
                // Each segment is read as a public field, else as a property, and an unknown name
                // gives null; path Owner.Name reads element.Owner, then its Name.
                result = type.GetField(subpath)?.GetValue(result) ?? type.GetProperty(subpath)?.GetValue(result);
            }
            if (condition.Value == null)
            {
                return result == null;
            }
            else if (result is Enum && condition.Value is string)
            {
                // Enum members are compared by their JSON text ("UVG-LAA", "Open"), as SQLite
                // compares the stored JSON.
                return JsonConvert.SerializeObject(result, new StringEnumConverter()).Trim('"') == (string)condition.Value;
            }
            else
            {
                // Equals needs the same boxed type: an int 5 condition does not match a long 5
                // member.
                return condition.Value.Equals(result);
            }
        }
    }
}
