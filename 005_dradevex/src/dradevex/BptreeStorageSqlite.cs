/*
 * Creates a new SQLite file with a Locations table indexed by name and a Properties table, then
 * inserts location records whose binary payload is sealed by a LicenseKey and stored as Base64.
 * All inserts run inside one transaction that the constructor opens and Dispose commits.
 * setContentInfo must run before either addRecord, because it creates the key they use.
 */
using System;
using System.Data.SQLite;

namespace dradevex {
	public class BptreeStorageSqlite : SqliteHelper, IBptreeStorage, INamedLocationStorage {
		private SQLiteTransaction transaction;
		LicenseKey licenseKey;

		/// <summary>
		/// CreateFile makes an empty database file before init from SqliteHelper opens it and the
		/// schema is created.
		/// </summary>
		public BptreeStorageSqlite(String file) {
			SQLiteConnection.CreateFile(file);
			init(file);
			string sql1 = "CREATE TABLE Locations(id INTEGER PRIMARY KEY, name TEXT, loc TEXT, description TEXT, infourl TEXT, locationtype INTEGER, country TEXT)";
			command.CommandText = sql1;
			command.ExecuteNonQuery();

			string sql2 = "CREATE INDEX nameidx ON Locations(name ASC)";
			command.CommandText = sql2;
			command.ExecuteNonQuery();

			string sql3 = "CREATE TABLE Properties(name TEXT PRIMARY KEY, value TEXT)";
			command.CommandText = sql3;
			command.ExecuteNonQuery();

			transaction = connection.BeginTransaction();
		}

		/// <summary>
		/// Builds the LicenseKey from the content id and key number and records both in Properties.
		/// </summary>
		public void setContentInfo(string contentid, int remoteKeynr) {
			licenseKey = new LicenseKey(contentid, "0000000000000000000000000000000000000000", remoteKeynr);

			setProperty("contentid", contentid);
			setProperty("remotekeynr", remoteKeynr.ToString());
		}

		/// <summary>
		/// Replaces apostrophes with spaces, e.g. "O'Neil" becomes "O Neil".
		/// </summary>
		private static String cleanUp (string str) {
			str = str.Replace("'", " ");
			return (str);
		}

		public void addRecord(INamedLocation loc) {
			try {
				byte[] bytes = loc.getBytes();
				// encryptSealLight is given a copy, so the array returned by loc.getBytes() is not
				// passed to it.
				byte[] bytescp = new byte[bytes.Length];
				Array.Copy(bytes, bytescp, bytes.Length);

				licenseKey.encryptSealLight(bytescp);
				string sql = "INSERT INTO Locations (id, name, loc, description, infourl, locationtype, country) VALUES(NULL, @name, @loc, @description, @infourl, @locationtype, @country)";
				string key = cleanUp(loc.getKey());
				command.Parameters.Clear();
				command.CommandText = sql;
				command.Parameters.AddWithValue("@name", key);
				command.Parameters.AddWithValue("@loc", Convert.ToBase64String(bytescp));
				command.Parameters.AddWithValue("@description", cleanUp(loc.getDescription()));
				command.Parameters.AddWithValue("@infourl", cleanUp(loc.getInfoUrl()));
				command.Parameters.AddWithValue("@locationtype", (int)loc.getLocationType());
				command.Parameters.AddWithValue("@country", cleanUp(loc.getCountryCode()));
				command.ExecuteNonQuery();
			} catch (Exception e) {
				System.Console.WriteLine("Key: "+loc);
				throw e;
			}
		}

		/// <summary>
		/// Fills only name and loc; the other columns stay NULL.
		/// </summary>
		public void addRecord(String key, byte[] data) {
			try {
				byte[] bytescp = new byte[data.Length];
				Array.Copy(data, bytescp, data.Length);

				licenseKey.encryptSealLight(bytescp);
				string sql = "INSERT INTO Locations (id, name, loc) VALUES(NULL, @name, @loc)";
				key = key.Replace("'", " ");
				command.Parameters.Clear();
				command.CommandText = sql;
				command.Parameters.AddWithValue("@name", key);
				command.Parameters.AddWithValue("@loc", Convert.ToBase64String(bytescp));
				command.ExecuteNonQuery();
			} catch (Exception e) {
				System.Console.WriteLine("Key: " + key);
				throw e;
			}
		}

		/// <summary>
		/// Commits the constructor's transaction before closing the connection; the inserts become
		/// durable only through this commit.
		/// </summary>
		public override void Dispose() {
			if (command != null) {
				command.Dispose();
			}
			if (transaction != null) {
				transaction.Commit();
				transaction.Dispose();
			}
			if (connection != null) {
				connection.Close();
				connection.Dispose();
			}
		}
	}
}
