/*
 * Chooses between running on a normal or a pooled thread.
 */
using dradevex.Threading;

namespace dradevex.Threading
{
    public enum ThreadType { eNormal, ePooled };
}
