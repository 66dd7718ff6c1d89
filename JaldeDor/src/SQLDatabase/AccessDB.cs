/*
 * Implements the database layer on a Jet/Access file through OleDb. Create turns a login detail
 * into a connection string and makes the file with ADOX when it is missing. Table, insert and
 * update SQL is built by reflection from the properties of a row type that carry any attribute,
 * which is how the model classes mark their columns. ExecuteSQL<T> fills the @-placeholders from
 * the same properties, in the same order, moving @ID last because OleDb matches parameters by
 * position.
 */
using ADOX;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Text;

namespace JaldeDor.SQLDatabase
{
    #region class AccessDB

    public class AccessDB : JaldeDor
    {
        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="AccessDB"/> class.
        /// </summary>
        /// <param name="connetionString">The connection string.</param>
        public AccessDB(string connetionString) : base(connetionString)
        {
           
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the specified detail.
        /// </summary>
        /// <param name="detail">The detail.</param>
        /// <returns></returns>
        public static AccessDB Create(ILoginDetail detail)
        {
            // GetExtension returns an empty string when the path has no extension, so "jd" becomes
            // "jd.mdb"; the new path is written back into detail itself.
            if(string.IsNullOrEmpty(System.IO.Path.GetExtension(detail.DataSourcePath)))
            {
                detail.DataSourcePath += ".mdb";
            }

            // Uses the Jet 4.0 OLE DB provider. The database password clause is added only when
            // Password is non-empty; both values are inserted into the text as given.
            string connectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=" + detail.DataSourcePath + "; " +
                (string.IsNullOrEmpty(detail.Password) ? "" : ("Jet OLEDB:Database Password=" + detail.Password + " "));


            var database = new AccessDB(connectionString);

            // The file check uses the adjusted path, so a missing "jd.mdb" is created empty before
            // first use, while an existing file is opened as it is.
            if(System.IO.File.Exists(detail.DataSourcePath) == false)
            {
                database.CreateDatabase();
            }

            return database;
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns></returns>
        public override void CreateDatabase()
        {
            Catalog cat = new Catalog();

            // ADOX Catalog.Create makes a new empty database at the Data Source named in the
            // connection string.
            cat.Create(ConnectionString);
        }

        /// <summary>
        /// Checks if column exits.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="TableName">Name of the table.</param>
        /// <returns></returns>
        public override bool CheckIfColumnExits<T>(string TableName)
        {       
            // The query is run for the column set of its result, not its rows, so the table must
            // already exist with an ID column.
            DataTable rows = ExecuteSQL($"SELECT * FROM {TableName} WHERE ID = 0");

            Type type = typeof(T);

            // Only properties that carry an attribute count as columns. Each one the table lacks
            // is added with the Access type from GetSQLTypeAsString, so a missing bool property is
            // added as a BIT column. Existing columns are never altered or dropped, and the method
            // returns true whenever no statement throws.
            foreach (PropertyInfo prop in type.GetProperties().Where(x => x.CustomAttributes.Count() > 0))
            {
                if (rows.Columns.Contains(prop.Name) == false)
                {                    
                    ExecuteSQL($"ALTER TABLE {TableName} ADD {prop.Name} {GetSQLTypeAsString(prop.PropertyType)}");
                }
            }

            return true;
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
                // A fresh connection is handed to the base class's GetTableNames and disposed when
                // the getter returns.
                using (OleDbConnection con = new OleDbConnection(ConnectionString))
                {
                    return GetTableNames(con);
                }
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
            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                try
                {
                    // Any failure to open, such as a missing file or a wrong password, gives false
                    // instead of an exception; the finally closes the connection in both cases.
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

        /// <summary>
        /// Deletes the specified table name.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="id">The identifier.</param>
        public override void DeleteRow(string tableName, int id)
        {
            // Rows cannot be deleted through this class; every call ends in NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        public override DataTable ExecuteSQL(string sql)
        {
            try
            {
                using (OleDbConnection con = new OleDbConnection(ConnectionString))
                {
                    using (OleDbCommand cmd = new OleDbCommand(sql, con))
                    {
                        using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                        {
                            // The query runs through the base class's Open with this connection
                            // and adapter; the using blocks dispose all three afterwards.
                            return this.Open(con, adapter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is rethrown as a plain Exception carrying only the message, so callers
                // see neither the original exception type nor an InnerException.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Executes the SQL.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="SQL">The SQL.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="Exception"></exception>
        public override void ExecuteSQL<T>(string SQL, T value)
        {
            try
            {
                using (OleDbConnection con = new OleDbConnection(ConnectionString))
                {
                    using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                    {
                        try
                        {
                            con.Open();
                            // OleDb binds by position: the ID of an UPDATE's WHERE goes last.
                            cmd.Parameters.AddRange(this.CreateOleDbParameter(SQL, value));
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike ExecuteSQL(string), the original exception is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Updates the SQL.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        public override string UPDATESql<T>(string table, string[] primaryKey)
        {
            // Uses the same attribute filter as CreateTableScript, so the SET list names exactly
            // the columns the table was made with.
            var infos = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();

            StringBuilder sb = new StringBuilder();

            // For AppKeyItem with primaryKey ["ID"] this builds "UPDATE [AppKeys] SET", then
            // "[DataSource] = @DataSource," through "[AppKey] = @AppKey", and ends with "WHERE
            // [ID] = @ID". Key properties go to the WHERE clause and every other property to SET.
            string sqlLine = "UPDATE [" + table + "] SET " + Environment.NewLine;

            sb.Append(sqlLine);

            StringBuilder where = new StringBuilder();
            StringBuilder updates = new StringBuilder();

            foreach (var item in infos)
            {
                sqlLine = " [" + item.Name + "] = @" + item.Name;

                // Every line except the last non-key column gets a trailing comma. Key lines can
                // get one too, and the Replace below strips it. Last throws
                // InvalidOperationException when every attributed property is a key.
                if (item != infos.Last(x => !primaryKey.Contains(x.Name)))
                {
                    sqlLine = sqlLine + ", " + Environment.NewLine;
                }

                if (primaryKey.Contains(item.Name))
                {
                        // The first key opens the WHERE clause and each further key is joined with
                        // AND, which gives a condition on a composite key.
                        if (where.Length < 1)
                    {
                        where.Append((Environment.NewLine + " WHERE " + sqlLine).Replace(",", ""));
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

            // SET comes before WHERE wherever the key properties sit in the type, so @ID ends up
            // last, matching the order CreateOleDbParameter gives it.
            sb.Append(updates);
            sb.Append(where);
            return sb.ToString();
        }

        /// <summary>
        /// Inserts the sql.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        public override string InsertSql<T>(string table, string primaryKey)
        {
            // Uses the same attribute filter as the other SQL builders, so the column list matches
            // the table.
            var infos = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();

            StringBuilder sb = new StringBuilder();

            string sqlLine = "INSERT INTO " + table + " ";

            sb.Append(sqlLine);

            StringBuilder propNames = new StringBuilder();
            propNames.Append("(");

            StringBuilder values = new StringBuilder();
            values.Append(" VALUES (");


            foreach (var item in infos)
            {
                // The key is left out of both lists because CreateTableScript makes it
                // AUTOINCREMENT and the database assigns it.
                if (item.Name == primaryKey)
                {
                    continue;
                }

                sqlLine = item.Name ?? "";

                // The comma goes after every column except the last non-key one. For AppKeyItem
                // with key "ID" the result is "INSERT INTO AppKeys (DataSource, AppName, AppCode,
                // AppKey)", a newline, then " VALUES (@DataSource, @AppName, @AppCode, @AppKey)".
                if (item != infos.Last(x => x.Name != primaryKey))
                {
                    sqlLine += ", ";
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

        /// <summary>
        /// Creates the table script.
        /// </summary>
        /// <param name="Table">The table.</param>
        /// <param name="primaryKey">The primary key.</param>
        /// <returns></returns>
        /// <exception cref="Exception">Not supported for Access databases.</exception>
        public override string CreateTableScript(DataTable Table, string primaryKey)
        {
            // Building a script from a DataTable is not available for Access; this overload only
            // throws.
            throw new Exception("TODO:CreateTableScript in Access DB ");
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
                    // The key column's type comes from AUTOINCREMENT alone, whatever the
                    // property's type is.
                    sqlLine = " [" + primaryKey + "] AUTOINCREMENT NOT NULL PRIMARY KEY";
                }
                else
                {
                    // Every other column is NOT NULL, so each insert must supply a value for every
                    // column; the row classes default their strings to string.Empty.
                    sqlLine = "  [" + item.Name + "] " + GetSQLTypeAsString(item.PropertyType) + " NOT NULL";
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
            // Checked before the switch because an enum's Type.Name is its own name and would
            // otherwise fall to MEMO; enum properties are stored as INTEGER.
            if (dataType.IsEnum == true) return "INTEGER";

            // Matching is by Type.Name, so a Nullable<int> property, whose Name is "Nullable`1",
            // lands in the default MEMO.
            switch (dataType.Name)
            {
                case "Boolean": return "BIT";
                case "Char": return "CHAR";//dbMemo

                case "SByte": return "BYTE";
                case "Int16": return "SMALLINT";
                case "Int32": return "INTEGER";
                case "Int64": return "[bigint]";


                case "Byte": return "BYTE";
                case "UInt16": return "INTEGER";
                case "UInt32": return "[bigint]";
                case "UInt64": return "[bigint]";

                case "Single": return "REAL";
                case "Double": return "FLOAT";
                case "Decimal": return "DECIMAL(18,5)";

                case "DateTime": return "DATETIME";

                case "Guid": return "[uniqueidentifier]";

                case "Object": return "IMAGE";
                
                // Strings and any unlisted type become MEMO, Access's long-text type.
                case "String": return "MEMO";
                case "Image":
                case "Byte[]": return "[image]";
                default:
                    return "MEMO";
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Creates the OleDb parameters.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql">The SQL.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private OleDbParameter[] CreateOleDbParameter<T>(string sql, T value)
        {
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // value.GetType() reads the properties of the runtime type, not those of T.
            Type type = value.GetType();

            var infos = type.GetProperties();

            OleDbParameter idParm = null;

            foreach (var item in infos)
            {
                string col = "@" + item.Name;
                // A property becomes a parameter only when "@Name" appears in the SQL. Parameters
                // keep reflection order, which is the order the SQL builders used, except @ID,
                // which is held back here.
                if (sql.Contains(col))
                {
                    object colValue = item.GetValue(value);

                    if("@ID" == col)
                    {
                        idParm = new OleDbParameter(col, colValue);
                    }
                    else
                    {
                        parameters.Add(new OleDbParameter(col, colValue));
                    }

                    
                }
            }

            // @ID is appended last so it lines up with the WHERE placeholder that UPDATESql puts
            // at the end; an INSERT has no @ID, so nothing is appended.
            if (idParm != null)
            {
                parameters.Add(idParm);
            }

            return parameters.ToArray();
        }

        /// <summary>
        /// Creates the OleDb parameters.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Parameters">The parameters.</param>
        /// <param name="sql">The SQL.</param>
        /// <param name="value">The value.</param>
        private void CreateOleDbParameter<T>(OleDbParameterCollection Parameters, string sql, T value)
        {
            // Adds parameters straight into a command's collection with AddWithValue, in
            // reflection order, without moving @ID to the end.
            foreach (var prop in value.GetType().GetProperties())
            {
                string param = "@" + prop.Name;

                if(sql.Contains(param))
                {
                    object v = prop.GetValue(value);

                    Parameters.AddWithValue(param, v);
                }
            }
        }

        #endregion
    }

    #endregion
}
