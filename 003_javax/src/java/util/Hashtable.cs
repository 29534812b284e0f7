/*
 * Implements a generic Java-style Hashtable over the non-generic System.Collections.Hashtable.
 * Keys and values are stored as objects and cast back on get. put returns the previous value, or
 * null when the key is new. get and remove return default(ValueType) for a missing key. keys and
 * elements wrap .NET enumerators in Enumeration adapters. Non-generic Hashtable and HashMap
 * subclasses fix both type arguments to object.
 */
using System;
using System.Collections.Generic;

namespace java.util {

	public class Hashtable<KeyType, ValueType> : java.lang.ObjectJava, Map<KeyType, ValueType> {
		/// <summary>
		/// Because storage is a System.Collections.Hashtable, a null key throws
		/// ArgumentNullException.
		/// </summary>
		private System.Collections.Hashtable internalTable = new System.Collections.Hashtable();
	
	   	/// <summary>
		/// important, so one can use foreach on this strange type!
		/// </summary>
		/// <returns></returns>
		public System.Collections.IEnumerator GetEnumerator() {
			// foreach over this type yields DictionaryEntry items, not keys or values.
			return internalTable.GetEnumerator();
		}

		public Hashtable ()
		{
			
   		}
	

		/// <summary>
		/// The capacity argument is ignored.
		/// </summary>
		public Hashtable(int initialCapacity)
		{
   		}
	
		public virtual object put (KeyType key, ValueType val)
		{
			// The indexer returns null for a missing key, so put returns null for a new key.
			object old = internalTable [key];
			if (internalTable.Contains (key))
				internalTable.Remove (key);
			
			internalTable [key] = val;
			
			return old;
      	}
	
    	public virtual void clear ()
		{
			internalTable.Clear();
		}

    	/// <summary>
    	/// Tests keys, exactly like containsKey.
    	/// </summary>
    	public virtual bool contains (KeyType key)
		{
			return internalTable.ContainsKey(key);
		}

    	public virtual bool containsKey (KeyType key)
		{
			return internalTable.ContainsKey(key);
		}

    	public virtual bool containsValue (ValueType value)
		{
			return internalTable.ContainsValue (value);
		}

    	public virtual ValueType get (KeyType key)
		{
			if (internalTable.ContainsKey (key))
				return (ValueType) internalTable [key];
			
			// A missing key returns default(ValueType), e.g. 0 for int values, so it cannot be
			// told apart from a stored default.
			return default (ValueType);
		}

    	public virtual int size ()
		{
			return internalTable.Count;
		}

    	public virtual object remove (KeyType key)
		{
			// Fetches the value before removing it; the result is boxed to object.
			ValueType r = this.get (key);
			internalTable.Remove (key);

			return r;
		}


    	public virtual Enumeration<ValueType> elements ()
		{
			// Order follows the hashtable's internal layout, not insertion order.
			return new Enumerator2Enumeration<ValueType>(internalTable.Values.GetEnumerator());
		}

    	public virtual Enumeration<KeyType> keys ()
		{
			return new Enumerator2Enumeration<KeyType>(internalTable.Keys.GetEnumerator());
		}
		#region Obsolete methods, due to compatibility reasons

		public virtual bool containsKey (object key)
		{
			return internalTable.ContainsKey(key);
		}
	
		public virtual bool containsValue (object val)
		{
			return internalTable.ContainsValue (val);
		}
		
		public virtual bool isEmpty ()
		{
			return internalTable.Count == 0;
		}
		
		protected virtual void rehash ()
		{
		}
		
		#endregion
		
	}
	
	class ObjectEnumerator : Enumeration {

		int index = 0;
		
		object[] objs;
		
		public ObjectEnumerator(object[] objs)
		{
			this.objs = objs;
			index = 0;
		}
		
		public bool hasMoreElements()
		{
			return index < objs.Length;
		}
		
		public object nextElement()
		{
			// After the last element, nextElement returns null instead of throwing.
			if (index < objs.Length)
				return objs[index++];
			return null;
		}
	}

	
	/// <summary>
	/// Limits values to reference types.
	/// </summary>
	public class HashMap<KeyType, ValueType> : Hashtable<KeyType, ValueType> where ValueType : class {
		public HashMap()
		{}
	}
	
	/// <summary>
	/// just that android can still be included
	/// </summary>
	public class Hashtable : Hashtable<object, object> {
		public Hashtable() {
		}
		public Hashtable(int capacity) : base(capacity)  {}
	}
	
	/// <summary>
	/// just that java-code compiles
	/// </summary>
	public class HashMap : HashMap<object, object> {
		public HashMap() {}
	}
	/// <summary>
	/// just that java-code compiles
	/// </summary>
	public class List<ElemType> : System.Collections.Generic.List<ElemType> {}
}
