using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex
{
	/// <summary>
	/// Managed side of the profile properties: one instance per profile name, whose working
	/// folder is the per-user application-data folder plus the name. Values are kept by section
	/// and key in the plain file "properties.ini" in that folder.
	/// </summary>
	public partial class Properties
	{
		private static Properties mInstance;

		private readonly string mAppDirectory;
		private readonly Dictionary<string, Dictionary<string, string>> mValues = new Dictionary<string, Dictionary<string, string>>();

		private Properties(string name)
		{
			mAppDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
			Directory.CreateDirectory(mAppDirectory);
			string section = "";
			if (File.Exists(FileName))
			{
				foreach (string line in File.ReadAllLines(FileName))
				{
					if (line.StartsWith("[") && line.EndsWith("]"))
						section = line.Substring(1, line.Length - 2);
					else if (line.IndexOf('=') > 0)
						put(section, line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1));
				}
			}
		}

		private string FileName
		{
			get { return Path.Combine(mAppDirectory, "properties.ini"); }
		}

		/// <summary>
		/// Makes the one instance for the profile with that name.
		/// </summary>
		public static Properties createInstance(string name)
		{
			mInstance = new Properties(name);
			return mInstance;
		}

		public static Properties inst()
		{
			return mInstance;
		}

		/// <summary>
		/// The profile's working folder, created when missing.
		/// </summary>
		public string getAppDirectory()
		{
			Directory.CreateDirectory(mAppDirectory);
			return mAppDirectory;
		}

		/// <summary>
		/// The stored value, or null when there is none.
		/// </summary>
		public string getString(string section, string key)
		{
			lock (mValues)
			{
				Dictionary<string, string> values;
				string value;
				if (mValues.TryGetValue(section, out values) && values.TryGetValue(key, out value))
					return value;
				return null;
			}
		}

		public string getStringThrow(string section, string key)
		{
			string value = getString(section, key);
			if (value == null)
				throw new KeyNotFoundException("No value for " + section + "/" + key);
			return value;
		}

		/// <summary>
		/// A text for the user from the section "strings"; else the program's own text, or the key itself.
		/// </summary>
		public string getLocalString(string key)
		{
			return getString("strings", key) ?? Gui.Wizard.RtfDocuments.getLocalString(key);
		}

		public void setString(string section, string key, string value)
		{
			lock (mValues)
			{
				put(section, key, value);
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, Dictionary<string, string>> s in mValues)
				{
					lines.Add("[" + s.Key + "]");
					foreach (KeyValuePair<string, string> v in s.Value)
						lines.Add(v.Key + "=" + v.Value);
				}
				getAppDirectory();
				File.WriteAllLines(FileName, lines);
			}
		}

		private void put(string section, string key, string value)
		{
			Dictionary<string, string> values;
			if (!mValues.TryGetValue(section, out values))
				mValues[section] = values = new Dictionary<string, string>();
			values[key] = (value ?? "").Replace("\r", "").Replace("\n", " ");
		}
	}
}

namespace dradevex
{
	public partial class apemap_net
	{
		/// <summary>
		/// Starts the library for a program; the key and the flag are handed in by the program
		/// and not checked here.
		/// </summary>
		public static void init(string key, bool flag)
		{
			init();
		}
	}
}
