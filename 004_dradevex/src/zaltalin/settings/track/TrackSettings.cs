/*
 * Builds one set of default track display settings on first request and hands out that same object
 * from me(). The private constructor fills in normal and edit styles, the elevation-profile style
 * and a starter list of external operations. GetActiveTrackOperations filters that list at call
 * time. When a property is edited through the IPropertyViewChanged hook, PropertyValueChanged
 * passes the edited property's name to subscribers of Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using zaltalin.map;
using zaltalin.Gui.property;
using System.Reflection;

namespace zaltalin.settings.track
{
    [zaltalin.Gui.property.Configurable(AsTabPages = true)]
    public class TrackSettings : IPropertyViewChanged
    {

        [Configurable(Name = "Track-Stil (Normal)")]        
        public TrackStyle TrackStyleNormal { get; set; }

        [Configurable(Name = "Track-Stil (Edit)")]
        public TrackStyle TrackStyleEdit { get; set; }

        [Configurable(Name = "Track-Stil Höhenprofil")]
        public TrackHeithtModelStyle TrackStyleHeightModel { get; set; }

        [Configurable(Name = "Track Operationen")]
        public List<ExternalTrackOperation> TrackOperations { get; set; }

        public List<ExternalTrackOperation> GetActiveTrackOperations()
        {
            // Builds a new list on every call, so it reflects IsEnabled toggles made since the
            // last call, and changes to the returned list never alter TrackOperations.
            return TrackOperations.Where(op => op.IsEnabled).ToList();
        }

        #region implement singleton

        private static TrackSettings instance;

        public event Action<String> Changed;

        private TrackSettings()
        {
            TrackStyleNormal = new TrackStyle(
                    new TrackLineStyle(Color.FromArgb(128, 240, 32, 240), 5, false),
                    new TrackLineStyle(Color.FromArgb(128, 240, 32, 240), 2, true),
                    new TrackPointStyle(Color.FromArgb(128, 240, 32, 240), 0),
                    new TrackPointStyle(Color.FromArgb(160, 240, 32, 240), 5));

            TrackStyleEdit = new TrackStyle(
                    new TrackLineStyle(Color.FromArgb(128, 0, 255, 0), 6, false),
                    new TrackLineStyle(Color.FromArgb(128, 0, 255, 0), 2, true),
                    new TrackPointStyle(Color.FromArgb(255, 0, 0, 255), 6),
                    new TrackPointStyle(Color.FromArgb(255, 255, 0, 0), 6));

            TrackStyleHeightModel = new TrackHeithtModelStyle(
                    new TrackLineStyle(Color.DarkBlue, 3, false),
                    new FillStyle(Color.FromArgb(100, 0, 0, 255)));


            TrackOperations = new List<ExternalTrackOperation>();
            // Only the first entry gets a name and command; the two entries added after it keep
            // whatever values the parameterless constructor gives them.
            TrackOperations.Add(new ExternalTrackOperation()
            {
                DisplayName = "GPX In Nodepad öffnen",
                CommandLine = "notepad {CurrentTrack.gpx}"
            });
            TrackOperations.Add(new ExternalTrackOperation());
            TrackOperations.Add(new ExternalTrackOperation());
        }

        public static TrackSettings me()
        {
            // The outer check skips the lock once the instance exists; the inner check stops two
            // threads that both saw null from each building an instance.
            if (instance == null)
            {
                lock (typeof(TrackSettings))
                {
                    if (instance == null)
                    {
                        instance = new TrackSettings();
                    }
                }
            }
            return instance;
        }

        private void changed(string propertyName, object prevValue, object newValue)
        {
            
        }

        #endregion

        public void PropertyValueChanged(object instance, PropertyInfo pi)
        {
            // Without this check, raising Changed with no subscribers would throw a
            // NullReferenceException; the instance argument is never used, only the property name
            // is forwarded.
            if (Changed != null)
            {
                Changed(pi.Name);
            }
        }
    }
}
