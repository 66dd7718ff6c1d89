/*
 * Declares database operations on a connection string: listing and checking tables, deleting rows
 * and tables, running SQL, and building generic table, insert and update scripts from a table name
 * and key.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace JaldeDor.SQLDatabase
{
    public interface IJaldeDor
	{
		string ConnectionString { get; }
		IEnumerable<string> TableNames { get; }
		void CreateDatabase();
		bool ValidateDatabase();
		bool TableExits(string tableName);
		void DeleteRow(string tableName, int id);
		Task DeleteTable(string tableName);
		DataTable ExecuteSQL(string sql);
		void ExecuteSQL<T>(string SQL, T value);
		string CreateTableScript(DataTable Table, string primaryKey);
		string CreateTableScript<T>(string table, string primaryKey);
		bool CheckIfColumnExits<T>(string TableName);
		string InsertSql<T>(string table, string primaryKey);
		/// <summary>
		/// Unlike InsertSql, this takes its primary key as a string array.
		/// </summary>
		string UPDATESql<T>(string table, string[] primaryKey);
	}
}
