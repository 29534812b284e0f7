/*
 * Checks that OverlayReaderFactory gives a reader for each known file format and none for plain
 * text. Each reader's content is turned into overlays by OverlayReaderUtil. Track is also checked
 * to keep its points when saved in another format and loaded again. Reader writes a file into the
 * per-test temporary folder and asks the factory for a reader by file URL. convert loads a GPX
 * file, saves it under another name and reads that saved file back.
 */
using System;
using System.IO;
using dradevex;
using pelvabex.map.overlay;
using pelvabex.map.overlay.importexport;
using pelvabex.util;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The overlay check of Heli's folder monitor: OverlayReaderFactory + OverlayReaderUtil.</summary>
    public class OverlayTests : IDisposable
    {
        readonly string mDir = Path.Combine(Path.GetTempPath(), "ovltest" + Guid.NewGuid().ToString("N"));

        public OverlayTests() { Directory.CreateDirectory(mDir); }
        public void Dispose() { Directory.Delete(mDir, true); }

        IOverlayReader Reader(string name, string content)
        {
            string file = Path.Combine(mDir, name);
            File.WriteAllText(file, content);
            return OverlayReaderFactory.createOverlayReader("file://" + file, null);
        }

        /// <summary>
        /// Each case holds a two-point line starting at 47.5, 11.25. Where overlays is 2, the case
        /// also holds a point named Gipfel, which becomes a second overlay; the KML and NMEA cases
        /// carry the line only.
        /// </summary>
        [Theory]
        [InlineData("t.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><wpt lat=\"47.7\" lon=\"11.4\"><name>Gipfel</name></wpt>"
            + "<trk><trkseg><trkpt lat=\"47.5\" lon=\"11.25\"><ele>600</ele></trkpt><trkpt lat=\"47.6\" lon=\"11.3\"/></trkseg></trk></gpx>", 2)]
        [InlineData("t.kml", "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><LineString>"
            + "<coordinates>11.25,47.5,600 11.3,47.6,610</coordinates></LineString></Placemark></Document></kml>", 1)]
        [InlineData("t.ovl", "[Symbol 1]\r\nTyp=3\r\nPunkte=2\r\nXKoord0=11.25\r\nYKoord0=47.5\r\nXKoord1=11.3\r\nYKoord1=47.6\r\n"
            + "[Symbol 2]\r\nTyp=2\r\nText=Gipfel\r\nXKoord=11.4\r\nYKoord=47.7\r\n[Overlay]\r\nSymbols=2\r\n", 2)]
        [InlineData("t.csv", "Latitude;Longitude;Altitude;Distance;Timestamp;Name\n47.5;11.25;600;0;;\"\"\n47.6;11.3;610;13000;;\"\"\n47.7;11.4;0;;;\"Gipfel\"\n", 2)]
        [InlineData("t.nmea", "18.12.2026 10:00:00 LOC: lat=47.5;lon=11.25;alt=600\n18.12.2026 10:00:05 LOC: lat=47.6;lon=11.3;alt=610\n", 1)]
        [InlineData("t.trk", "[track]\n(47.5,11.25,600,1734516000)\n(47.6,11.3,610)\n(47.7,11.4,0);Gipfel\n", 2)]
        public void AcceptedFormatGivesItsOverlays(string name, string content, int overlays)
        {
            IOverlayReader reader = Reader(name, content);
            Assert.NotNull(reader);
            VectorNS<AOverlay> list = OverlayReaderUtil.getAllOverlaysFromReader(new IOverlayReader[] { reader }, null);
            // In every case overlay 0 is the line, so its first point is checked the same way for
            // each format.
            Assert.Equal(overlays, list.size());
            Track line = list.elementAt(0).Points;
            Assert.Equal(2, line.getTrackPointCount());
            Assert.Equal(47.5, line.getTrackPoint(0).getLatitude(), 6);
            Assert.Equal(11.25, line.getTrackPoint(0).getLongitude(), 6);
            if (overlays == 2)
            {
                Assert.Equal("Gipfel", list.elementAt(1).Points.getTrackPoint(0).Name);
            }
        }

        /// <summary>Loads a GPX of that content, saves it under the name and reads that file back.</summary>
        Track convert(string gpxContent, string name, out Track back)
        {
            // The same t.gpx path is overwritten on every call, while the output file name differs
            // per test.
            string gpx = Path.Combine(mDir, "t.gpx"), file = Path.Combine(mDir, name);
            File.WriteAllText(gpx, "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\">" + gpxContent + "</gpx>");
            Track track = new Track();
            track.load(gpx);
            track.save(file, false);
            back = new Track();
            back.load(file);
            return track;
        }

        [Fact]
        public void TrackConvertedToTrkKeepsPointsSegmentsAndNames()
        {
            Track back;
            Track track = convert("<wpt lat=\"47.7\" lon=\"11.4\"><name>Gipfel</name></wpt>"
                + "<trk><trkseg><trkpt lat=\"47.5\" lon=\"11.25\"><ele>600</ele></trkpt></trkseg><trkseg><trkpt lat=\"47.6\" lon=\"11.3\"/></trkseg></trk>", "t.trk", out back);
            // The round trip must keep the point count and each point's text form across two
            // segments and a named waypoint.
            Assert.Equal(track.getTrackPointCount(), back.getTrackPointCount());
            for (int i = 0; i < track.getTrackPointCount(); i++)
            {
                Assert.Equal(track.getTrackPoint(i).toString(), back.getTrackPoint(i).toString());
            }
            // The first track point sits at index 2 of the loaded track, and it keeps its height
            // of 600.
            Assert.Equal("(47.5,11.25,600)", back.getTrackPoint(2).toString());
        }

        [Fact]
        public void TrackSavedAsCsvKeepsDecimalHeightsAndMeasuresOnlyTrackPoints()
        {
            Track back;
            Track track = convert("<wpt lat=\"47.7\" lon=\"11.4\"><name>Gipfel</name></wpt>"
                + "<trk><trkseg><trkpt lat=\"47.5\" lon=\"11.25\"><ele>600.5</ele></trkpt></trkseg><trkseg><trkpt lat=\"47.6\" lon=\"11.3\"/></trkseg></trk>", "t.csv", out back);
            string[] lines = File.ReadAllLines(Path.Combine(mDir, "t.csv"));
            int expected = (int)track.getTrackPoint(2).distance(track.getTrackPoint(4));
            Assert.Equal(expected.ToString(), lines[4].Split(';')[3]);
            // Reading 600.5 back at index 1 shows the fraction of the height survives the CSV
            // round trip.
            Assert.Equal(600.5, back.getTrackPoint(1).getAltitude(), 6);
        }

        [Fact]
        public void TrackSavedAsKmlReadsBackItsPoints()
        {
            Track back;
            convert("<trk><trkseg><trkpt lat=\"47.5\" lon=\"11.25\"><ele>600</ele></trkpt><trkpt lat=\"47.6\" lon=\"11.3\"/></trkseg></trk>", "t.kml", out back);
            Assert.Equal(2, back.getTrackPointCount());
            Assert.Equal("(47.5,11.25,600)", back.getTrackPoint(0).toString());
            Assert.Equal(47.6, back.getTrackPoint(1).getLatitude(), 6);
        }

        [Fact]
        public void UnknownFormatHasNoReader()
        {
            Assert.Null(Reader("notes.txt", "just some text"));
        }

        [Fact]
        public void FileWithoutTrackOrWaypointGivesNoOverlay()
        {
            IOverlayReader reader = Reader("empty.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><metadata/></gpx>");
            // A GPX holding only metadata still gets a reader; it just yields no overlays.
            Assert.Equal(0, OverlayReaderUtil.getAllOverlaysFromReader(new IOverlayReader[] { reader }, null).size());
        }
    }
}
