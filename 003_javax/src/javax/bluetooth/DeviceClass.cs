/*
 * Declares a Bluetooth device class type for converted code. Construction already throws
 * NotImplementedException, so no instance exists for the getters to answer from.
 */
using System;
using java.lang;

namespace javax.bluetooth
{
	public class DeviceClass : ObjectJava
    {
        public DeviceClass(int record)
        {
            throw new NotImplementedException();
        }

        public virtual int getServiceClasses()
        {
            throw new NotImplementedException();
        }

        public virtual int getMajorDeviceClass()
        {
            throw new NotImplementedException();
        }

        public virtual int getMinorDeviceClass()
        {
            throw new NotImplementedException();
        }
    }
}
