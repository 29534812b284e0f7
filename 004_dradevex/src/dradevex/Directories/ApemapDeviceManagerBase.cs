/*
 * Holds the device selection and the change callback shared by concrete device managers, and
 * leaves start, stop and device listing to subclasses, which raise DevicesChanged when their list
 * changes.
 */
using System;
using System.Collections.Generic;

namespace dradevex.Directories
{
    public abstract class ApemapDeviceManagerBase: IApemapDeviceManager
    {
        #region IApemapDeviceManager Members

        public abstract void start();

        public abstract void stop();


        public abstract List<IApemapDevice> getDevices();


        private IApemapDevice mCurrentDevice = null;

        private Action<DevicChangedState, List<IApemapDevice>> devicesChanged;
        public Action<DevicChangedState, List<IApemapDevice>> DevicesChanged
        {
            get { return devicesChanged; }
            set { devicesChanged = value; }
        }

        /// <summary>
        /// Takes the lock on this instance, the same lock derived managers take when copying their
        /// device lists.
        /// </summary>
        public virtual void setCurrentDevice(IApemapDevice dev)
        {
            lock (this)
            {
                mCurrentDevice = dev;
            }
        }

        public virtual IApemapDevice getCurrentDevice()
        {
            return mCurrentDevice;
        }
        #endregion
    }
}
