/*
 * Adds Java-style string methods to System.String as extension methods, so converted code can keep
 * calling equals, substring, getBytes and similar names. Most delegate straight to the matching
 * .NET member. The exceptions are the equality helpers, which give false when the argument is not
 * a string; the ordinal compareTo; the end-index substring; and the byte and region helpers, which
 * choose an encoding or compare bounded slices.
 */
using System;
using System.Text;
using Encoding=System.Text.Encoding;
using System.impl;

namespace System {
	// hack for Mobile
	public static class StringEx {
		public static bool equals(this string str, object obj) {
			string s = obj as string;
			if (s == null) return false;
			return str==s;
		}

		public static int compareTo(this string str, object obj) {
			return string.CompareOrdinal(str, (string)obj);
		}
		
		public static bool contains(this string str, string other) {
			return str.Contains(other);
		}
		
		public static byte[] getBytes(this string str) {
			// Encodes with EncodingHelper.Default; the overload below picks the encoding by name
			// instead.
			return EncodingHelper.Default.GetBytes(str);
		}
		
		/// <summary>
		/// Only the exact spelling "UTF-8" takes the direct path; any other name, including other
		/// spellings of UTF-8, is mapped by EncodingHelper.javaToEncoding.
		/// </summary>
		public static byte[] getBytes(this string str, string encoding) {
			// There are so many encodings ... ATM we will just handle the important UTF-8 case:
			if (encoding == "UTF-8")
				return Encoding.UTF8.GetBytes(str);
				
			return EncodingHelper.javaToEncoding(encoding).GetBytes(str);
		}
		
		public static bool regionMatches(this string str, int toffset, string other, int ooffset, int len) {
			return str.regionMatches(false, toffset, other, ooffset, len);
		}

		/// <summary>
		/// Compares len characters starting at toffset in str and at ooffset in other. A region
		/// running past either end yields false, and any exception from Substring, such as a
		/// negative offset or a null other, is caught and also yields false. Example: (false, 1,
		/// "xell", 1, 3) on "Hello" compares "ell" with "ell" and returns true.
		/// </summary>
		public static bool regionMatches(this string str, bool ignorecase, int toffset, string other, int ooffset, int len) 
		{
			try {
				if (len + toffset > str.Length) return false;
				if (ooffset + (len) > other.Length) return false;
				string s1 = str.Substring(toffset, len);
				string s2 = other.Substring(ooffset, len);
				if (ignorecase)
					return s1.ToLower() == s2.toLowerCase();
				else
					return s1 == s2;
			} catch {
				return false;
			}
		}
		
		public static bool equalsIgnoreCase(this string str, object obj) {
			if (obj == null) return false;
			string s = obj as string;
			if (s == null) return false;
			return str.ToLower()==s.ToLower();
		}

		public static string concat(this string str, string v) {
			return str + v;
		}
		
		public static char[] toCharArray(this string str) {
			return str.ToCharArray();
		}

		public static string trim(this string str) {
			return str.Trim();
		}

		public static int length(this string str) {
			return Length(str);
		}

		public static string toLowerCase(this string str) {
			return str.ToLower();
		}
		
		public static string toUpperCase(this string str) {
			return str.ToUpper();
		}

		public static char charAt(this string str, int pos) {
			return str[pos];
		}
		
		/// <summary>
		/// The int code is cast to char, which keeps only its low 16 bits before the search.
		/// </summary>
		public static int indexOf(this string str, int ch, int pos) {
			return str.IndexOf((char)ch, pos);
		}

		public static int indexOf(this string str, int ch) {
			return str.IndexOf((char)ch);
		}
		
		public static int indexOf(this string str, char ch, int pos) {
			return str.IndexOf(ch, pos);
		}

		public static int indexOf(this string str, char ch) {
			return str.IndexOf(ch);
		}
		
		public static int indexOf(this string str, string sub, int pos) {
			return str.IndexOf(sub, pos);
		}
		
		public static int indexOf(this string str, string ch) {
			return str.IndexOf(ch);
		}

		public static string valueOf(int val) {
			return val.ToString();
		}

		public static string valueOf(double val) {
			return val.ToString(Globalization.CultureInfo.InvariantCulture);
		}
		
		public static string valueOf(float val) {
			return val.ToString(Globalization.CultureInfo.InvariantCulture);
		}

		public static int lastIndexOf(this string str, char ch) {
			return str.LastIndexOf(ch);
		}
		
		public static int lastIndexOf(this string str, char ch, int pos) { 
			return str.LastIndexOf(ch, pos);
		}

		public static int Length(this string str) {
			return str.Length;
		}
		
		public static string substring(this string str, int beginidx) {
			return str.Substring(beginidx);
		}

		/// <summary>
		/// Takes an exclusive end index and turns it into a length: substring(1, 4) on "abcdef"
		/// calls Substring(1, 3) and gives "bcd". An endidx below beginidx makes the length
		/// negative, and Substring throws.
		/// </summary>
		public static string substring(this string str, int beginidx, int endidx) {
			return str.Substring(beginidx, endidx-beginidx);
		}
		
		public static bool endsWith(this string str, string pattern) {
			return str.EndsWith(pattern);
		}

		public static string replace(this string str, char pattern, char new_pattern) {
			return str.Replace(pattern, new_pattern);
		}
		
		public static string replace(this string str, string pattern, string new_pattern) {
			return str.Replace(pattern, new_pattern);
		}

		public static bool startsWith(this string str, string p) {
			return str.StartsWith(p);
		}

		/// <summary>
		/// A B+tree key as stored: lower case, so the keys (sorted ignoring case) also ascend
		/// char by char, as a reader's binary search compares them.
		/// </summary>
		public static string encodeString(string str) {
			return str.ToLowerInvariant();
		}

	}
}
