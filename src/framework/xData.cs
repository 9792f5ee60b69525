using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using framework_library;

namespace framework_business
{
    /// <summary>
    /// The data layer: records are read and written by reflection over the public properties of their
    /// class, one SQLite table a class, named from the prefix and the class ("pal_" + "oTariffRate").
    /// Criteria fields and values are comma-separated and matched pairwise.
    /// The trailing trace flag writes the SQL that ran to System.Diagnostics.Trace.
    /// </summary>
    public static class xData
    {
        #region PROPERTIES

        /// <summary>
        /// Used when the prefix is empty, so VerifyExists with its default "" reads the same pal_
        /// tables.
        /// </summary>
        private const string defaultPrefix = "pal_";
        private static readonly object schemaLock = new object();

        #endregion

        #region METHODS

        /// <summary>
        /// The records of a type that match the criteria, ordered by orderBy (by the key when empty).
        /// </summary>
        public static ArrayList GetTypedByCriteriaSpecific(string keyField, Type type, string fields, string values, string orderBy, string prefix, bool trace = false)
        {
            ArrayList records = new ArrayList();
            // Each call opens its own connection and closes it on leaving.
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = selectCommand(conn, keyField, type, "*", fields, values, false, orderBy, prefix, trace))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The type needs a public parameterless constructor.
                    object record = Activator.CreateInstance(type);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Columns with no matching property are skipped, and NULL leaves the
                        // property at its default. SQLite integers come back as Int64, so
                        // ChangeType narrows them: a long 7 becomes an int 7 for an int property,
                        // and a value past Int32's range throws OverflowException.
                        PropertyInfo property = type.GetProperty(reader.GetName(i));
                        if (property != null && !reader.IsDBNull(i))
                            property.SetValue(record, Convert.ChangeType(reader.GetValue(i), property.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                    records.Add(record);
                }
            }
            return records;
        }

        /// <summary>
        /// The records whose criteria fields begin with the values, as a table.
        /// </summary>
        public static DataTable GetTypedByCriteriaBeginsTable(string keyField, Type type, string fields, string values, string orderBy, string prefix, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = selectCommand(conn, keyField, type, "*", fields, values, true, orderBy, prefix, trace))
            {
                return loadTable(cmd);
            }
        }

        /// <summary>
        /// Every record of a type as a table, with the listed columns (all when null).
        /// </summary>
        public static DataTable GetDynamicTable(string keyField, Type type, string orderBy, string prefix, List<string> columns = null, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = selectCommand(conn, keyField, type, columns == null ? "*" : string.Join(", ", columns), "", "", false, orderBy, prefix, trace))
            {
                return loadTable(cmd);
            }
        }

        /// <summary>
        /// True when a record of the type matches the criteria.
        /// </summary>
        public static bool VerifyExists(string keyField, Type type, string fields, string values, string orderBy = "", string prefix = "", bool trace = false)
        {
            // Every matching record is read only to be counted.
            return GetTypedByCriteriaSpecific(keyField, type, fields, values, orderBy, prefix, trace).Count > 0;
        }

        /// <summary>
        /// Inserts the record and returns its new key.
        /// </summary>
        public static int SaveTyped(string keyField, Type type, object record, string prefix, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                List<string> columns = addRecordParameters(cmd, keyField, type, record);
                // The key column is left out so SQLite assigns it, and last_insert_rowid on the
                // same connection returns it, for example 1 for the first row of an empty table.
                cmd.CommandText = "INSERT INTO " + tableName(type, prefix) + " (" + string.Join(", ", columns) + ") VALUES (@" +
                    string.Join(", @", columns) + "); SELECT last_insert_rowid();";
                return Convert.ToInt32(run(cmd, trace).ExecuteScalar());
            }
        }

        /// <summary>
        /// Inserts each record of the collection.
        /// </summary>
        public static void SaveTypedCollection(string keyField, Type type, ArrayList records, string prefix, bool trace = false)
        {
            // Each record is inserted on its own connection with no transaction, so a failure
            // partway keeps the records already inserted.
            foreach (object record in records)
                SaveTyped(keyField, type, record, prefix, trace);
        }

        /// <summary>
        /// Writes every property of the record to the row whose key field holds keyValue; true when a row was updated.
        /// </summary>
        public static bool UpdateTyped(string keyField, string keyValue, Type type, object record, string prefix, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // The key is not in the SET list, so an update never changes it; null properties
                // are written as NULL.
                List<string> assignments = addRecordParameters(cmd, keyField, type, record).ConvertAll(column => column + " = @" + column);
                cmd.Parameters.AddWithValue("@keyValue", keyValue);
                // Table and field names go into the SQL as text; only the values are parameters.
                cmd.CommandText = "UPDATE " + tableName(type, prefix) + " SET " + string.Join(", ", assignments) + " WHERE " + keyField + " = @keyValue";
                return run(cmd, trace).ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Deletes the rows whose field holds the value; true when the delete ran, whether or not a row matched.
        /// </summary>
        public static bool DeleteTyped(string field, string value, Type type, string prefix, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM " + tableName(type, prefix) + " WHERE " + field + " = @value";
                cmd.Parameters.AddWithValue("@value", value);
                run(cmd, trace).ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Sets a procedure's rate in one plan, or in every plan when planCode is empty; true when a rate was set.
        /// </summary>
        public static bool UpdateRates(string planCode, string procedureCode, decimal rate, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // An empty planCode drops the plan condition, and @planCode is then left unused.
                cmd.CommandText = "UPDATE " + tableName(typeof(oTariffRate), defaultPrefix) + " SET rate = @rate WHERE procedureCode = @procedureCode" +
                    (planCode == string.Empty ? "" : " AND planCode = @planCode");
                cmd.Parameters.AddWithValue("@rate", rate);
                cmd.Parameters.AddWithValue("@procedureCode", procedureCode);
                cmd.Parameters.AddWithValue("@planCode", planCode);
                return run(cmd, trace).ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Adds a rate of 0 in the plan for every procedure.
        /// </summary>
        public static void CreateRatesForPlan(string planCode, bool trace = false)
        {
            using (SqliteConnection conn = openConnection())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // One rate row for each procedure that exists now; procedures added later get no
                // row from here.
                cmd.CommandText = "INSERT INTO " + tableName(typeof(oTariffRate), defaultPrefix) + " (planCode, procedureCode, rate) SELECT @planCode, code, 0 FROM " +
                    tableName(typeof(oMedicalProcedure), defaultPrefix);
                cmd.Parameters.AddWithValue("@planCode", planCode);
                run(cmd, trace).ExecuteNonQuery();
            }
        }

        #endregion

        #region HELPERS

        private static string tableName(Type type, string prefix)
        {
            return (prefix == string.Empty ? defaultPrefix : prefix) + type.Name;
        }

        /// <summary>
        /// Opens the database named in web.config, made from the schema when the file does not exist yet.
        /// </summary>
        private static SqliteConnection openConnection()
        {
            string databaseFile = utils.settingPath("databaseFile");
            // Held across the existence check, the open and the schema run, so two first requests
            // cannot both build the database. Every open waits on it.
            lock (schemaLock)
            {
                // Checked before Open, because opening creates the file.
                bool isNew = !File.Exists(databaseFile);
                SqliteConnection conn = new SqliteConnection("Data Source=" + databaseFile + ";Version=3;");
                conn.Open();
                if (isNew)
                {
                    try
                    {
                        using (SqliteCommand cmd = conn.CreateCommand())
                        {
                            // The whole schema file runs as one command, one statement after
                            // another.
                            cmd.CommandText = File.ReadAllText(utils.settingPath("schemaFile"));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                        //a database without its tables is not kept: the next open makes it again
                        conn.Dispose();
                        // Deleted so the next open finds no file and runs the schema again.
                        File.Delete(databaseFile);
                        throw;
                    }
                }
                return conn;
            }
        }

        private static SqliteCommand selectCommand(SqliteConnection conn, string keyField, Type type, string columns, string fields, string values,
            bool begins, string orderBy, string prefix, bool trace)
        {
            SqliteCommand cmd = conn.CreateCommand();
            List<string> criteria = new List<string>();
            if (fields != string.Empty)
            {
                // Fields and values pair by index: fields "planCode, procedureCode" with values
                // "A1,P7" give planCode = @p0 AND procedureCode = @p1. Field names are trimmed but
                // values are not, and fewer values than fields throws IndexOutOfRangeException.
                string[] fieldList = fields.Split(',');
                string[] valueList = values.Split(',');
                for (int i = 0; i < fieldList.Length; i++)
                {
                    criteria.Add(fieldList[i].Trim() + (begins ? " LIKE @p" : " = @p") + i);
                    // For begins a % is appended, so A1 matches both A1 and A10; a % or _ inside
                    // the value also acts as a wildcard.
                    cmd.Parameters.AddWithValue("@p" + i, begins ? valueList[i] + "%" : valueList[i]);
                }
            }
            cmd.CommandText = "SELECT " + columns + " FROM " + tableName(type, prefix) +
                (criteria.Count > 0 ? " WHERE " + string.Join(" AND ", criteria) : "") +
                " ORDER BY " + (orderBy == string.Empty ? keyField : orderBy);
            return run(cmd, trace);
        }

        /// <summary>
        /// Adds a parameter for each property of the record but the key; returns their column names.
        /// </summary>
        private static List<string> addRecordParameters(SqliteCommand cmd, string keyField, Type type, object record)
        {
            List<string> columns = new List<string>();
            // Every public property maps to a column of the same name, so each one must exist in
            // the table.
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (property.Name == keyField) continue;
                columns.Add(property.Name);
                cmd.Parameters.AddWithValue("@" + property.Name, property.GetValue(record, null) ?? DBNull.Value);
            }
            return columns;
        }

        private static DataTable loadTable(SqliteCommand cmd)
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        private static SqliteCommand run(SqliteCommand cmd, bool trace)
        {
            if (trace) System.Diagnostics.Trace.WriteLine(cmd.CommandText);
            return cmd;
        }

        #endregion
    }
}
