// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which has no build for .NET 10.
// It offers only the members that JaldeDor's CompactDB calls and hands the real work to SQLite
// (Microsoft.Data.Sqlite): a database is one SQLite file. CompactDB's SQL is taken as written
// (bracketed names, "int IDENTITY(1,1) PRIMARY KEY", "[ntext]", INFORMATION_SCHEMA.TABLES)
// and column values come back typed as SQL Compact gives them (datetime as DateTime, bit as bool,
// int as Int32, image as byte[]). A password in the connection string is not used: the file is
// not encrypted.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        readonly string _path;

        public SqlCeEngine(string connectionString)
        {
            _path = SqlCeConnection.DataSource(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(_path)) throw new IOException($"The database file already exists: {_path}");
            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = _path, Mode = SqliteOpenMode.ReadWriteCreate }.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Writes the file header, so the new file is a database and not an empty file.
                    command.CommandText = "PRAGMA user_version = 1";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// True when the file exists and SQLite finds it sound.
        /// </summary>
        public bool Verify()
        {
            if (!File.Exists(_path)) return false;
            try
            {
                using (var connection = SqlCeConnection.Sqlite(_path))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "PRAGMA integrity_check";
                        return "ok".Equals(command.ExecuteScalar() as string);
                    }
                }
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeConnection : IDisposable
    {
        internal SqliteConnection Connection { get; }

        public SqlCeConnection(string connectionString)
        {
            Connection = Sqlite(DataSource(connectionString));
        }

        /// <summary>
        /// ReadWrite, not ReadWriteCreate: like SQL Compact, a missing file is an error.
        /// </summary>
        internal static SqliteConnection Sqlite(string path)
        {
            return new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite }.ToString());
        }

        /// <summary>
        /// The file named by "DataSource" (or "Data Source") in a SQL Compact connection string.
        /// </summary>
        internal static string DataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            foreach (var key in new[] { "DataSource", "Data Source" })
            {
                if (builder.TryGetValue(key, out object value)) return value.ToString().Trim();
            }
            throw new ArgumentException("The connection string names no DataSource.", nameof(connectionString));
        }

        public void Open() => Connection.Open();
        public void Close() => Connection.Close();
        public void Dispose() => Connection.Dispose();
    }

    public sealed class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; }
        public object Value { get; }
    }

    public sealed class SqlCeParameterCollection
    {
        internal List<SqlCeParameter> Items { get; } = new List<SqlCeParameter>();

        public void AddRange(SqlCeParameter[] values) => Items.AddRange(values);
    }

    public sealed class SqlCeCommand : IDisposable
    {
        readonly SqlCeConnection _connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
        }

        public string CommandText { get; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            using (var command = Create())
            {
                return command.ExecuteNonQuery();
            }
        }

        internal SqliteCommand Create()
        {
            var command = _connection.Connection.CreateCommand();
            command.CommandText = Translate(CommandText);
            foreach (var parameter in Parameters.Items)
            {
                command.Parameters.AddWithValue(parameter.ParameterName, ToSqlite(parameter.Value));
            }
            return command;
        }

        /// <summary>
        /// Rewrites the SQL Compact forms that SQLite reads otherwise; brackets around names are
        /// read by SQLite as they are.
        /// </summary>
        internal static string Translate(string sql)
        {
            if (sql.IndexOf("INFORMATION_SCHEMA.TABLES", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'";
            }
            return Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
        }

        static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return value;
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable
    {
        readonly SqlCeCommand _command;

        public SqlCeDataAdapter(SqlCeCommand command)
        {
            _command = command;
        }

        /// <summary>
        /// Adds a column per result column, typed from its declared SQL type, then the rows.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            using (var command = _command.Create())
            using (var reader = command.ExecuteReader())
            {
                var types = Enumerable.Range(0, reader.FieldCount).Select(i => ClrType(reader.GetDataTypeName(i))).ToArray();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!dataTable.Columns.Contains(reader.GetName(i))) dataTable.Columns.Add(reader.GetName(i), types[i]);
                }

                int count = 0;
                while (reader.Read())
                {
                    var row = dataTable.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = ToClr(reader.GetValue(i), types[i]);
                    }
                    dataTable.Rows.Add(row);
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// A column with no declared type, such as MAX(ID), keeps SQLite's own value.
        /// </summary>
        static Type ClrType(string declaredType)
        {
            var name = (declaredType ?? string.Empty).Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();
            if (name.Length == 0) return typeof(object);
            if (name.StartsWith("datetime")) return typeof(DateTime);
            if (name == "bit") return typeof(bool);
            if (name.StartsWith("bigint")) return typeof(long);
            if (name.StartsWith("int") || name.StartsWith("smallint") || name.StartsWith("tinyint") || name.StartsWith("integer")) return typeof(int);
            if (name.StartsWith("float") || name.StartsWith("real")) return typeof(double);
            if (name.StartsWith("decimal")) return typeof(decimal);
            if (name.StartsWith("image")) return typeof(byte[]);
            return typeof(string);
        }

        static object ToClr(object value, Type type)
        {
            if (value is DBNull || type == typeof(object)) return value;
            if (type == typeof(DateTime)) return value is string text ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (type == typeof(byte[])) return value as byte[] ?? System.Text.Encoding.UTF8.GetBytes(value.ToString());
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
        }
    }
}
