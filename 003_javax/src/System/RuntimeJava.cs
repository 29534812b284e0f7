/*
 * Mimics Java's Runtime as one lazily created instance whose memory queries always report zero.
 */
namespace System
{
    public class RuntimeJava
    {
        private static RuntimeJava current;

        public static RuntimeJava getRuntime()
        {
            // The outer test skips the lock once the instance exists; the inner test stops two
            // threads from both creating it.
            if (current == null)
            {
                lock (typeof(RuntimeJava))
                {
                    if (current == null)
                    {
                        current = new RuntimeJava();
                    }
                }
            }

            return current;
        }

        public long freeMemory()
        {
            return 0L;
        }

        public long totalMemory()
        {
            return 0L;
        }
    }
}
