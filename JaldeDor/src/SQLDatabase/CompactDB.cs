/*
 * Implements the database base class for a SQL Server Compact file. Each SQL statement is built as
 * text and run over a new connection that is opened and closed inside the call. Create turns login
 * details into a connection string and makes the file when it is absent. ExecuteSQL(string)
 * returns result rows as a DataTable, while ExecuteSQL<T> binds a value's properties or columns to
 * the @-names found in a statement. The script builders and CheckIfColumnExits treat only
 * properties that carry at least one attribute as columns, typed through GetSQLTypeAsString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace JaldeDor.SQLDatabase
{
    public class CompactDB : JaldeDor
    {
        public CompactDB(string connetionString) : base(connetionString) { }

        /// <summary>
        /// Changes detail.DataSourcePath in place: a path with no extension gets .sdf, so "data"
        /// becomes "data.sdf" and the caller sees the new path. The password enters the connection
        /// string only when non-empty. An existing file is opened as it is and only a missing one
        /// is created, so no table work happens here.
        /// </summary>
        public static IJaldeDor Create(ILoginDetail detail)
        {
            if (string.IsNullOrEmpty(System.IO.Path.GetExtension(detail.DataSourcePath)))
            {
                detail.DataSourcePath += ".sdf";
            }

            NNViewModel.DefaultPaths.SetPathAcces(detail.DataSourcePath);

            string ConnectionString = $"DataSource = {detail.DataSourcePath}" + (string.IsNullOrEmpty(detail.Password) ? "" : $"; Password = {detail.Password}");
         
            CompactDB DB = new CompactDB(ConnectionString);

            if (!System.IO.File.Exists(detail.DataSourcePath))
            {
                DB.CreateDatabase();
            }

            return DB;
        }

        /// <summary>
        /// Creates the file named by the connection string through the engine; Create calls it only
        /// after finding that the file does not exist.
        /// </summary>
        public override void CreateDatabase()
        {
            SqlCeEngine en = new SqlCeEngine(ConnectionString);
            en.CreateDatabase();
        }
        public override IEnumerable<string> TableNames
        {
            get
            {
                // Names come from the engine's INFORMATION_SCHEMA.TABLES view; the query over the
                // filled DataTable is lazy, so each enumeration reads the same rows.
                string SQL = "SELECT TABLE_NAME " + "\n FROM INFORMATION_SCHEMA.TABLES ";
                return (from DataRow x in ExecuteSQL(SQL).Rows select x["TABLE_NAME"].ToString());
            }
        }

        public override bool ValidateDatabase()
        {
            using (SqlCeEngine en = new SqlCeEngine(ConnectionString))
            {
                return en.Verify();
            }
        }
        /// <summary>
        /// Brings an existing table up to date with T by adding a column for each attributed
        /// property whose name the table lacks. Existing columns are never changed or dropped, and
        /// the method returns true whenever it does not throw.
        /// </summary>
        public override bool CheckIfColumnExits<T>(string TableName)
        {
            // Used only for its column schema: ID = 0 matches no row when IDs start at 1, as with
            // the IDENTITY(1,1) key the script builders make.
            DataTable dt = ExecuteSQL($"SELECT * FROM {TableName} WHERE ID = 0");
            foreach (var item in (typeof(T).GetProperties()).Where(x => x.CustomAttributes.Count() > 0))
            {

                if (!dt.Columns.Contains(item.Name))
                {
                    // Added columns carry no NOT NULL, unlike those from CreateTableScript, so
                    // rows that existed before hold NULL there.
                    ExecuteSQL($"ALTER TABLE {TableName} ADD {item.Name} {GetSQLTypeAsString(item.PropertyType)}");

                }

            }
            return true;

        }
        public override void DeleteRow(string tableName, int id)
        {
            ExecuteSQL(string.Format("DELETE FROM [{0}] WHERE ID = {1} ", tableName, id));
        }
        /// <summary>
        /// Each call opens its own connection and closes it in finally, so nothing stays open
        /// between calls; a statement that returns no rows yields an empty table.
        /// </summary>
        public override DataTable ExecuteSQL(string sql)
        {
            DataTable dt = new DataTable();

            using (SqlCeConnection cnn = new SqlCeConnection(ConnectionString))
            {
                using (SqlCeCommand cmd = new SqlCeCommand(sql, cnn))
                {
                    using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmd))
                    {
                        try
                        {
                            cnn.Open();
                            da.Fill(dt);
                        }
                        finally { cnn.Close(); }

                    }

                }
            }


            return dt;
        }

        /// <summary>
        /// Parameters come from a DataRow's columns or, for any other value, its public properties,
        /// bound only when their @-name occurs in SQL, compared without case. When nothing matches,
        /// the statement is not run at all.
        /// </summary>
        public override void ExecuteSQL<T>(string SQL, T value)
        {
            try
            {
                SqlCeParameter[] param = value is DataRow row
                   ? CreateSqlCeParameter(SQL, row)
                   : CreateSqlCeParameter(SQL, value);

                if (param.Length < 1)
                    return;

                using (SqlCeConnection cnn = new SqlCeConnection(ConnectionString))
                {
                    using (SqlCeCommand cmd = new SqlCeCommand(SQL, cnn))
                    {

                        try
                        {
                            cnn.Open();
                            cmd.Parameters.AddRange(param);
                            cmd.ExecuteNonQuery();
                        }
                        finally { cnn.Close(); }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception with the same message and the
                // original as inner exception.
                throw new Exception(ex.Message, ex);
            }

        }

        public override string UPDATESql<T>(string table, string[] primaryKey)
        {
            var props = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();
            StringBuilder str = new StringBuilder();
            string s = $"UPDATE [{table}] SET {Environment.NewLine}";

            str.Append(s);

            StringBuilder where = new StringBuilder();
            StringBuilder updates = new StringBuilder();


            foreach (var item in props)
            {
                s = $" {item.Name} = @{item.Name}";
                // Every SET entry but the last one that is not a key takes a separator.
                if (item != props.Last(x => !primaryKey.Contains(x.Name)))
                {
                    s += $", {Environment.NewLine}";
                }

                if (primaryKey.Contains(item.Name))
                {
                    if (where.Length < 1)
                    {
                        where.Append((Environment.NewLine + " WHERE" + s).Replace(",", ""));
                    }
                    else
                    {
                        where.Append(("   AND" + s).Replace(",", ""));
                    }
                }
                else
                {
                    updates.Append(s);
                }
            }

            str.Append(updates);
            str.Append(where);
            return str.ToString();
        }
        public override string InsertSql<T>(string table, string primaryKey)
        {
            var props = typeof(T).GetProperties().Where(x => x.CustomAttributes.Count() > 0).ToArray();
            StringBuilder str = new StringBuilder();
            string s = $"INSERT INTO [{table}] {Environment.NewLine}";
            str.Append(s);
            StringBuilder propNames = new StringBuilder();
            propNames.Append("(");
            StringBuilder values = new StringBuilder();
            values.Append("Values(");

           

            foreach (var item in props)
            {
                if (item.Name == primaryKey)
                    continue;

                s = item.Name ?? "";
                // Same rule as in UPDATESql: the last column but the key takes no separator.
                if (item != props.Last(x => x.Name != primaryKey))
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
        /// <summary>
        /// Returns an empty string when the table already exists. The key column becomes an int
        /// identity whatever its DataColumn type; other columns get NOT NULL only when AllowDBNull
        /// is false. The separator goes before every column after the first.
        /// </summary>
        public override string CreateTableScript(DataTable Table, string primaryKey)
        {
            if (TableExits(Table.TableName))
            {
                return string.Empty;
            }
            StringBuilder table = new StringBuilder();
            table.AppendFormat("CREATE TABLE [{0}] ({1}   ", Table.TableName, Environment.NewLine);
            bool first = true;
            foreach (DataColumn item in Table.Columns.OfType<DataColumn>())
            {
                if (first) { first = false; }
                else
                {
                    table.Append("   ,");
                }
                if (item.ColumnName == primaryKey)
                {
                    table.AppendFormat("[{0}] int IDENTITY(1,1) PRIMARY KEY  {1}", primaryKey, Environment.NewLine);
                }

                else
                {

                    table.AppendFormat("[{0}] {1} {2} {3}", item.ColumnName, GetSQLTypeAsString(item.DataType), item.AllowDBNull ? "" : "NOT NULL", Environment.NewLine);
                }
            }
            table.AppendFormat(")");
            return table.ToString();
        }

        /// <summary>
        /// Unlike the DataTable overload, no check for an existing table is made and every non-key
        /// column is NOT NULL. The key becomes an identity column only if its property carries an
        /// attribute, since the filter drops the rest.
        /// </summary>
        protected override string CreateTableScript(string table, System.Reflection.PropertyInfo[] infos, string primaryKey)
        {

            infos = infos.Where(x => x.CustomAttributes.Count() > 0).ToArray();
            StringBuilder str = new StringBuilder();
            string s = $"CREATE TABLE [{table}] {Environment.NewLine}" + "(";
            str.Append(s);
            str.Append(Environment.NewLine);
            foreach (var item in infos)
            {
                if (item.Name == primaryKey)
                {
                    s = $"  [{primaryKey}] int IDENTITY(1,1) PRIMARY KEY";
                }
                else
                {
                    s = $"  [{item.Name}] {GetSQLTypeAsString(item.PropertyType)} NOT NULL";

                }

                // Comparing with the last kept property puts " ," after every column except the
                // final one.
                if (item != infos.Last())
                {
                    s += " ,";

                }
                s += Environment.NewLine;
                str.Append(s);

            }

            str.Append(")");

            return str.ToString();
        }
        /// <summary>
        /// Switches on Type.Name, so a Nullable&lt;int&gt; shows up as "Nullable`1" and falls
        /// through to ntext. Enums are stored as int. The engine has no unsigned types, so an
        /// unsigned one takes a signed type wide enough for it (its tinyint is 0 to 255).
        /// </summary>
        protected override string GetSQLTypeAsString(Type dataType)
        {
            // Tested before the switch because an enum's Type.Name is its own name and would
            // otherwise fall to ntext.
            if (dataType.IsEnum)
            {
                return "[int]";
            }

            switch (dataType.Name)
            {
                case "Boolean": return "[BIT]";
                case "Char": return "[char]";
                case "SByte": return "[tinyint]";
                case "Int16": return "[smallint]";
                case "Int32": return "[int]";
                case "Int64": return "[bigint]";
                case "Byte": return "[tinyint]";
                case "UInt16": return "[int]";
                case "UInt32": return "[bigint]";
                case "UInt64": return "[bigint]";
                case "Single": return "[float]";
                case "Double": return "[float]";
                case "Decimal": return "[decimal]";
                case "DateTime": return "[datetime]";
                case "Guid": return "[uniqueidentifier]";
                case "Object": return "[variant]";
                case "String": return "[nvarchar](1000)";
                case "Image": return "[image]";
                case "Byte[]": return "[image]";
                default: return "[ntext]";
            }
        }

        /// <summary>
        /// A null property value is sent as DBNull.Value, and the name test is a case-insensitive
        /// substring search over the whole statement.
        /// </summary>
        private SqlCeParameter[] CreateSqlCeParameter<T>(string SQL, T value)
        {

            List<SqlCeParameter> param = new List<SqlCeParameter>();

            foreach (var item in value.GetType().GetProperties())
            {
                if (SQL.ToUpper().Contains("@" + item.Name.ToUpper()))
                {
                    param.Add(new SqlCeParameter("@" + item.Name, item.GetValue(value, null) ?? DBNull.Value));
                }
            }
            return param.ToArray();



        }
        /// <summary>
        /// Row values are bound as they are, DBNull included.
        /// </summary>
        private SqlCeParameter[] CreateSqlCeParameter(string SQL, DataRow row)
        {

            List<SqlCeParameter> param = new List<SqlCeParameter>();

            foreach (DataColumn item in row.Table.Columns)
            {
                if (SQL.ToUpper().Contains("@" + item.ColumnName.ToUpper()))
                {
                    param.Add(new SqlCeParameter("@" + item.ColumnName, row[item.ColumnName]));
                }
            }

            return param.ToArray();
        }
    }
}
