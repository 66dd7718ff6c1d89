/*
 * Holds the connection string and the parts of the database layer that do not depend on the
 * engine, leaving execution, schema reading and SQL generation to a derived class such as
 * CompactDB. TableExits and CreateTableScript<T> route through the abstract TableNames and the
 * protected script builder. GetTableNames and Open give derived classes shared ways to read schema
 * and fill tables over any DbConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace JaldeDor.SQLDatabase
{
    public abstract class JaldeDor : IJaldeDor
    {
        public string ConnectionString { get; }
        public JaldeDor(string cnnString)
        {
            ConnectionString = cnnString;
        }


        /// <summary>
        /// Runs DROP TABLE on the thread pool; the name goes in unquoted and the returned table is
        /// discarded.
        /// </summary>
        public async Task DeleteTable(string tableName)
        {
            await Task.Run(() =>
            {
                return ExecuteSQL($"DROP TABLE {tableName} ");
            });
        }
        public abstract void DeleteRow(string tableName, int id);

        /// <summary>
        /// The match is exact and case-sensitive; when TableNames is null, as GetTableNames returns
        /// after a failure, the table counts as missing.
        /// </summary>
        public bool TableExits(string tableName)
        {
            var tables = TableNames;
            if (tables == null)
                return false;

            return tables.Any(x => x.Equals(tableName));
        }

        public abstract DataTable ExecuteSQL(string sql);
        public abstract void ExecuteSQL<T>(string SQL,T value);

        public abstract bool ValidateDatabase();
        public abstract void CreateDatabase();
        public abstract bool CheckIfColumnExits<T>(string TableName);
        /// <summary>
        /// Passes every public property; the derived builder decides which become columns.
        /// </summary>
        public string CreateTableScript<T>(string table, string primaryKey)
        {
            return CreateTableScript(table, typeof(T).GetProperties(), primaryKey);
        }
        public abstract string UPDATESql<T>(string table, string[] primaryKey);
        public abstract string InsertSql<T>(string table, string primaryKey);
        /// <summary>
        /// Same shape as the generic InsertSql, but takes columns from a DataTable, includes every
        /// column except the key, and leaves the table name unbracketed.
        /// </summary>
        public string InsertSql(DataTable table, string primaryKey)
        {
            StringBuilder str = new StringBuilder();
            string s = $"INSERT INTO {table.TableName} {Environment.NewLine}";
            str.Append(s);
            StringBuilder propNames = new StringBuilder();
            propNames.Append(" ( ");
            StringBuilder values = new StringBuilder();
            values.Append("VALUES(");
            foreach (DataColumn item in table.Columns)
            {
                if (item.ColumnName == primaryKey)
                    continue;

                s = item.ColumnName ?? "";
                // The last column but the key takes no separator.
                if (item != table.Columns.Cast<DataColumn>().Last(x => x.ColumnName != primaryKey))
                {
                    s += $", {Environment.NewLine}";
                }

                propNames.Append(s);
                values.Append("@" + s);
            }

            propNames.Append(")");
            values.Append(")");

            str.Append(propNames);
            str.Append(Environment.NewLine);
            str.Append(values);

            return str.ToString();
        }
        public abstract string CreateTableScript(DataTable Table, string primaryKey);

        protected abstract string CreateTableScript(string table, PropertyInfo[] infos, string primaryKey);
        protected abstract string GetSQLTypeAsString(Type dataType);

        public abstract IEnumerable<string> TableNames { get; }

        /// <summary>
        /// Returns base tables only, those whose TABLE_TYPE is TABLE, or null on any error. The
        /// lazy query reads the schema table after the connection closes, which works because
        /// GetSchema has already filled it.
        /// </summary>
        protected IEnumerable<string> GetTableNames(DbConnection cnn)
        {
            try
            {
                cnn.Open();
                return (from DataRow row in cnn.GetSchema("Tables").Rows
                        where row["TABLE_TYPE"].Equals("TABLE")
                        select row["TABLE_NAME"].ToString());
            }
            catch
            {
                return null;
            }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Fills a new table and closes the connection whether or not filling fails; errors
        /// propagate to the caller.
        /// </summary>
        protected DataTable Open(DbConnection cnn, DbDataAdapter data)
        {
            DataTable cTable = new DataTable();
            try
            {
                cnn.Open();
                data.Fill(cTable);

            }
            finally
            {
                cnn.Close();
            }
            return cTable;
        }



    }
}
