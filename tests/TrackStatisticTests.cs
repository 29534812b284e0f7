/*
 * Loads a four-point GPX track into the shared map view and shows a TrackStatisticControl in a
 * form. Its labelled values are read first with the position at the track start, then near the
 * third point. The control takes its figures from the map view's track and location. The test
 * expects setLocation to update the listed values without any further waiting.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using javax.microedition.lcdui.impl;
using pelvabex.location;
using TileViewTest;
using Xunit;
using zaltalin.track.Gui;

namespace ralnoVan.Tests
{
    /// <summary>TrackStatisticControl over a GPX track in the J2ME map application's stand-in.</summary>
    public class TrackStatisticTests
    {
        [Fact]
        public void StatisticsOfTrackFollowPosition()
        {
            // four points 0.001° (111 m) apart going north, 1000/1050/1030/1100 m high, one minute apart
            string file = Path.Combine(Path.GetTempPath(), "stat" + Guid.NewGuid().ToString("N") + ".gpx");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
                + "<trkpt lat=\"47.000\" lon=\"11\"><ele>1000</ele><time>2026-06-01T10:00:00Z</time></trkpt>"
                + "<trkpt lat=\"47.001\" lon=\"11\"><ele>1050</ele><time>2026-06-01T10:01:00Z</time></trkpt>"
                + "<trkpt lat=\"47.002\" lon=\"11\"><ele>1030</ele><time>2026-06-01T10:02:00Z</time></trkpt>"
                + "<trkpt lat=\"47.003\" lon=\"11\"><ele>1100</ele><time>2026-06-01T10:03:00Z</time></trkpt></trkseg></trk></gpx>");
            // getMap returns the shared map view, and the track and location set on it here are
            // what the control reads.
            MapView view = (MapView)pelvabex.apps.common.Application.getInstance().getMap();
            view.loadTrack(file);
            view.setLocation(new Coordinate(47.0, 11.0, 1000));
            using (Form form = new Form { Width = 400, Height = 600 })
            {
                TrackStatisticControl control = new TrackStatisticControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                // Finds a list item by its label text and returns the value shown beside it, or
                // null while the list is not yet filled.
                Func<string, string> value = name => form.Controls.Find("J2meListItemComplex", true).Cast<J2meListItemComplex>()
                    .Where(i => i.Description.Text == name).Select(i => i.ListText.Text).FirstOrDefault();
                for (int i = 0; i < 100 && value("Länge") == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // Three 111 m steps give 334 m. Ascent is 50 + 70 = 120 m and descent is 20 m. 334
                // m in 3 minutes is about 6.68 km/h, shown as 6.7.
                Assert.Equal("334 m", value("Länge"));
                Assert.Equal("0:03:00", value("Dauer"));
                Assert.Equal("6.7 km/h", value("Geschwindigkeit"));
                Assert.Equal("120 m", value("Aufstieg"));
                Assert.Equal("20 m", value("Abstieg"));
                Assert.Equal("1100 m", value("Höchster Punkt"));
                Assert.Equal("0 m", value("Zurückgelegt"));
                Assert.Equal("334 m", value("Bis zum Ziel"));

                // 47.0021 is closest to the third point, so 222 m are covered and 111 m remain.
                // The climb left is 1100 − 1030 = 70 m. These values are read right after
                // setLocation, without pumping messages.
                view.setLocation(new Coordinate(47.0021, 11.0, 1030));
                Assert.Equal("222 m", value("Zurückgelegt"));
                Assert.Equal("111 m", value("Bis zum Ziel"));
                Assert.Equal("70 m", value("Aufstieg bis Ziel"));
                form.Close();
            }
            File.Delete(file);
        }
    }
}
