/*
 * Offers Java's System.arraycopy on top of Array.Copy, so both objects must be arrays of
 * compatible types.
 */
using System;

namespace java.lang
{
    public class SystemC
    {
        public static void arraycopy(object src, int src_position, object dst, int dst_position, int length) { 
            Array.Copy((Array)src, src_position, (Array)dst, dst_position, length);
        }
    }
}
