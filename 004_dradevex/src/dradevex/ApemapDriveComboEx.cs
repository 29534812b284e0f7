/*
 * Keeps a drop-down of phones reported by two device managers, one wired and one network, that run
 * while the control has a window handle. Each manager's DevicesChanged callback replaces its own
 * list under a lock on the control. The combo is then refilled on the UI thread through
 * BeginInvoke, which lets the callbacks arrive from other threads. A refill keeps the previous
 * selection when it is still listed and otherwise picks the first device. CurrentDeviceChanged
 * fires only when the chosen device really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dradevex.Directories;
using dradevex.util;

namespace dradevex
{
    /// <summary>
    /// Phone picker: lists the phones the device managers find (wired: drives and portable devices
    /// holding a navbr folder; network: a phone's FTP server at the address the user enters).
    /// </summary>
    public class ApemapDriveComboEx : UserControl
    {
        /// <summary>
        /// Flags, so both modes can be on together: Wired | Network = 3. With None, neither manager
        /// is started.
        /// </summary>
        [Flags]
        public enum ConnectionModeTypes
        {
            None = 0,
            Wired = 1,
            Network = 2
        }

        private ComboBox mCombo;
        private Label mState;
        private TextBox mAddress;
        private Button mConnect;
        private ApemapDeviceManagerWired mWired = new ApemapDeviceManagerWired();
        private ApemapDeviceManagerNetwork mNetwork = new ApemapDeviceManagerNetwork();
        private List<IApemapDevice> mWiredDevices = new List<IApemapDevice>();
        private List<IApemapDevice> mNetworkDevices = new List<IApemapDevice>();
        /// <summary>
        /// Only the wired search runs by default.
        /// </summary>
        private ConnectionModeTypes mModes = ConnectionModeTypes.Wired;
        private IApemapDevice mCurrent;
        private bool mStarted;

        public Action<IApemapDevice> CurrentDeviceChanged { get; set; }

        public ApemapDriveManagement.SearchMode FillMode
        {
            get { return mWired.FillMode; }
            set { mWired.FillMode = value; }
        }

        public ConnectionModeTypes EnabledConnectionModes
        {
            get { return mModes; }
            set
            {
                mModes = value;
                // The address box and the Connect button are shown only while the Network bit is
                // set.
                mAddress.Visible = mConnect.Visible = (value & ConnectionModeTypes.Network) != 0;
                // A running search is restarted so that the new modes take effect. Before a handle
                // exists, start runs later from HandleCreated.
                if (mStarted)
                {
                    stop();
                    start();
                }
            }
        }

        public ApemapDriveComboEx()
        {
            Size = new System.Drawing.Size(306, 80);
            mCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 3, Top = 3, Width = 300, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            mAddress = new TextBox { Left = 3, Top = 30, Width = 220, Visible = false };
            mConnect = new Button { Text = "Verbinden", Left = 228, Top = 29, Width = 75, Visible = false };
            mState = new Label { Left = 3, Top = 56, Width = 300, AutoSize = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.AddRange(new Control[] { mCombo, mAddress, mConnect, mState });
            mCombo.SelectedIndexChanged += (s, e) => setCurrent(mCombo.SelectedItem as IApemapDevice);
            mCombo.FormattingEnabled = true;
            mCombo.Format += (s, e) =>
            {
                var net = e.ListItem as ApemapDeviceNetwork;
                if (net != null)
                {
                    e.Value = "ftp://" + net.IpAddress + " (" + net.getInfo().getPlatform() + ")";
                }
            };
            mConnect.Click += (s, e) => mNetwork.PhoneUrl = mAddress.Text;
            // Each manager writes only to its own list, so one search never wipes the other's
            // results.
            mWired.DevicesChanged = (state, devs) => update(mWiredDevices, devs, state);
            mNetwork.DevicesChanged = (state, devs) => update(mNetworkDevices, devs, state);
            // In the designer, no search is started.
            if (!ImageManager.IsDesignTime())
            {
                HandleCreated += (s, e) => start();
                HandleDestroyed += (s, e) => stop();
            }
        }

        private void start()
        {
            mStarted = true;
            lock (this)
            {
                // The list of a disabled mode is cleared, so devices from an earlier run with that
                // mode do not stay in the combo.
                if ((mModes & ConnectionModeTypes.Wired) == 0)
                {
                    mWiredDevices.Clear();
                }
                if ((mModes & ConnectionModeTypes.Network) == 0)
                {
                    mNetworkDevices.Clear();
                }
            }
            if ((mModes & ConnectionModeTypes.Wired) != 0)
            {
                mWired.start();
            }
            if ((mModes & ConnectionModeTypes.Network) != 0)
            {
                mNetwork.start();
            }
            mState.Text = "Suche Telefone...";
            // Fills right away from whatever the lists hold, and shows "Ready" status unless a
            // callback later reports otherwise.
            if (IsHandleCreated)
            {
                fill(DevicChangedState.Ready);
            }
        }

        private void stop()
        {
            mStarted = false;
            mWired.stop();
            mNetwork.stop();
        }

        private void update(List<IApemapDevice> list, List<IApemapDevice> devs, DevicChangedState state)
        {
            lock (this)
            {
                list.Clear();
                // A null result from a manager counts as no devices.
                list.AddRange(devs ?? new List<IApemapDevice>());
            }
            // Without a handle, the list is still updated and is picked up by the next fill.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(() => fill(state)));
            }
        }

        private void fill(DevicChangedState state)
        {
            List<IApemapDevice> all = getAllPossibleDrives();
            mCombo.Items.Clear();
            all.ForEach(d => mCombo.Items.Add(d));
            // Example: with A selected and new devices [B, A], A stays selected. With [B, C], B is
            // selected. With no devices, the selection becomes null.
            IApemapDevice keep = all.FirstOrDefault(d => d.Equals(mCurrent)) ?? all.FirstOrDefault();
            mCombo.SelectedItem = keep;
            setCurrent(keep);
            // "Still trying" takes priority over the empty message; when devices are found, the
            // status is blanked.
            mState.Text = state == DevicChangedState.StillTrying ? "Verbinde..." : all.Count == 0 ? "Kein Telefon gefunden" : "";
        }

        private void setCurrent(IApemapDevice dev)
        {
            // The same reference (including null to null) or an equal device does not notify, so a
            // refill that keeps the phone stays silent.
            if (dev == mCurrent || dev != null && dev.Equals(mCurrent))
            {
                return;
            }
            mCurrent = dev;
            if (CurrentDeviceChanged != null)
            {
                CurrentDeviceChanged(dev);
            }
        }

        public IApemapDevice getSelectedDrive()
        {
            return mCurrent;
        }

        public List<IApemapDevice> getAllPossibleDrives()
        {
            lock (this)
            {
                // The copy is taken under the lock so a callback cannot change the lists mid-read.
                // Wired devices come first, then network devices.
                return mWiredDevices.Concat(mNetworkDevices).ToList();
            }
        }

        /// <summary>
        /// Searches again now.
        /// </summary>
        public void refill()
        {
            if (mStarted)
            {
                // The search is restarted rather than started a second time.
                stop();
            }
            start();
        }

        protected override void Dispose(bool disposing)
        {
            // Stops both managers so that no callbacks arrive after disposal.
            stop();
            base.Dispose(disposing);
        }
    }
}
