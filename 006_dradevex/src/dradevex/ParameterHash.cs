/*
 * Stores string key/value pairs in a Hashtable and moves them to and from text. FromString splits
 * parts on a separator (';' by default) into key=value entries, and FromReader and FromFile read
 * one key=value per line. ToString and ToFile write the entries back out. The typed getters read
 * the stored strings and convert them to bool, int or double, using a default when a key is
 * absent. Static helpers convert between hex strings and byte arrays and split delimited strings
 * into arrays.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

namespace dradevex
{
	/// <summary>
	/// Summary description for ParameterHash.
	/// </summary>

	public class ParameterHash:Hashtable
	{


		/// <summary>
		/// Part separator used by FromString; only the two-argument constructor changes it, and
		/// ToString always writes ';' regardless.
		/// </summary>
		char mSplitChar = ';';

		public ParameterHash(string msg_str)
		{
			FromString(msg_str);
		}
		public ParameterHash(string msg_str, char split_char)
		{
			mSplitChar = split_char;
			FromString(msg_str);
		}
		public ParameterHash():base()
		{
		}

		public void SetString(string name, string value)
		{
			this[name] = value;
		}
		public string GetString(string name)
		{
			return (string)this[name];
		}
		/// <summary>
		/// Throws when the key is absent or maps to null.
		/// </summary>
		public string GetStringThrow(string name)
		{
			string ret = GetString(name);
			if(ret == null)
				throw new Exception("Property not found \"" + name + "\"");
			return ret;
		}
		/// <summary>
		/// Reads numbered keys name0, name1 and so on up to the first missing index; with ip0, ip1
		/// and ip3 set, GetArrayString("ip") returns two values, because the gap at ip2 ends the
		/// count.
		/// </summary>
		public string[] GetArrayString(string name)
		{
			int new_length = 0;
			while(GetString(name + new_length) != null)
				new_length++;
			string[] ret = new string[new_length];
			for(int i = 0; i < ret.Length; i++)
				ret[i] = GetString(name + i);
			return ret;
		}
			 
		public string GetString(string name, string default_value)
		{
			string ret = (string)this[name];
			if(ret == null)
				return default_value;
			return ret;
		}
		/// <summary>
		/// Only the exact lowercase "true" gives true, so "True" or "1" give false; an absent key
		/// falls back to default_value, and a null default gives false.
		/// </summary>
		public bool GetBool(string name, string default_value)
		{
			string s = (string)this[name];
			if(s == null)
				s = default_value;
			if(s == null)
				return false;
			return s.Equals("true");
		}
		public bool GetBool(string name)
		{
			return GetBool(name, "false");
		}
		/// <summary>
		/// A missing key gives 0; a non-numeric value makes Convert.ToInt32 throw.
		/// </summary>
		public int GetInteger(string name)
		{
			string s = GetString(name);
			if(s == null)
				return 0;
			return Convert.ToInt32(s);
		}

		public int GetInteger(string name, int default_value)
		{
			string s = GetString(name);
			if(s == null)
				return default_value;
			return Convert.ToInt32(s);
		}

		public double GetDouble(string name, float default_value)
		{
			string s = GetString(name);
			if(s == null)
				return default_value;
			return ConvertEx.ToDouble(s);
		}

		public override string ToString()
		{
			string ret = "";

			IDictionaryEnumerator en = GetEnumerator();
			while(en.MoveNext())
				ret += en.Key + "=" + en.Value + ";";
			return ret;
		}

		/// <summary>
		/// Strips at most one leading and one trailing double quote, each independently, so "\"a"
		/// becomes "a".
		/// </summary>
		private string removeQuotes(string part)
		{
			if(part.Length > 0)
				if(part[0] == '"')
				{
					part = part.Substring(1);
				}
			if(part.Length > 0)
			{
				int len = part.Length;
				if(part[len-1] == '"')
				{
					part = part.Substring(0, len-1);
				} 
			}
			return part;
		}

		/// <summary>
		/// Adds to the existing entries, and Hashtable.Add throws if a key repeats within msg_str
		/// or is already present; "a=1;\"b=2\"" yields a→"1" and b→"2" once the quotes around the
		/// second part are removed.
		/// </summary>
		public void FromString(string msg_str)
		{
			string[] parts = msg_str.Split(mSplitChar);
			for(int i = 0; i < parts.Length; i++)
			{				
				string part = parts[i];
				if(part == null || part.Length <= 0)
					continue;




				part = part.Trim();
				if(part.Length <= 0)
					continue;

				part = removeQuotes(part);
				part = part.Trim();
				if(part.Length <= 0)
					continue;

				// With a split limit of 2, any further '=' stays in the value, so "k=a=b" maps k
				// to "a=b"; text around '=' is not trimmed, so "a = 1" gives key "a " and value "
				// 1".
				string[] sub_parts = part.Split(new char[]{'='}, 2);
				if(sub_parts.Length != 2)
					throw new Exception("Invalid message! Missing \"=\": " + 
						msg_str + " part: \"" + part + "\" length: " + sub_parts.Length);
				Add(sub_parts[0], sub_parts[1]);

			}
		}

		/// <summary>
		/// Unlike FromString, this uses the indexer, so a repeated key overwrites the earlier one;
		/// it trims only the key and skips lines without '='.
		/// </summary>
		public void FromReader(TextReader sr)
		{
			string line;
			while((line = sr.ReadLine()) != null)
			{
				string[] parts = line.Split(new char[]{'='}, 2);
				
				if(parts.Length >= 2)
					this[parts[0].Trim()] = parts[1];
			}
		}
		public void FromFile(string file)
		{
			using(StreamReader sr = new StreamReader(@file))
				FromReader(sr);
		}
		/// <summary>
		/// Writes one key=value line per entry, in Hashtable enumeration order, which need not
		/// match insertion order; FromFile reads this format back.
		/// </summary>
		public void ToFile(string file)
		{

			StreamWriter sw = new StreamWriter(@file);
			try
			{
				IDictionaryEnumerator en = GetEnumerator();

				while(en.MoveNext())
				{		
					DictionaryEntry de = (DictionaryEntry)en.Current;
					sw.WriteLine(de.Key + "=" + de.Value);
				}

			}
			finally
			{
				if(sw != null)
					sw.Close();
			}
		}

		/// <summary>
		/// Accepts only uppercase letters; hex2byte upper-cases its input before calling this.
		/// </summary>
		public static int hex2int(char hex)
		{
			if(hex >= 'A' && hex <= 'F')
				return hex - 'A' + 10;
			if(hex >= '0' && hex <= '9')
				return hex - '0';
			throw new Exception("Invalid hex character\"" + hex + "\"!");
		}

		/// <summary>
		/// Removes spaces, '-', '_' and '/' before pairing digits, so "0a-FF" becomes {0x0A, 0xFF};
		/// an odd digit count throws.
		/// </summary>
		public static byte[] hex2byte(string hexstr)
		{
			hexstr = hexstr.ToUpper().Trim();
			hexstr = hexstr.Replace(" ", "");	
			hexstr = hexstr.Replace("-", "");
			hexstr = hexstr.Replace("_", "");
			hexstr = hexstr.Replace("/", "");

			int len = hexstr.Length;

			if(len % 2 != 0)
				throw new Exception("Invalid hex string \"" + hexstr + "\" length is not a multiple of 2!");
			byte[] ret = new byte[len / 2];
			for(int i = 0; i < len; i += 2)
			{				
				int v1 = hex2int(hexstr[i]);
				int v2 = hex2int(hexstr[i+1]);
				ret[i/2] = (byte)(v1 * 16 + v2);								
			}
			return ret;
		}

		/// <summary>
		/// Inserts '-' before every groupby-th byte after the first, so {1,2,3} with groupby 2
		/// gives "0102-03"; digits are uppercase and zero-padded to two.
		/// </summary>
		public static string byte2hex(byte[] data, int groupby)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0; i < data.Length; i++)
			{
				if(groupby > 0 && (i % groupby) == 0 && i != 0)
					sb.Append("-");
				string val = string.Format("{0:X}", data[i]);
				if(val.Length == 1)
					val = "0" + val;
				sb.Append(val);
			}
			return sb.ToString();
		}
		public static string byte2hex(byte[] data)
		{
			return byte2hex(data, 0);
		}
		/// <summary>
		/// A null string yields an empty array instead of throwing.
		/// </summary>
		public static string[] SplitSafeString(string str, char sep_char)
		{
			if(str == null)
				return new string[]{};
			return str.Split(new char[]{sep_char});
		}
		public static double[] SplitSafeDouble(string str, char sep_char)
		{
			string[] parts = SplitSafeString(str, sep_char);
			double[] ret = new double[parts.Length];
			for(int i = 0; i < ret.Length; i++)
				ret[i] = ConvertEx.ToDouble(parts[i]);
			return ret;
        }
    }
}
