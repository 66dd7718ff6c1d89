/*
 * Implements the same database layer for MySQL or MariaDB through MySqlClient. Create builds a
 * connection string from the login detail's server, port, credentials and database name. Each
 * statement that is sent opens its own connection and closes it in a finally block. Table, insert
 * and update SQL is generated by reflection from a row type's attributed properties, and
 * ExecuteSQL<T> fills the @-placeholders by name from either a model object or a DataRow.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace JaldeDor.SQLDatabase
{
    #region class MySqlDB

    /// <summary>
    /// https://mariadb.com/kb/en/data-types/
    /// </summary>
    public class MySqlDB : JaldeDor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MySqlDB"/> class.
        /// </summary>
        public MySqlDB(string connetionString) : base(connetionString)
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the specified detail.
        /// </summary>
        /// <param name="detail">The detail.</param>
        /// <returns></returns>

        public static MySqlDB Create(ILoginDetail detail)
        {
            // persistsecurityinfo=True keeps the password in the connection's ConnectionString
            // after opening. The other values are taken as given from the detail, so an empty Port
            // or DataSource reaches the driver unchanged.
            string connectionString =
                $"persistsecurityinfo=True;" +
                $"server={detail.IP}; " +
                $"port={detail.Port}; " +
                $"password={detail.Password}; " +
                $"user id={detail.UserName}; " +
                $"database={detail.DataSource}";
            return new MySqlDB(connectionString);
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the database.
        /// </summary>
        public override void CreateDatabase()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the tables.
        /// </summary>
        /// <value>
        /// The name of the tables.
        /// </value>
        public override IEnumerable<string> TableNames
        {
            get
            {
                // DATABASE() is the schema named in the connection string, and TABLE_TYPE = 'BASE
                // TABLE' leaves out views; names come back sorted A to Z.
                string sql = $"SELECT TABLE_NAME " +
                    $" FROM INFORMATION_SCHEMA.TABLES " +
                    $" WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_SCHEMA = DATABASE() ORDER BY TABLE_NAME ASC";
                
                // The DataTable is filled when the getter runs and Select only projects its rows,
                // so each read of TableNames queries the server again.
                return ExecuteSQL(sql).Rows.Cast<DataRow>().Select(x => x["TABLE_NAME"].ToString());
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Validates the database.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateDatabase()
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                try
                {
                    // Any failure to open returns false instead of throwing; the finally closes
                    // the connection in both cases.
                    con.Open();
                    return true;

                }
                catch
                {
                    return false;
                }
                finally
                {
                    con.Close();
                }
            }
        }

        public override void DeleteRow(string tableName, int id)
        {
            // The id is an int, so it goes into the text as plain digits, for example "DELETE FROM
            // UserLoginTable WHERE ID = 7"; an id that matches no row deletes nothing and raises
            // no error.
            ExecuteSQL($"DELETE FROM {tableName} WHERE ID = {id} ");
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public override DataTable ExecuteSQL(string sql)
        {
            // A statement that returns no result set leaves the table empty. Errors propagate as
            // MySqlClient throws them, whereas AccessDB rewraps them.
            DataTable dt = new DataTable();

            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                using (MySqlCommand cmd = new MySqlCommand(sql, con))
                {
                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                    {
                        try
                        {
                            con.Open();
                            adapter.Fill(dt);
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="SQL">The SQL.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="Exception">0</exception>
        public override void ExecuteSQL<T>(string SQL, T value)
        {
            

            try
            {
                // The DataRow test is needed because, inside this generic method, the call with
                // value binds to the generic overload, which would reflect DataRow's own
                // properties instead of its columns.
                var parameters = value is DataRow row ? CreateMySqlParameter(SQL, row) : this.CreateMySqlParameter(SQL, value);

                // With no matching placeholder the statement is not sent at all, so SQL without
                // @-parameters has to go through ExecuteSQL(string).
                if(parameters.Length < 1)
                {
                    return;
                }

                using (MySqlConnection con = new MySqlConnection(ConnectionString))
                {
                    using (MySqlCommand cmd = new MySqlCommand(SQL, con))
                    {
                        try
                        {
                            con.Open();
                            // MySqlClient matches parameters by name, so their order here does not
                            // matter, unlike in OleDb.
                            cmd.Parameters.AddRange(parameters);
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            // Always close the connection  
                            con.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Creates the table script.
        /// </summary>
        /// <param name="Table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        public override string CreateTableScript(DataTable Table, string primaryKey)
        {
            StringBuilder sql = new StringBuilder();

            // For a table "T" with columns ID (int) and Name (string) and key "ID", this gives
            // "CREATE TABLE T (" then "ID int not null AUTO_INCREMENT PRIMARY KEY", then ",Name
            // NVARCHAR(255) NOT NULL" when Name disallows nulls, then ")".
            sql.AppendFormat("CREATE TABLE {0} ({1}   ", Table.TableName, Environment.NewLine);

            bool first = true;

            foreach (DataColumn column in Table.Columns.OfType<DataColumn>())
            {
                // A comma is written before every column after the first, so none trails the last
                // column.
                if (first)
                {
                    first = false;
                }
                else
                {
                    sql.Append("   ,");
                }

                // The key column ignores AllowDBNull and is written not null, with its type in
                // lower case.
                if (column.ColumnName == primaryKey)
                {
                    sql.AppendFormat("{0} {1} not null AUTO_INCREMENT PRIMARY KEY {2}", primaryKey, GetSQLTypeAsString( column.DataType), Environment.NewLine);
                }
                else
                {
                    // The type is upper-cased, and NOT NULL is added only where the DataColumn
                    // disallows nulls.
                    sql.AppendFormat("{0} {1} {2} {3}", column.ColumnName, GetSQLTypeAsString( column.DataType).ToUpper(), column.AllowDBNull ? "" : " NOT NULL", Environment.NewLine);
                }
            }

            sql.AppendFormat(")");

            return sql.ToString();
        }

        /// <summary>
        /// Creates the table script.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="infos">The infos.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        protected override string CreateTableScript(string table, PropertyInfo[] infos, string primaryKey)
        {
            // Keeps only attributed properties, the same filter used by CheckIfColumnExits,
            // InsertSql and UPDATESql.
            infos = infos.Where(x => x.CustomAttributes.Count() > 0).ToArray();

            StringBuilder sb = new StringBuilder();

            string sqlLine = "CREATE TABLE " + table + " " + Environment.NewLine + "(";

            sb.Append(sqlLine);
            sb.Append(Environment.NewLine);

            foreach (var item in infos)
            {
                if (item.Name == primaryKey)
                {
                    // The key is int AUTO_INCREMENT whatever the property's type is.
                    sqlLine = "  " + primaryKey + " int NOT NULL AUTO_INCREMENT PRIMARY KEY";
                }
                else
                {
                    // Every other column is NOT NULL, so each insert must supply all of them;
                    // names are written without quoting.
                    sqlLine = "  " + item.Name + " " + GetSQLTypeAsString(item.PropertyType) + " NOT NULL";
                }

                // Last() is taken over the filtered list, so no comma follows the final column.
                if (item != infos.Last())
                {
                    sqlLine = sqlLine + " ,";
                }

                sqlLine = sqlLine + Environment.NewLine;

                sb.Append(sqlLine);
            }

            sb.Append(")");
            return sb.ToString();
        }

        protected override string GetSQLTypeAsString(Type dataType)
        {
            // Matching is by Type.Name. Enum and Nullable<T> types, whose names are not listed,
            // take the default nvarchar(255).
            switch (dataType.Name)
            {
                case "Byte[]": return "longblob";
                //Boolean	BOOL and BOOLEAN. These types are synonyms for TINYINT(1). Values of zero are considered false, nonzero values are considered true.
                case "Boolean": return "Boolean";
                case "Char": return "char";//dbMemo

                case "SByte": return "tinyint";//	TINYINT [dbByte]
               case "Int16": return "smallint";//SMALLINT	[dbInteger]
                case "Int32": return "int";//INT, INTEGER	[dbLong]
                case "Int64": return "bigint";//BIGINT	[dbBigInt], [dbLongVarBinary], [dbVarBinary]

                case "Byte": return "tinyint UNSIGNED";//	[dbByte]
                case "UInt16": return "smallint UNSIGNED";//	[dbSmallInt]
                case "UInt32": return "int UNSIGNED";
                case "UInt64": return "bigint UNSIGNED";//	[dbBigInt], [dbLongVarBinary], [dbVarBinary]

                case "Single": return "float";//	[dbSingle]
                case "Double": return "double";//	[dbDouble]
                case "Decimal": return "decimal";//	[dbDecimal]

                case "DateTime": return "datetime";//	[dbDate], [dbTime]

                // char(36) holds a Guid in its 36-character hyphenated text form.
                case "Guid": return "char(36)";

                //https://mariadb.com/kb/en/data-type-storage-requirements/
                case "Object": return "longblob";

                // The column type limits strings to 255 characters; the trailing space does not
                // change the SQL.
                case "String": return "nvarchar(255) ";
                default:
                    return "nvarchar(255)";
            }


        }

        /// <summary>
        /// Checks if column exits.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="TableName">Name of the table.</param>
        /// <returns></returns>
        public override bool CheckIfColumnExits<T>(string TableName)
        {
            // The query is run for the column set of its result, so the table must already exist
            // with an ID column.
            DataTable dt = ExecuteSQL($"SELECT * FROM {TableName} WHERE ID = 0");

            // Adds each attributed property the table lacks, using the MySQL type from
            // GetSQLTypeAsString. Columns added here have no NOT NULL, unlike those made by
            // CreateTableScript. Existing columns are left as they are, and the method returns
            // true whenever no statement throws.
            foreach (var item in typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0))
            {
                if (dt.Columns.Contains(item.Name) == false)
                {
                    ExecuteSQL($"ALTER TABLE {TableName} ADD {item.Name} {GetSQLTypeAsString(item.PropertyType)}");
                }
            }
            return true;
        }

        /// <summary>
        /// Updates the SQL.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        public override string UPDATESql<T>(string table, string[] primaryKey)
        {
            var infos = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();

            StringBuilder sb = new StringBuilder();

            // For AppKeyItem with key ["ID"] this gives "UPDATE AppKeys SET", then "DataSource =
            // @DataSource," through "AppKey = @AppKey", then "WHERE ID = @ID".
            string sqlLine = "UPDATE " + table + " SET " + Environment.NewLine;

            sb.Append(sqlLine);

            StringBuilder where = new StringBuilder();
            StringBuilder updates = new StringBuilder();

            foreach (var item in infos)
            {
                sqlLine = " " + item.Name + " = @" + item.Name;

                // Every line except the last non-key column gets a comma, and key lines lose
                // theirs in the Replace below. Last throws InvalidOperationException when every
                // attributed property is a key.
                if (item != infos.Last(x => !primaryKey.Contains(x.Name)))
                {
                    sqlLine = sqlLine + ", " + Environment.NewLine;
                }

                if (primaryKey.Contains(item.Name))
                {
                    // The first key opens the WHERE clause and each further key is joined with
                    // AND.
                    if (where.Length < 1)
                    {
                        where.Append((Environment.NewLine + " WHERE" + sqlLine).Replace(",", ""));
                    }
                    else
                    {
                        where.Append(("   AND" + sqlLine).Replace(",", ""));
                    }
                }
                else
                {
                    updates.Append(sqlLine);
                }
            }

            // SET comes before WHERE wherever the key properties sit in the type.
            sb.Append(updates);
            sb.Append(where);
            return sb.ToString();
        }

        /// <summary>
        /// Creates insert sql.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        public override string InsertSql<T>(string table, string primaryKey)
        {
            var infos = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();

            StringBuilder sb = new StringBuilder();

            string sqlLine = "INSERT INTO " + table + " " + Environment.NewLine;

            sb.Append(sqlLine);

            StringBuilder propNames = new StringBuilder();
            propNames.Append("(");

            StringBuilder values = new StringBuilder();
            values.Append("Values(");


            foreach (var item in infos)
            {
                // The key is skipped because the table makes it AUTO_INCREMENT.
                if (item.Name == primaryKey)
                {
                    continue;
                }

                sqlLine = item.Name ?? "";

                // Names and placeholders are separated by ", " plus a newline, so AppKeyItem gives
                // "(DataSource, ... AppKey)" and "Values(@DataSource, ... @AppKey)".
                if (item != infos.Last(x => x.Name != primaryKey))
                {
                    sqlLine = sqlLine + ", " + Environment.NewLine;
                }

                propNames.Append(sqlLine);
                values.Append("@" + sqlLine);
            }

            propNames.Append(")");
            values.Append(")");

            sb.Append(propNames);
            sb.Append(Environment.NewLine);
            sb.Append(values);

            return sb.ToString();
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the database column parameter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql">The SQL.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private MySqlParameter[] CreateMySqlParameter<T>(string SQL, T value)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();

            foreach (var item in value.GetType().GetProperties())
            {
                // The match ignores case on both sides, but the parameter is named with the
                // property's own casing.
                if (SQL.ToUpper().Contains("@" + item.Name.ToUpper()))
                {
                    parameters.Add(new MySqlParameter("@" + item.Name, item.GetValue(value, null)));
                }
            }
            
            return parameters.ToArray();
        }


        /// <summary>
        /// Creates the database column parameter.
        /// </summary>
        /// <param name="SQL"></param>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        private MySqlParameter[] CreateMySqlParameter(string SQL, DataRow row)
        {

            List<MySqlParameter> parameters = new List<MySqlParameter>();

            // Uses the row's table columns instead of reflection, so a row from any DataTable can
            // be written; each value is passed as the row holds it, DBNull included.
            foreach (DataColumn column in row.Table.Columns)
            {
                if (SQL.ToUpper().Contains("@" + column.ColumnName.ToUpper()))
                {
                    parameters.Add(new MySqlParameter("@" + column.ColumnName, row[column.ColumnName]));
                }
            }
            
            return parameters.ToArray();
        }


        #endregion
    }

    #endregion
}
