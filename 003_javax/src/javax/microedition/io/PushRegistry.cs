/*
 * Push-registry API whose static calls have no effect: registerConnection does nothing,
 * unregisterConnection reports false, listConnections, getMIDlet and getFilter return null, and
 * registerAlarm returns 0, so callers must accept null results.
 */
using System;

namespace javax.microedition.io
{
    public class PushRegistry
    {
        public static void registerConnection(String connection, String midlet, String filter)
        {
        }
        public static bool unregisterConnection(String connection)
        {
            return false;
        }
        public static String[] listConnections(bool available)
        {
            return null;
        }
        public static String getMIDlet(String connection)
        {
            return null;
        }
        public static String getFilter(String connection)
        {
            return null;
        }
        public static long registerAlarm(String midlet, long time)
        {
            return 0;
        }
    }
}
