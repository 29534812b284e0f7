/*
 * Wraps a .NET string in a Java-style String object and maps each Java method onto the matching
 * System.String call on the single internalString field. Byte-array constructors and getBytes
 * decode or encode through EncodingHelper, using either its Default encoding or one looked up from
 * a Java encoding name. The static valueOf and createString helpers return plain .NET strings, not
 * StringJava instances. endsWith, regionMatches and trim are extension methods called on string.
 */
using System.impl;

namespace java.lang
{
	using System;

	public class StringJava : ObjectJava, java.io.Serializable, Comparable
	{
	#region variables

		/// <summary>
		/// The wrapped text. No method in this class assigns it after construction.
		/// </summary>
		public string internalString;

	#endregion

	#region constructors

	  	/// <summary>
	  	/// Constructs a new String from a subset of array chars. The character
	  	/// from array[start] through array[start + length - 1] are put into
	  	/// the new String.
	  	/// </summary>
	  	/// <param name="str">the source characters</param>
	  	/// <param name="startIndex">the inclusive index to begin copying at</param>
	  	/// <param name="length">the number of characters to copy</param>
	  	/// <exception cref="ArgumentNullException">if chars is null</exception>

		public StringJava(char[] str, int startIndex, int length)
		{
			internalString = new string(str, startIndex, length);
		}

		public StringJava(byte[] data, int length)
		{
			// Decodes only the first length bytes, starting at index 0, with the default encoding.
			internalString = EncodingHelper.Default.GetString(data, 0, length);
		}

		public StringJava(char[] str)
		{
			internalString = new string(str);
		}

		public StringJava(string str)
		{
			internalString = str;
		}

		public StringJava(byte[] data, string encoding)
		{
			internalString = EncodingHelper.javaToEncoding(encoding).GetString(data);
		}

		public StringJava(byte[] data, int startIndex, int length)
		{
            // Copies bytes startIndex through startIndex+length-1 into a fresh array. Array.Copy
            // throws if that range runs past the end of data.
            byte[] tmp = new byte[length];
            Array.Copy(data, startIndex, tmp, 0, length);
            internalString = EncodingHelper.Default.GetString(tmp);
		}

		public StringJava(byte[] utf8Data)
		{
            internalString = EncodingHelper.Default.GetString(utf8Data);
		}

		public StringJava(StringBuffer src)
		{
			internalString = src.toString();
		}

		public StringJava(byte[] data, int startIndex, int length, string encoding)
		{
			internalString = EncodingHelper.javaToEncoding(encoding).GetString(
				data, startIndex, length);
		}	

		public StringJava()
		{
			// The parameterless form holds the empty string, never null.
			internalString = "";
		}
	#endregion

	#region Overrides
		public override int hashCode()
		{
			// Uses the .NET string hash, so texts that equals reports as equal get equal hashes.
			return internalString.GetHashCode();
		}

		public virtual int compareTo(string str)
		{
			// The .NET CompareTo(string) compares under the current culture. A null str gives 1.
			return internalString.CompareTo(str);
		}

		public virtual int compareTo(ObjectJava obj)
		{
			// Only another StringJava can be compared. Any other type throws a plain
			// System.Exception naming its class, and a null obj fails at obj.getClass().
			if (obj is StringJava)
			{
				StringJava str = (StringJava) obj;

				return internalString.CompareTo(str.internalString);
			}
			throw new System.Exception(obj.getClass() + " not compatiple to String");
		}

		public virtual int indexOf(int ch, int fromIndex)
		{
			// The int code is cast to char, so values above 0xFFFF wrap around instead of matching
			// as one character.
			return internalString.IndexOf((char) ch, fromIndex);
		}

		public virtual int indexOf(int ch)
		{
			return internalString.IndexOf((char) ch);
		}

		public virtual int indexOf(string substring)
		{
			// IndexOf(string) compares under the current culture, and an empty substring matches
			// at 0.
			return internalString.IndexOf(substring);
		}

		public virtual int indexOf(string substring, int fromIndex)
		{
			return internalString.IndexOf(
				substring, fromIndex);
		}

		public override bool equals(ObjectJava obj)
		{
			// Only another StringJava with ordinally equal text is equal. A plain .NET string with
			// the same text is not.
			if (obj is StringJava) 
			{
				return internalString.Equals(
					((StringJava) obj).internalString);
			}
			
			return false;
		}

		public override string toString()
		{
			return internalString;
		}
	#endregion

	#region Methoden

		public virtual char charAt(int index)
		{
			return internalString[index];
		}

		public virtual string concat(string str)
		{
			return internalString + str;
		}

		public virtual bool endsWith(string suffix)
		{
			return internalString.endsWith(suffix);
		}

		public virtual byte[] getBytes()
		{
            return EncodingHelper.Default.GetBytes(internalString);
		}

		public virtual byte[] getBytes(string encoding)
		{
			return EncodingHelper.javaToEncoding(encoding).GetBytes(internalString);
		}

		/// <summary>
		/// Copies characters srcBegin through srcEnd-1 into dst starting at dst_begin. For example,
		/// srcBegin 2, srcEnd 5 and dst_begin 0 fill dst[0..2] from internalString[2..4]. When
		/// srcEnd &lt;= srcBegin, nothing is copied.
		/// </summary>
		public virtual void getChars(int srcBegin, int srcEnd, char[] dst, int dst_begin)
		{
			for (int i = srcBegin; i < srcEnd; i++)
			{
				dst[dst_begin + i - srcBegin] = internalString[i];
			}
		}

		public virtual int lastIndexOf(int ch)
		{
			return internalString.LastIndexOf((char) ch);
		}

		public virtual int lastIndexOf(int ch, int fromIndex)
		{
			// The .NET LastIndexOf searches backward starting at fromIndex.
			return internalString.LastIndexOf((char) ch, fromIndex);
		}

		public virtual int lastIndexOf(string str, int fromIndex)
		{
			return internalString.LastIndexOf(str, fromIndex);
		}

		public virtual int lastIndexOf(string str)
		{
			return internalString.LastIndexOf(str);
		}

		public virtual int length()
		{
			return internalString.Length;
		}

		public virtual bool regionMatches(bool ignoreCase, int tooffset, string other, int ooffset, int len)
		{
			// The case-insensitive form lowercases both texts with the current culture, then runs
			// the ordinary region comparison.
			if (ignoreCase)
			{
				return internalString.ToLower().regionMatches(tooffset,
					other.ToLower(), ooffset, len);
			}

			return internalString.regionMatches(tooffset,
				other, ooffset, len);
		}
		
		public virtual bool regionMatches(int tooffset, string other, int ooffset, int len)
		{
			return internalString.regionMatches(tooffset, other, 
				ooffset, len);
		}

		public virtual string replace(char oldChar, char newChar)
		{
			return internalString.Replace(oldChar, newChar);
		}

		public virtual string replaceAll(string target, string replacement)
		{
			// Replaces every literal occurrence of target. The target is not treated as a regular
			// expression.
			return internalString.Replace(target, replacement);
		}

		public virtual string replaceFirst(string target, string replacement)
		{
			// Splices the replacement over the first occurrence only. For example, "a-b-c" with
			// target "-" and replacement "+" finds i = 1 and returns "a+b-c". When there is no
			// occurrence, the text comes back unchanged.
			int i = internalString.IndexOf(target);
			return i < 0 ? internalString : internalString.Substring(0, i) + replacement + internalString.Substring(i + target.Length);
		}

		public virtual string[] split(string separator, int limit)
		{
			// A limit of zero or less places no cap on the number of pieces. A positive limit caps
			// them, and the last piece holds the rest of the text. Empty pieces, including
			// trailing ones, are kept.
			return internalString.Split(
				new string[] {separator}, limit > 0 ? limit : int.MaxValue, StringSplitOptions.None);
		}

		public virtual string[] split(string separator)
		{
			// Caps the result at 999 pieces, so any text after the 998th separator stays together
			// in the last piece. Empty pieces are kept.
			return internalString.Split(new string[] {separator}, 999,
                                        StringSplitOptions.None);
		}

		public virtual bool startsWith(string prefix)
		{
			return internalString.StartsWith(prefix);
		}

		public virtual bool startsWith(string prefix, int toffset)
		{
			// Substring throws ArgumentOutOfRangeException when toffset is negative or greater
			// than the length. A toffset equal to the length leaves an empty string to test.
			string x = internalString.Substring(toffset);
			return x.StartsWith(prefix);
		}

		public virtual string substring(int beginIndex)
		{
			return internalString.Substring(beginIndex);
		}

		public virtual string substring(int beginIndex, int endIndex)
		{
			// Turns the exclusive end index into a .NET length. For example, substring(1, 4) on
			// "hello" takes length 3 and returns "ell".
			return internalString.Substring(beginIndex, endIndex - beginIndex);
		}
		
		public virtual char[] toCharArray()
		{
			return internalString.ToCharArray();
		}

		public virtual string toLowerCase()
		{
			return internalString.ToLower();
		}

		public virtual string toUpperCase()
		{
			return internalString.ToUpper();
		}

		public virtual string trim()
		{
			return internalString.trim();
		}

		public static string valueOf(char[] data)
		{
			return new string(data);
		}

		public static string valueOf(char c)
		{
			return "" + c;
		}

		public static string valueOf(int i)
		{
			return "" + i;
		}

		public static string valueOf(long l)
		{
			return "" + l;
		}

		public static string valueOf(float f)
		{
			// Formats under the current culture, replaces a comma decimal separator with a dot,
			// and appends ".0" when no dot is present. For example, 3f becomes "3.0".
			string x = ("" + f).Replace(',', '.');
			if (x.IndexOf('.') < 0) x = x + ".0";
			return x;
		}

		public static string valueOf(double d)
		{
			// Same formatting steps as the float overload.
			string x = ("" + d).Replace(',', '.');
			if (x.IndexOf('.') < 0) x = x + ".0";
			return x;
		}

		public static string valueOf(ObjectJava obj)
		{
			// The concatenation calls ToString on obj, and a null obj yields the empty string.
			return "" + obj;
		}

		public static string valueOf(bool b)
		{
			if (b == false) 
			{
				return "false";
			} 
				
			return "true";
		}

		public static string valueOf(char[] data, int offset, int count)
		{
			return new string(data, offset, count);
		}

		public static string createString(byte[] data)
		{
            return EncodingHelper.Default.GetString(data);
		}

		public static string createString(char[] data, int offset, int len)
		{
			return new string(data, offset, len);
		}

		public static string createString(char[] data)
		{
			return new string(data, 0, data.Length);
		}

		public static string createString(byte[] data, int offset, int len)
		{
            return EncodingHelper.Default.GetString(data, offset, len);
		}

		public static string	createString	(byte[]	data, string encoding)
		{
			return EncodingHelper.javaToEncoding(encoding).GetString(data);
		}
	#endregion
	}
}
