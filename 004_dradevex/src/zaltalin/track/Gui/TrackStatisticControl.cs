/*
 * Shows category-2 track statistics as a list and refreshes them on a BackgroundWorker. A refresh
 * request, either immediate or debounced by one second, is marshalled to the UI thread. It shows
 * an updating ticker and starts the worker, which reinitialises the track and feeds the current
 * map location into the statistic provider. When the worker completes, the first run builds one
 * list item per value and registers each item as that value's listener; later runs only raise
 * change notifications, so the items rewrite their text. Disposing the list control unregisters
 * these listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using javax.microedition.lcdui;
using pelvabex.location;
using pelvabex.apps.common;
using TileViewTest;
using pelvabex.statistic;
using valderen.microedition.lcdui;
using System.Threading;

namespace zaltalin.track.Gui
{
    public class TrackStatisticControl : J2meContainer
    {
        private RichList mList = new RichList("Statistic", 0);
        private BackgroundWorker worker;
        private System.Threading.Timer mDelayTimer = null;
        public TrackStatisticControl()
        {
            InitializeComponent();

            initializeWorker();

            // Runs the first refresh at once; there is no Parent yet, so InvokeChecked executes it
            // on the constructing thread.
            trackChangedAsync(false);
        }

        private void initializeWorker()
        {
            worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Raised when DoWork finishes, whether it returned early or logged an exception, so the
        /// ticker set when starting is removed in each of those cases.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mList.setTicker(null);
            fillStatisticValues();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {


                IStatisticProvider statProv = StatisticProvider.getInstance();
                if (statProv == null) return; 
                // Reinitialises the map view's track and zeroes the provider's track hash before
                // the provider is updated with the current map location.
                MapView view = pelvabex.apps.common.Application.getInstance().getTrack() as MapView;
                view.initTrack();
                ((StatisticProvider)statProv).mTrackHash = 0;
                Coordinate location = pelvabex.apps.common.Application.getInstance().getMap().getLocation();

                // A null value array means there is nothing to update, so the update and the track
                // initialisation are skipped.
                object[] objs = statProv.getStatistcValues(2);
                if (objs == null) return;
                statProv.update(location);
                statProv.initTrack();
            }
            catch(Exception ex)
            {
                dradevex.Log.logErrorNoUi(ex+"");
            }
        }

        public void trackChangedAsync()
        {
            trackChangedAsync(true);
        }


        private void InvokeChecked(Action action)
        {
            // Without a Parent, or when already on the UI thread, the action runs synchronously on
            // the calling thread.
            if (this.Parent != null && this.InvokeRequired)
            {
                Invoke(action);
                return;
            }
            action();
        }

        public void trackChangedAsync(bool delay)
        {
            TimerCallback cb = new TimerCallback(p => 
            {
                InvokeChecked(() =>
                {
                    // A refresh requested while the worker runs is dropped rather than queued,
                    // because RunWorkerAsync throws on a busy worker.
                    if (worker.IsBusy)
                    {
                        return;
                    }
                    this.Displayable = mList;
                    mList.setTicker(new Ticker("Aktualisieren..."));
                    worker.RunWorkerAsync();
                });
            });

            if (delay)
            {
                // Disposing the pending timer debounces requests: three calls 300 ms apart cause
                // one refresh, one second after the last call. A period of 0 makes each timer fire
                // only once.
                if (mDelayTimer != null)
                {
                    mDelayTimer.Dispose();
                }
                mDelayTimer = new System.Threading.Timer(cb, null, 1000, 0);
            }
            else
            {
                cb(null);
            }
        }


        
        private void fillStatisticValues()
        {
            Object[] objs = StatisticProvider.getInstance().getStatistcValues(2);
            if (objs == null) return;
            System.Collections.Generic.List<AStatisticValue> vals = objs.OfType<AStatisticValue>().Where(val => val.getCategory() == 2).ToList();
            

            // An empty list means this is the first fill, so the items are created here and the
            // list control's Disposed handler is attached.
            if (mList.size() == 0)
            {
                mList.Control.Disposed += RichListControl_Disposed;

                foreach (var val in vals)
                {
                    bool tracktype = val.getCategory() == 2;
                    if (tracktype)
                    {
                        StatisticListItem item = new StatisticListItem(this, val);
                        // Registering the item as the value's listener lets later valueChanged
                        // calls reach notifyStatisticValueChange.
                        val.setListener(item);
                        mList.appendEx(item);
                    }
                }

                this.Displayable = mList;
                return;
            }
           
            //To avoid flickering update only the text
            foreach (var val in vals)
            {
                val.valueChanged();
            }
        }

        private void RichListControl_Disposed(object sender, EventArgs e)
        {
            // Only listeners created by this control are cleared, so items that belong to another
            // TrackStatisticControl stay registered.
            Object[] objs = StatisticProvider.getInstance().getStatistcValues(2);
            if (objs == null) return;
            foreach (AStatisticValue val in objs)
            {
                StatisticListItem item = val.getListener() as StatisticListItem;
                if (item != null && object.ReferenceEquals(item.StatisticControl, this))
                {
                    val.setListener(null);
                }
            }
        }

        /// <summary>
        /// List row for one statistic value; it keeps the control it creates so that value-change
        /// notifications can rewrite that control's main text.
        /// </summary>
        public class StatisticListItem : ListItem, IListItemControlFactory, IStatisticListener
        {
            public TrackStatisticControl StatisticControl { get; private set; }

            private string mToolTipInfo = null;

            private javax.microedition.lcdui.impl.J2meListItemComplex mControlItem = null;

            private AStatisticValue mStatisticValue;

            public StatisticListItem(TrackStatisticControl parent, AStatisticValue val)
                : base(val.getFromatedValue(), val.mIcon, val.mName)
            {
                StatisticControl = parent;
                this.mStatisticValue = val;
                this.mToolTipInfo = val.mDescription;
            }

            #region IListItemControlFactory Members

            public System.Windows.Forms.Control createItemControl()
            {
                javax.microedition.lcdui.impl.J2meListItemComplex item = new javax.microedition.lcdui.impl.J2meListItemComplex();

                item.ListText.Text = this.mText;
                item.Description.Text = this.mDescriptionText;
                item.DisableSelection = true;
                if (this.mIcon != null)
                {
                    item.Image.Image = this.mIcon.mBitmap;

                }
                item.setTooltipInfo(mToolTipInfo);
                mControlItem = item;
                return item;
            }

            #endregion

            #region IStatisticListener Members

            /// <summary>
            /// Only the formatted value text is rewritten, and the change is marshalled to the item
            /// control's thread when it arrives from another thread.
            /// </summary>
            public void notifyStatisticValueChange(int reason)
            {
                if (mControlItem.InvokeRequired)
                {
                    mControlItem.Invoke(new Action(delegate() { mControlItem.ListText.Text = mStatisticValue.getFromatedValue(); }));
                }
                else
                {
                    mControlItem.ListText.Text = mStatisticValue.getFromatedValue();
                }
            }

            #endregion

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TrackStatisticControl
            // 

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.GreenYellow;
            this.Name = "TrackStatisticControl";
            this.ResumeLayout(false);

        }

        #endregion

    }


}
