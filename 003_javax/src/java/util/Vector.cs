/*
 * Java-style Vector and Stack backed by one untyped ArrayList. Typed methods cast on the way out.
 * An element stored through an Object overload such as insertElementAt or setElementAt that is not
 * an ElemType therefore makes elementAt and remove(int) throw InvalidCastException. Stack keeps
 * its top at the end of the list, so push appends and pop removes the last index. Searches and
 * removals by value use each element's Equals, which is reference equality unless a class
 * overrides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public class Vector<ElemType> : java.lang.ObjectJava
    {
        /// <summary>
        /// OfType keeps only elements that are T and drops nulls, so the result can be shorter than
        /// size(); e.g. [1, "a", null] as toList&lt;int&gt;() gives [1].
        /// </summary>
        public System.Collections.Generic.List<T> toList<T>()
        {
            return internalList.OfType<T>().ToList();
        }

        /// <summary>
        /// Lets foreach walk the elements directly; the loop throws if the vector changes during
        /// it.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return internalList.GetEnumerator();
        }

        /// <summary>
        /// Sole storage; every member reads or writes this list.
        /// </summary>
        ArrayList internalList = new ArrayList();

        public Vector()
        {
        }

        public Vector(int initialCapacity)
        {
        }

        public Vector(int initialCapacity, int capacityIncrement)
        {
        }

        public void sort(IComparer comparer)
        {
            // Sorts in place. A null comparer uses the default one, which needs every element to
            // implement IComparable, else InvalidOperationException.
            internalList.Sort(comparer);
        }

        /**
         * Returns the component at the specified index.
         *
         * @param index the index of the desired element
         * @return the desired component
         */
        public virtual ElemType elementAt(int index)
        {
            // An out-of-range index throws ArgumentOutOfRangeException. A null element read as a
            // value-type ElemType throws NullReferenceException.
            return (ElemType)internalList[index];
        }
        /**
         * Appends the specified element to the end of the Vector.
         *
         * @param obj the element to be added
         * @return true
         */
        public virtual bool add(ElemType obj)
        {
            internalList.Add(obj);
            return true;
        }
        /**
         * Insert an element into the Vector at a specific index.
         *
         * @param index the index for the new element
         * @param obj the element to be added
         */
        public virtual void add(int index, ElemType obj)
        {
            // index may equal size() to append; anything beyond that throws
            // ArgumentOutOfRangeException.
            internalList.Insert(index, obj);
        }
        /**
         * Searches the Vector for an element.
         *
         * @param obj the element to find
         * @return the index of the element, or -1 if not found
         */
        public virtual int indexOf(ElemType obj)
        {
            return internalList.IndexOf(obj);
        }
        /**
         * Searches the Vector for an element, starting at the specified index.
         *
         * @param obj the element to find
         * @param startIndex the index to start searching from.
         * @return the index of the element, or -1 if not found
         */
        public virtual int indexOf(ElemType obj, int startIndex)
        {
            // Searches forward from startIndex; a startIndex past size() throws
            // ArgumentOutOfRangeException.
            return internalList.IndexOf(obj, startIndex);
        }
        /**
         * Empty the Vector, setting the size to 0.
         */
        public virtual void clear()
        {
            internalList.Clear();
        }
        /**
         * Tests if the given Object is an element in the Vector.
         *
         * @param obj the Object to look for
         * @return true if it is found
         */
        public virtual bool contains(ElemType obj)
        {
            return internalList.Contains(obj);
        }
        /**
         * Searches the Vector backwards for an element.
         *
         * @param obj the element to find
         * @return the index of the element, or -1 if not found
         */
        public virtual int lastIndexOf(ElemType obj)
        {
            return internalList.LastIndexOf(obj);
        }
        /**
         * Searches the Vector backwards for an element,
         * starting at the specified index.
         *
         * @param obj the element to find
         * @param startIndex the index to start searching from.
         * @return the index of the element, or -1 if not found
         */
        public virtual int lastIndexOf(ElemType obj, int startIndex)
        {
            // Walks backward from startIndex toward 0, so on [a,b,a] lastIndexOf(a, 1) gives 0.
            return internalList.LastIndexOf(obj, startIndex);
        }
        /**
         * Returns the number of elements in the Vector.
         *
         * @return the size of the Vector
         */
        public virtual int size()
        {
            return internalList.Count;
        }
        /**
         * Creates an array containing the elements of the Vector.
         *
         * @return an array of the elements
         */
        public virtual Object[] toArray()
        {
            // Returns a new array, so changing it leaves the vector unchanged.
            return internalList.ToArray();
        }

        public virtual Object[] toArray(ElemType[] a)
        {
            return internalList.ToArray();
        }

        /**
         * Adds an element to the end of the Vector
         * @param obj The element to be added
         */
        public virtual void addElement(ElemType obj)
        {
            internalList.Add(obj);
        }
        /**
         * Removes an element from the Vector, or does nothing if the element is
         * not found.
         *
         * @param obj The element to be removed.
         * @return true
         */
        public virtual bool remove(ElemType obj)
        {
            // Removes only the first equal element; later duplicates stay.
            internalList.Remove (obj);
            return true;
        }
        /**
         * Remove the element at a given index in the vector, adjusting all remaining
         * forward elements back an index.
         *
         * @param index the index of the element to be removed.
         * @return the element that was removed.
         */
        public virtual ElemType remove(int index)
        {
            // Read before RemoveAt, since afterwards index points at the next element.
            var ret = internalList[index];
            internalList.RemoveAt(index);
            return (ElemType)ret;
        }
        /**
         * Return an Enumeration of the elements in the Vector.
         *
         * @return an Enumeration over the Vector
         */
        public virtual Enumeration<ElemType> elements()
        {
            // The enumerator is live over internalList, so adding or removing during enumeration
            // makes it throw InvalidOperationException.
            return new Enumerator2Enumeration<ElemType>(internalList.GetEnumerator());
        }
        /**
         * <p>Test whether this Vector is empty, that is, has size 0.
         *
         * @return true if the size is 0
         */
        public virtual bool isEmpty()
        {
            return internalList.Count == 0;
        }
        /**
         * Replaces the element at the specified location in this Vector with the
         * specified element.
         *
         * @param index the position to set the new element
         * @param obj the new element
         * @return the new element
         */
        public virtual ElemType set(int index, ElemType obj)
        {
            // Replaces only an existing slot; index == size() throws rather than appending.
            internalList[index] = obj;
            return obj;
        }
        /**
         * <p>Returns the total number of elements the Vector can hold without resizing.
         *
         * @return the capacity of the Vector
         */
        public virtual int capacity()
        {
            // This is the ArrayList capacity, not the size. It is 0 when new and 4 after the first
            // add, then doubles, so 5 adds give 8.
            return internalList.Capacity;
        }
        /**
         * Copies the elements of the Vector, in order, into the given array.
         * The array must be big enough to hold all the elements, or else an
         * exception is thrown.
         *
         * @param objs the array to copy the elements into
         */
        public virtual void copyInto(Object[] objs)
        {
            int sz = size();
            // Copies element by element. If objs has 2 slots and the vector 3 elements, the first
            // two are copied before IndexOutOfRangeException at i = 2.
            for (int i = 0; i < sz; ++i)
            {
                objs[i] = elementAt(i);
            }
        }

        public virtual void ensureCapacity(int minCapacity)
        {
        }
        /**
         * Returns the first element in the Vector.
         */
        public virtual Object firstElement()
        {
            // An empty vector throws ArgumentOutOfRangeException here.
            return internalList[0];
        }
        /**
         * Inserts an element into the Vector at specified index.
         *
         * @param obj the Object to be inserted
         * @param index the position to be inserted
         */
        public virtual void insertElementAt(Object obj, int index)
        {
            internalList.Insert(index, obj);
        }

        /**
         * Returns the last element of the Vector.
         */
        public virtual Object lastElement()
        {
            // On an empty vector this reads index -1 and throws ArgumentOutOfRangeException.
            return internalList[internalList.Count - 1];
        }
        /**
         * Deletes all components from the Vector and sets its size to zero.
         * Identical in functionality to clear.
         */
        public virtual void removeAllElements()
        {
            internalList.Clear();
        }
        /**
         * Removes the first (the lowest index) occurrence of the argument
         * from the Vector, or does nothing if it is not found.
         *
         * @param obj the object to remove from the Vector
         * @return true
         */
        public virtual bool removeElement(Object obj)
        {
            internalList.Remove (obj);
            return true;
        }
        /**
         * Deletes the component at the specified index. Each component in
         * this Vector with an index greater or equal to the specified
         * index is shifted downward to have an index one smaller than
         * the value it had previously. The size of this Vector is reduced
         * by 1.
         *
         * The index must be a value greater than or equal to 0
         * and less than the current size of the Vector.
         *
         * @param index the index of the object to remove
         */
        public virtual void removeElementAt(int index)
        {
            internalList.RemoveAt(index);
        }
        /**
         * Removes all elements from index start (inclusive) to start + count (exclusive).
         * Each element with an index greater or equal to start+count is shifted
         * downward to have an index smaller by count than the value it had previously.
         * The size of this Vector is reduced by count. If count is zero, this method
         * acts as a noop.
         *
         * @param start starting index of the range of elements to remove
         * @param cnt the number of elements to remove
         */
        protected virtual void removeRange(int start, int cnt)
        {
            // Removes cnt elements from start; on [a,b,c,d,e], removeRange(1, 2) leaves [a,d,e]. A
            // range past the end throws ArgumentException.
            internalList.RemoveRange(start, cnt);
        }
        /**
         * Sets the component at the specified index of this vector to be the
         * specified value.
         *
         * @param obj what the component is to be set to
         * @param index specifies the index of the component to set
         */
        public virtual void setElementAt(Object obj, int index)
        {
            // No type check is made, so a non-ElemType value makes later typed reads fail.
            internalList[index] = obj;
        }

        public virtual void setSize(int newSize)
        {
        }
    }

    /// <summary>
    /// Untyped form whose elements come back as Object; only the no-argument constructor is
    /// provided.
    /// </summary>
    public class Vector : Vector<Object> {
        public Vector() {}
    }

    /// <summary>
    /// The top of the stack is the last list element.
    /// </summary>
    public class Stack: Vector
    {

        public Stack()
        {
        }

        public virtual Object pop()
        {
            // On an empty stack top is -1 and elementAt throws ArgumentOutOfRangeException,
            // whereas peek returns null.
            var top = size() - 1;
            var ret = elementAt(top);
            removeElementAt(top);
            return ret;
        }

        /// <summary>
        /// Chosen by overload resolution for ObjectJava arguments; appends exactly like the Object
        /// overload.
        /// </summary>
        public virtual java.lang.ObjectJava push(java.lang.ObjectJava item)
        {
            addElement(item);
            return item;
        }

        public virtual Object push(Object item)
        {
            addElement(item);
            return item;
        }

        public virtual bool empty()
        {
            return this.size() == 0;
        }

        public virtual object peek()
        {
            // An empty stack yields null instead of throwing, so a stored null and an empty stack
            // look the same.
            if (this.size() == 0)  {
                return null;
            }

            return this.elementAt(this.size() - 1);
        }

        public virtual int search(java.lang.ObjectJava o)
        {
            var cnt = this.size();
            for (var i = cnt - 1; i >= 0; --i) {
                // Compares with Equals and counts from the top starting at 1; after push(a),
                // push(b), search(a) gives 2.
                if (object.Equals(this.elementAt(i), o)) {
                    return cnt - i;
                }
            }

            return -1;
        }
    }
}
