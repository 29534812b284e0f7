/*
 * Wraps one SQLite connection with two commands. command serves single statements and the
 * name/value Properties table, while commandFind keeps an open reader that derived classes read
 * after executeSql. A subclass using the parameterless constructor must call init before any other
 * member.
 */
using System;
using System.Data.SQLite;

namespace dradevex {
	public class SqliteHelper : IDisposable {
		protected SQLiteConnection connection;

		protected SQLiteCommand command;
		protected SQLiteCommand commandFind;

		protected SQLiteDataReader readerFind;

		public SqliteHelper(String file) {
			init(file);
		}

		public SqliteHelper() {
		}

		protected void init(String file) {
			connection = new SQLiteConnection();
			connection.ConnectionString = "Data Source=" + file;
			connection.Open();
			command = new SQLiteCommand(connection);
			commandFind = new SQLiteCommand(connection);
		}

		/// <summary>
		/// The name is stored without apostrophes and in lower case, so "Content'ID" and "content
		/// id" are the same key; the result is null when no row exists or the value is not a
		/// string.
		/// </summary>
		public string getProperty(string name) {
			name = normalizeString(name).ToLower();

			command.Parameters.Clear();
			command.CommandText = "SELECT value FROM Properties WHERE name=@name";
			command.Parameters.AddWithValue("@name", name);
			SQLiteDataReader reader;
			reader = command.ExecuteReader();
			string value = null;
			if (reader.Read()) {
				System.Console.WriteLine("Property found:" + name);
				value = reader[0] as string;
			}
			reader.Close();
			reader.Dispose();

			return value;
		}

		/// <summary>
		/// Looks the name up first and then inserts or updates, so each name keeps one row.
		/// </summary>
		public void setProperty(string name, string value) {
			name = normalizeString(name).ToLower();
			value = normalizeString(value);

			string previous_value = getProperty(name);

			command.Parameters.Clear();
			if (previous_value == null) { // insert
				command.CommandText = "INSERT INTO Properties(name, value) VALUES (@name, @value)";
				command.Parameters.AddWithValue("@name", name);
				command.Parameters.AddWithValue("@value", value);
				command.ExecuteNonQuery();
			} else { // update
				command.CommandText = "UPDATE Properties SET value =@value WHERE name=@name";
				command.Parameters.AddWithValue("@value", value);
				command.Parameters.AddWithValue("@name", name);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Disposes the previous reader so commandFind has only one open result set; callers then
		/// read from readerFind.
		/// </summary>
		protected void executeSql(string sql) {
			if (readerFind != null) {
				readerFind.Dispose();
			}

			commandFind.CommandText = sql;
			readerFind = commandFind.ExecuteReader();
		}

		protected static String normalizeString(string str) {
			str = str.Replace("'", " ");
			return str;
		}

		/// <summary>
		/// Disposes the commands before closing the connection; it is virtual so a subclass can add
		/// steps such as a commit.
		/// </summary>
		public virtual void Dispose() {
			if (command != null) {
				command.Dispose();
			}
			if (commandFind != null) {
				commandFind.Dispose();
			}
			if (connection != null) {
				connection.Close();
				connection.Dispose();
			}
		}


	}

}
