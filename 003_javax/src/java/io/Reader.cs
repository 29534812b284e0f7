/*
 * Abstract Java-style character reader: subclasses supply the primitives, and the array overload
 * of read fills the whole buffer from index 0 through them.
 */
namespace java.io {
    public abstract class Reader {
        /// <summary>
        /// Object that subclasses can lock on; it is a new private object unless the caller passes
        /// one to share.
        /// </summary>
        public object @lock;

        public Reader() {
            @lock = new object();
        }

        public Reader(object lockObject) {
            @lock = lockObject;
        }

        public abstract void close();

        public abstract void mark(int readAheadLimit);

        public abstract bool markSupported();

        public abstract int read();

        public abstract int read(char[] cbuf, int off, int len);

        public abstract bool ready();

        public abstract void reset();

        public abstract long skip(long n);

        public virtual int read(char[] cbuf) {
            return read(cbuf, 0, cbuf.Length);
        }
    }
}
