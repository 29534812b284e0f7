/*
 * Abstract Java-style character writer. Subclasses supply the three primitive write overloads,
 * flush and close, and the string and array conveniences reduce to the offset-and-length forms.
 */
namespace java.io
{
    public abstract class Writer : java.lang.ObjectJava, Closeable, Flushable
    {
        public abstract void write(char[] cbuf, int off, int len);
        public abstract void write(int c);
        public abstract void write(string str, int off, int len);
        public abstract void flush();
        public abstract void close();

        /// <summary>
        /// Returns this so calls can be chained.
        /// </summary>
        public virtual Writer append(string str)
        {
            write(str);
            return this;
        }

        public virtual void write(string str)
        {
            // A null str throws here, because Length is read before any write happens.
            write(str, 0, str.Length);
        }

        public virtual void write(char[] cbuf)
        {
            write(cbuf, 0, cbuf.Length);
        }

        protected Writer()
        {
        }
    }
}
