/*
 * Reads and writes named settings grouped in sections. They go to an INI file ([section] lines
 * with key=value lines below, read and written in managed code) or, when the object is built with an IValueSource, to that source instead.
 * Every typed method converts to or from text and funnels into IniWriteValue or IniReadValue, so
 * the chosen backend applies to all of them. Points, sizes, rectangles, fonts and colours use
 * MyConvert's bracketed text format, and lists are stored as a count key plus numbered keys.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace dradevex
{
	/// <summary>
	/// Create a New INI file to store or load data
	/// </summary>
	public class IniFile
	{
		public string path;
		
		private IValueSource mValueSource;
		
		// Managed forms of kernel32's profile-string calls: same file layout, names compared without case.
		private static int FindKey(List<string> lines, string section, string key, out int section_end)
		{
			bool inSection = false;
			section_end = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string l = lines[i].Trim();
				if (l.StartsWith("[") && l.EndsWith("]"))
				{
					inSection = string.Equals(l.Substring(1, l.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
					if (inSection) section_end = i + 1;
					continue;
				}
				if (!inSection || l.Length == 0) continue;
				section_end = i + 1;
				int eq = l.IndexOf('=');
				if (eq > 0 && string.Equals(l.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		private static long WritePrivateProfileString(string section,string key,string val,string filePath)
		{
			List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath)) : new List<string>();
			int end, i = FindKey(lines, section, key, out end);
			if (i >= 0) lines[i] = key + "=" + val;
			else if (end >= 0) lines.Insert(end, key + "=" + val);
			else { lines.Add("[" + section + "]"); lines.Add(key + "=" + val); }
			File.WriteAllLines(filePath, lines.ToArray());
			return 1;
		}

		private static int GetPrivateProfileString(string section,string key,string def, StringBuilder retVal,int size,string filePath)
		{
			string val = def;
			List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath)) : new List<string>();
			int end, i = FindKey(lines, section, key, out end);
			if (i >= 0) val = lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
			if (val.Length > size - 1) val = val.Substring(0, size - 1);
			retVal.Append(val);
			return val.Length;
		}

		/// <summary>
		/// INIFile Constructor.
		/// </summary>
		/// <PARAM name="INIPath"></PARAM>
		public IniFile(string INIPath)
		{
			path = INIPath;
		}
		
		/// <summary>
		/// Leaves path null; since mValueSource is set, every read and write goes to the source.
		/// </summary>
		public IniFile(IValueSource value_source )
		{
			mValueSource = value_source;
		}
		
		/// <summary>
		/// Write Data to the INI File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// Section name
		/// <PARAM name="Key"></PARAM>
		/// Key Name
		/// <PARAM name="Value"></PARAM>
		/// Value Name
		public void IniWriteValue(string Section,string Key,string Value)
		{
			
			if (mValueSource != null)
			{
				mValueSource.setString(Section, Key, Value);
			}
			else
			{
				WritePrivateProfileString(Section,Key,Value,this.path);
			}
		}
		

		public void IniWriteValues(string section, string key_prefix, ArrayList values)
		{
			// Layout for prefix "recent" and two values: recentcount=2, recent0, recent1. Each
			// element must be a string, or the cast throws.
			IniWriteValueInt(section, key_prefix + "count", values.Count);
			
			for(int i=0;i<values.Count;i++)
			{
				string key = key_prefix + i;
								
				IniWriteValue(section, key, (string) values[i]);
			}
			
		}
		
		public void IniWriteValueInt(string Section,string Key,int Value)
		{
			IniWriteValue(Section,Key,Value.ToString());
		}
		
		public void IniWriteValueDouble(string Section,string Key,double Value)
		{
			// Uses the current culture's number format, and IniReadValueDouble parses with the
			// same culture.
			IniWriteValue(Section,Key,Value.ToString());
		}
		
		public void IniWriteValuePoint(string Section,string Key,Point Value)
		{
			IniWriteValue(Section, Key, MyConvert.ToString(Value));
		}
		
		public void IniWriteValueSize(string Section, string Key, Size Value)
		{
			IniWriteValue(Section, Key, MyConvert.ToString(Value));
		}
		public void IniWriteValueRectangle(string Section,string Key,Rectangle Value)
		{
			IniWriteValue(Section, Key, MyConvert.ToString(Value));
		}
		
		/// <summary>
		/// Read Data Value From the Ini File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// <PARAM name="Key"></PARAM>
		/// <returns></returns>
		public string IniReadValue(string Section,string Key)
		{
			if (mValueSource != null)
			{
				return mValueSource.getString(Section, Key);
			}
			
			StringBuilder temp = new StringBuilder(255);
			// A missing key yields the empty default, and values longer than the 255-character
			// buffer come back cut short.
			GetPrivateProfileString(Section,Key,"",temp, 255, this.path);
			
			
			return temp.ToString();
		}

		public string IniReadValue(string Section,string Key, string default_value)
		{
			if (mValueSource != null)
			{
				try
				{				
					string value = IniReadValue(Section,Key);
					
					// A null from the source, or any exception it throws, falls back to
					// default_value; an empty string is returned as is.
					if (value == null) return default_value;
					
					return value;
				}
				catch (Exception e)
				{
					return default_value;
				}
			}
			
			
			StringBuilder temp = new StringBuilder(255);
			// The API copies default_value into the buffer when the key is absent.
			GetPrivateProfileString(Section,Key, default_value, temp, 255, this.path);
			
			
			return temp.ToString();
		}


		public void IniReadValues(string section, string key_prefix, ArrayList ret)
		{
			// A missing count reads as 0, so nothing is added. Existing entries in ret are kept
			// and new ones are appended.
			int count = IniReadValueInt(section, key_prefix + "count");
				
			for(int i=0;i<count;i++)
			{
				string key = key_prefix + i;
								
				string val = IniReadValue(section, key);
				
				ret.Add(val);
			}
		}
		

		
		/// <summary>
		/// Read Integers Data Value From the Ini File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// <PARAM name="Key"></PARAM>
		/// <returns></returns>		
		public int IniReadValueInt(string Section,string Key, int default_value)
		{
			string s = IniReadValue(Section,Key);
			
			// Empty means a missing key in file mode. Non-numeric text makes Convert.ToInt32 throw
			// a FormatException.
			if (s == null || s.Length == 0) 
				return default_value;
				
			return Convert.ToInt32(s);
		}
		

		public int IniReadValueInt(string Section,string Key)
		{
			return IniReadValueInt(Section, Key, 0);
		}
		
		
		/// <summary>
		/// Read Double Value From the Ini File
		/// </summary>
		/// <PARAM name="Section"></PARAM>
		/// <PARAM name="Key"></PARAM>
		/// <returns></returns>		
		public double IniReadValueDouble(string Section,string Key)
		{
			string s = IniReadValue(Section,Key);
			
			// Missing or empty values read as 0.
			if (s == null || s.Length == 0) return 0;
			
			return Convert.ToDouble(s);
		}

		public Point IniReadValuePoint(string Section, string Key)
		{
			return MyConvert.ToPoint(IniReadValue(Section, Key));
		}

		public Size IniReadValueSize(string Section, string Key)
		{
			return MyConvert.ToSize(IniReadValue(Section, Key));
		}
		
		/// <summary>
		/// default_value must be text in MyConvert's size format, such as "(Width=640,Height=480)",
		/// since it goes through the same parsing.
		/// </summary>
		public Size IniReadValueSize(string Section, string Key, string default_value)
		{
			return MyConvert.ToSize(IniReadValue(Section, Key, default_value));
		}
		
		public Rectangle IniReadValueRectangle(string Section,string Key)
		{
			return MyConvert.ToRectangle(IniReadValue(Section, Key));
		}

		public Font IniReadValueFont(string Section, string Key, string default_value)
		{
			return MyConvert.ToFont(IniReadValue(Section, Key, default_value));
		}
		
		public Color IniReadValueColor(string Section, string Key, string default_value)
		{
			return MyConvert.ToColor(IniReadValue(Section, Key, default_value));
		}
	}
}
