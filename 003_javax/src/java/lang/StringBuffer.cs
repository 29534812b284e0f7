/*
 * Mutable string wrapper that forwards each operation to an internal StringBuilder under
 * Java-style names. Every insert and append returns this, so calls can be chained.
 */
namespace java.lang
{
    public class StringBuffer : java.io.Serializable
    {
        /// <summary>
        /// Internal so that another StringBuffer's append(StringBuffer) can read it directly.
        /// </summary>
        internal global::System.Text.StringBuilder internalBuilder = new global::System.Text.StringBuilder();

        public StringBuffer()
        {
            internalBuilder = new global::System.Text.StringBuilder();
        }

        public StringBuffer(int len)
        {
            // len sets only the initial capacity, and the buffer starts empty.
            internalBuilder = new global::System.Text.StringBuilder(len);
        }

        public StringBuffer(string str)
        {
            // Starts with a copy of the characters in str.
            internalBuilder = new global::System.Text.StringBuilder(str);
        }

        public StringBuffer insert(int pos, char ch)
        {
            internalBuilder.Insert(pos, ch);
            return this;
        }

        public StringBuffer insert(int pos, string str)
        {
            internalBuilder.Insert(pos, str);
            return this;
        }

        public virtual void setCharAt(int idx, char ch)
        {
            // idx must be below the current length, otherwise StringBuilder throws.
            internalBuilder[idx] = ch;
        }

        public virtual StringBuffer append(object obj)
        {
            // Appends the result of obj's ToString; a null obj appends nothing.
            internalBuilder.Append(obj);
            return this;
        }

        public virtual StringBuffer append(double d)
        {
            // Uses .NET double formatting under the current culture, so 1.5 may appear as 1,5.
            internalBuilder.Append(d);
            return this;
        }

        public virtual StringBuffer append(float f)
        {
            internalBuilder.Append(f);
            return this;
        }

        public virtual StringBuffer append(string str)
        {
            internalBuilder.Append(str);
            return this;
        }

        public virtual StringBuffer append(StringBuffer sb)
        {
            // Reads sb's builder directly, so a null sb throws.
            internalBuilder.Append(sb.internalBuilder);
            return this;
        }

        public virtual StringBuffer append(bool b)
        {
            // Writes lowercase true or false, where .NET's bool formatting would give True or
            // False.
            internalBuilder.Append(b ? "true" : "false");
            return this;
        }

        public virtual StringBuffer append(int i)
        {
            internalBuilder.Append(i);
            return this;
        }

        public virtual StringBuffer append(long l)
        {
            internalBuilder.Append(l);
            return this;
        }

        public virtual StringBuffer append(char ch)
        {
            internalBuilder.Append(ch);
            return this;
        }

        public virtual StringBuffer append(char[] data, int pos, int len)
        {
            // Builds the text for data from pos over len characters with StringJava.createString,
            // then appends it.
            internalBuilder.Append(StringJava.createString(data, pos, len));
            return this;
        }

        public virtual StringBuffer append(byte[] data, int pos, int len)
        {
            // How the bytes become characters is left to StringJava.createString.
            internalBuilder.Append(StringJava.createString(data, pos, len));
            return this;
        }

        public virtual string toString()
        {
            return internalBuilder.ToString();
        }

        public virtual char charAt(int index)
        {
            return internalBuilder[index];
        }

        public virtual int length()
        {
            return internalBuilder.Length;
        }

        /// <summary>
        /// Gives the same result as length() under a capitalized name.
        /// </summary>
        public virtual int Length()
        {
            return internalBuilder.Length;
        }

        public override string ToString()
        {
            return internalBuilder.ToString();
        }

        public virtual StringBuffer deleteCharAt(int pos)
        {
            // Removes exactly one character; pos must be below the current length.
            internalBuilder.Remove(pos, 1);
            return this;
        }
    }
}
