namespace java.io
{
    public abstract class Writer : java.lang.ObjectJava, Closeable, Flushable
    {
        public abstract void write(char[] p0, int p1, int p2);
        public abstract void write(int p0);
        public abstract void write(string p0, int p1, int p2);
        public abstract void flush();
        public abstract void close();

        public virtual Writer append(string p0)
        {
            write(p0);
            return this;
        }

        public virtual void write(string p0)
        {
            write(p0, 0, p0.Length);
        }

        public virtual void write(char[] p0)
        {
            write(p0, 0, p0.Length);
        }

        protected Writer()
        {
        }
    }
}
