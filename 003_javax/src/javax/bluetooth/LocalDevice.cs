/*
 * Supplies a local device object that reports a fixed address string; each getLocalDevice call
 * builds a new instance, so no instance is shared between callers.
 */
using System;

namespace javax.bluetooth
{
    public class LocalDevice : java.lang.ObjectJava
    {
        public virtual String getBluetoothAddress()
        {
            return "00AABBCCDD001122334455";
        }
        public static LocalDevice getLocalDevice()
        {
            return new LocalDevice();
        }
    }
}
