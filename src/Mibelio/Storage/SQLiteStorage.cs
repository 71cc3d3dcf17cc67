/*
 * Stores each table in a SQLite file as rows of a text id and one JSON column holding the whole
 * object as Json.NET serialized it; the typed reads deserialize that column back into T. Condition
 * lists become WHERE clauses over json_extract, with paths and values bound as parameters and
 * table names spliced in quoted. One connection, opened and given its tables by the constructor,
 * serves every call, and the open transaction lives in a SerialDisposable that Commit, Abort and
 * Dispose consult.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using static Alririo.Diagnostics.TraceMT;
using static Mibelio.Base.ListExtensions;

namespace Mibelio.Storage
{
    public class SQLiteStorage : IStorage
    {
        /// <summary>
        /// Baked into CREATE TABLE and every query, so a changed value no longer matches the column
        /// of files created before.
        /// </summary>
        public static string JsonFieldName = "_content";

        string path;
        SQLiteConnection connection;
        /// <summary>
        /// Assigning a new transaction disposes the previous one, and disposing an uncommitted
        /// SQLite transaction rolls it back.
        /// </summary>
        SerialDisposable transactionDisposable = new SerialDisposable();

        public SQLiteStorage(string path, params string[] tables)
        {
            this.path = path;
            ConnectAndCreateTables(tables);
        }

        public void Dispose()
        {
            WriteLine($">> SQLiteStorage[{path}].Dispose()");

            transactionDisposable.Dispose();
            connection.Dispose();

            WriteLine($"<< SQLiteStorage[{path}].Dispose()");
        }

        public void BeginTransaction()
        {
            transactionDisposable.Disposable = connection.BeginTransaction();
        }

        /// <summary>
        /// With no transaction begun, Commit and Abort do nothing.
        /// </summary>
        public void CommitTransaction() => Transaction?.Commit();

        public void AbortTransaction() => Transaction?.Rollback();

        public void Upsert(string table, Guid id, object content)
        {
            // REPLACE deletes any row with the same primary-key id before inserting, so this both
            // inserts and updates; json() makes SQLite reject content that is not valid JSON.
            using (var command = new SQLiteCommand($"REPLACE INTO {Quote(table)} (id, {JsonFieldName}) VALUES (@id, json(@content))", connection))
            {
                // Ids are stored in the N form, 32 hex digits without hyphens, and every lookup
                // formats them the same way.
                command.Parameters.Add(new SQLiteParameter("@id", id.ToString("N")));
                command.Parameters.Add(new SQLiteParameter("@content", JsonConvert.SerializeObject(content)));
                command.ExecuteNonQuery();
            }
        }

        public IEnumerable<T> GetAll<T>(string table, JsonConverter[] converters)
        {
            var query = $"SELECT * from {Quote(table)}";
            using (var command = new SQLiteCommand(query, connection))
            {
                // The enumerator is lazy: the query runs only when iterated, and the reader is
                // disposed when iteration completes or the caller stops early.
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    yield return Deserialize<T>(reader[JsonFieldName].ToString(), converters);
                }
                reader.Close();
            }
        }

        public T Get<T>(string table, Guid id, JsonConverter[] converters)
        {
            using (var command = new SQLiteCommand($"SELECT * from {Quote(table)} WHERE id == @id", connection))
            {
                command.Parameters.Add(new SQLiteParameter("@id", id.ToString("N")));
                var reader = command.ExecuteReader();
                var elements = new List<string>();
                // Collects at most two rows and uses the first; id is the primary key, so at most
                // one exists.
                while (reader.Read() && elements.Count <= 1)
                {
                    elements.Add(reader[JsonFieldName].ToString());
                }
                reader.Close();
                if (elements.Any())
                {
                    return Deserialize<T>(elements.First(), converters);
                }
            }
            throw new ArgumentException($"Element not found for id {id.ToString("N")} in {table}", nameof(id));
        }

        /// <summary>
        /// Null converters leave Json.NET on its default settings.
        /// </summary>
        public T Get<T>(string table, Guid id) => Get<T>(table, id, null);

        public IEnumerable<T> GetByConditions<T>(string table, IEnumerable<Condition> conditions, JsonConverter[] converters)
        {
            // Example: [Initial Name = "a", And Age = 3] builds SELECT * from "T" WHERE
            // json_extract(_content, @path0) IS @param0 AND json_extract(_content, @path1) IS
            // @param1, with @path0 = $.Name. SQL binds AND tighter than OR, and an empty list adds
            // no WHERE and returns every row.
            var query = $"SELECT * from {Quote(table)}";
            var parameters = new List<Tuple<string, object>>();
            int count = 0;
            // Being an iterator, the whole method, query building included, runs only once the
            // result is enumerated.
            foreach (var condition in conditions)
            {
                var name = $"@param{count}";
                var pathName = $"@path{count}";
                // The first term must carry Initial, the only case that emits WHERE, and each
                // later term And or Or, or the SQL is malformed.
                switch (condition.PrefixOperator)
                {
                    case Operator.Initial:
                        query += " WHERE";
                        break;
                    case Operator.And:
                        query += " AND";
                        break;
                    case Operator.Or:
                        query += " OR";
                        break;
                }
                // Paths and values go in as numbered parameters; only the column name is built
                // into the SQL text.
                // IS compares as == does and also matches a null value, as the memory storage does.
                query += $" json_extract({JsonFieldName}, {pathName}) IS {name}";
                parameters.Add(new Tuple<string, object>(pathName, "$." + condition.Path));
                parameters.Add(new Tuple<string, object>(name, condition.Value));
                count++;
            }
            using (var command = new SQLiteCommand(query, connection))
            {
                AddParameters(command, parameters);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    yield return Deserialize<T>(reader[JsonFieldName].ToString(), converters);
                }
                reader.Close();
            }
        }

        public IEnumerable<T> GetAll<T>(string table) => GetAll<T>(table, null);

        public IEnumerable<T> GetByConditions<T>(string table, IEnumerable<Condition> conditions) => GetByConditions<T>(table, conditions, null);

        public int Count(string table)
        {
            using (var command = new SQLiteCommand($"SELECT COUNT(id) from {Quote(table)}", connection))
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        public bool Exists(string table, Guid id)
        {
            using (var command = new SQLiteCommand($"SELECT COUNT(id) from {Quote(table)} WHERE id == @id", connection))
            {
                command.Parameters.Add(new SQLiteParameter("@id", id.ToString("N")));
                // Id is the primary key, so the count is 0 or 1.
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        public void Delete(string table, Guid id)
        {
            using (var command = new SQLiteCommand($"DELETE FROM {Quote(table)} WHERE id == @id", connection))
            {
                command.Parameters.Add(new SQLiteParameter("@id", id.ToString("N")));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs any SQL with the given parameters and returns the open reader, which the caller
        /// must close.
        /// </summary>
        public SQLiteDataReader GetByQuery(string query, List<Tuple<string, object>> parameters = null)
        {
            using (var command = new SQLiteCommand(query, connection))
            {
                AddParameters(command, parameters);
                return command.ExecuteReader();
            }
        }

        SQLiteTransaction Transaction => transactionDisposable.Disposable as SQLiteTransaction;

        /// <summary>
        /// Doubles inner quotes and wraps the name in double quotes, so a"b becomes "a""b", still
        /// one identifier.
        /// </summary>
        static string Quote(string identifier) => "\"" + identifier?.Replace("\"", "\"\"") + "\"";

        /// <summary>
        /// Tables are created only when this call creates the file; an existing file is opened as
        /// it is, and names missing from it are never added.
        /// </summary>
        void ConnectAndCreateTables(params string[] tables)
        {
            var create = false;
            if (!File.Exists(path))
            {
                SQLiteConnection.CreateFile(path);
                create = true;
            }
            connection = new SQLiteConnection($"Data Source={path}");
            connection.Open();
            if (create)
            {
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var table in tables)
                    {
                        using (var command = new SQLiteCommand($"CREATE TABLE {Quote(table)} (id Text PRIMARY KEY, {JsonFieldName} Json)", connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        void AddParameters(SQLiteCommand command, List<Tuple<string, object>> parameters)
        {
            foreach (var parameter in parameters.Ensure())
            {
                command.Parameters.Add(new SQLiteParameter()
                {
                    ParameterName = parameter.Item1,
                    Value = ResolveParameterValue(parameter.Item2),
                    DbType = ResolveParameterType(parameter.Item2)
                });
            }
        }

        DbType ResolveParameterType(object parameter)
        {
            if (parameter is string)
            {
                return DbType.String;
            }
            if (parameter is Guid)
            {
                return DbType.String;
            }
            if (parameter is DateTime)
            {
                return DbType.DateTime;
            }
            if (parameter is decimal || parameter is float || parameter is double)
            {
                return DbType.Double;
            }
            // Other values, ints, bools and null included, bind as DbType.Object for the provider
            // to map.
            return DbType.Object;
        }

        object ResolveParameterValue(object parameter)
        {
            if (parameter is Guid)
            {
                // D is the hyphenated form Json.NET writes for Guids inside content, unlike the N
                // form of ids.
                return ((Guid)parameter).ToString("D", CultureInfo.InvariantCulture);
            }
            if (parameter is decimal || parameter is float || parameter is double)
            {
                // Goes through text: 2.5m becomes "2.5", then the double 2.5.
                return double.Parse(parameter.ToString());
            }
            return parameter;
        }

        T Deserialize<T>(string json, JsonConverter[] converters)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json, converters);
            }
            catch (Exception exc)
            {
                // The failing JSON goes in the message, with the original error kept as the inner
                // exception.
                var error = $"Could not deserialize:\n{json}";
                throw new JsonSerializationException(error, exc);
            }
        }
    }
}
