/*
 * Wraps an int as a Java-style boxed Integer. Equality and hash code depend only on the stored
 * value, and the implicit conversion from int creates a new instance on every use. Parsing goes
 * through int.Parse, which accepts optionally signed decimal text and throws .NET exceptions on
 * bad or out-of-range input. The byte, short and float accessors narrow the value with plain
 * casts.
 */
using System;
using java.lang;

namespace java.lang
{
	public class Integer : Number, Comparable
	{
		public const int MaxValue = System.Int32.MaxValue;
		public const int MinValue = System.Int32.MinValue;
		
		int internalInt;
	
		public Integer(string intString)
		{
			internalInt = int.Parse(intString);
		}
		public Integer(int val)
		{
			internalInt = val;
		}
		
		public override int hashCode()
		{
			// Delegates to GetHashCode, which returns the value itself, so 42 hashes to 42.
			return GetHashCode();
		}
		
		public virtual int compareTo(ObjectJava o)
		{
			if (o is Integer) {
					return compareTo((Integer)o);
			} else {
				// Comparing with any non-Integer throws ClassCastException instead of returning an
				// ordering.
				throw new ClassCastException(""+o.getClass()+" is not compatible to Integer");
			}
		}
		
		public virtual int compareTo(Integer val)
		{
			return internalInt.CompareTo(val.internalInt);
		}
		
		public override bool equals(ObjectJava val)
		{
			return Equals(val);
		}
		
		public static implicit operator Integer(int val) {
			return new Integer(val);
		}
		
		public override int GetHashCode ()
		{
			return internalInt;
		}
		
		public override bool Equals(object val)
		{
			// Compares stored values, so two separate instances holding 5 are equal.
			return val is Integer && ((Integer)val).internalInt == internalInt;
		}
		public static string toHexString(int val)
		{
			// Lowercase hex of the two's-complement bits: 255 gives "ff" and -1 gives "ffffffff".
			return val.ToString("x");
		}

		public static string toString(int val)
		{
			return val.ToString();
		}
		
		public override string toString()
		{
			return internalInt.ToString();
		}
		
		public static Integer decode(string val)
		{
			return new Integer(int.Parse (val));
		}
		
		public static Integer valueOf(int val)
		{
			return new Integer(val);
		}
		public static Integer valueOf(string val)
		{
    		return decode(val);
		}
		
		public override byte byteValue()
		{
			// Keeps only the low 8 bits as an unsigned byte: 300 gives 44 and -1 gives 255.
			return (byte)internalInt;
		}
		
		public override double doubleValue()
		{
			return (double)internalInt;
		}
		
		public override float floatValue()
		{
			return (float)internalInt;
		}
		
		public override int intValue()
		{
			return internalInt;
		}
		
		public override long longValue()
		{
			return (long)internalInt;
		}
		
		public override short shortValue()
		{
			// Keeps the low 16 bits: 70000 gives 4464.
			return (short)internalInt;
		}

		public static int parseInt(string val)
		{
			return decode(val).internalInt;
		}
	
		public override System.String ToString()
		{
 			return internalInt.ToString();
		}
	}
}
