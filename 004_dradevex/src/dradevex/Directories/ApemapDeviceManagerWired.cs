/*
 * Polls for connected devices on a thread-pool timer, keeps the latest list, and passes a copy to
 * DevicesChanged whenever it differs from the previous poll. Each poll re-arms the timer for two
 * seconds after it finishes, so one timer's polls never overlap. When nothing is selected
 * explicitly, a single connected device counts as the current one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using dradevex.Directories;
using System.Linq;



namespace dradevex.Directories
{
    public class ApemapDeviceManagerWired : ApemapDeviceManagerBase
    {
        private Timer mTimer = null;
        private List<IApemapDevice> mDevices;
        public ApemapDriveManagement.SearchMode FillMode { get; set; }

        #region IApemapDeviceManager Members

        public override void start()
        {
            // The timer is created disabled, then fired at once by Change(0, -1); the callback
            // re-arms it as a one-shot after each search.
            mTimer = new Timer(new TimerCallback((o) =>
            {
                // Copied before searching because stop can dispose and clear mTimer meanwhile;
                // Change on a disposed timer throws, and that exception is caught and logged
                // below.
                Timer timer = mTimer;
                searchConnectedDevices();
                try
                {
                    if (timer != null)
                    {
                        timer.Change(2000, -1);
                    }  
                }
                catch (Exception e)
                {
                    Log.logErrorNoUi("TimerRaceConditon: " + e);
                }
               
            }), null, -1, -1);

            mTimer.Change(0, -1);

        }
        private void searchConnectedDevices()
        {
            try
            {
                var devs = ApemapDriveManagement.getApemapDirectories(FillMode);
                bool stateChanged = false;
                var oldDevs = mDevices;
                
                if (devs != null)
                {
                    mDevices = devs.OfType<IApemapDevice>().ToList();
                }

                // A null lookup result keeps the previous list. The first poll always counts as a
                // change, so listeners get an initial Ready even when the list is still null.
                if (oldDevs == null || !areEqual(oldDevs, mDevices))
                {
                    stateChanged = true;
                }
                if (stateChanged && this.DevicesChanged != null)
                {
                    DevicesChanged(DevicChangedState.Ready, getDevices());
                }
            }
            catch (Exception e)
            {
                Log.logErrorNoUi(e.ToString());
            }
        }
        public override void stop()
        {
            if (mTimer != null)
            {
                mTimer.Dispose();
                
            }
            mTimer = null;
        }


        public override List<IApemapDevice> getDevices()
        {
            lock (this)
            {
                if (mDevices != null)
                {
                    // Returns a shallow copy so callers cannot add to or remove from the shared
                    // list; null until a lookup has succeeded.
                    return mDevices.Select(d => d).ToList();
                }

                return null;
            }
        }
        #endregion

        #region ApemapDeviceManagerBase
        public override IApemapDevice getCurrentDevice()
        {
            if(base.getCurrentDevice() != null)
            {
                return base.getCurrentDevice();
            }
            else if(mDevices != null && mDevices.Count == 1)
            {
                return mDevices[0];
            }
            
            return null;
        }
        #endregion

        /// <summary>
        /// Compares in order with each element's Equals, so [A, B] against [B, A] is unequal and
        /// triggers a notification.
        /// </summary>
        private bool areEqual(List<IApemapDevice> l1, List<IApemapDevice> l2)
        {
            if(l1 == null && l2 == null)
            {
                return true;
            }
            else if (l1 != null && l2 != null)
            {
                if(l1.Count != l2.Count)
                {
                    return false;
                }
                for(int i=0; i<l1.Count; i++)
                {
                    if(!l1[i].Equals(l2[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

    }
}
