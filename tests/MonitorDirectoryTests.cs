/*
 * Runs MonitorDirectoryManager once over a temporary folder holding a valid track, a style file,
 * an ini file, plain text, an empty GPX and a file whose copy must fail. It then checks which
 * files reached the destination folder and which errors were reported. The listener, destination
 * and watched folder are set before start, and the test polls until the NewOrChangedFilesDetected
 * callback has fired before calling stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ralnoVan.sync;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>Heli's folder monitor over a temporary watched folder.</summary>
    public class MonitorDirectoryTests
    {
        /// <summary>
        /// Collects only the errors. OnError takes a lock, so reports arriving from the monitor's
        /// thread are added one at a time.
        /// </summary>
        private class Listener : IProgressAndErrorListener
        {
            public readonly List<string> Errors = new List<string>();
            public void OnProgressCurrentItem(int level, string item) { }
            public void OnProgressCurrentItemFinished() { }
            public void OnError(string errorInfo) { lock (Errors) Errors.Add(errorInfo); }
            public void OnInfo(string info) { }
        }

        [Fact]
        public void ValidFilesAreCopiedAndInvalidOnesReported()
        {
            string watched = Path.Combine(Path.GetTempPath(), "heli-watch-" + Guid.NewGuid().ToString("N"));
            string dest = watched + "-overlays";
            Directory.CreateDirectory(watched);
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(watched, "tour.gpx"), "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\">"
                + "<trk><trkseg><trkpt lat=\"47.5\" lon=\"11.25\"/><trkpt lat=\"47.6\" lon=\"11.3\"/></trkseg></trk></gpx>");
            File.WriteAllText(Path.Combine(watched, "map.style"), "style");
            File.WriteAllText(Path.Combine(watched, "config.ini"), "[x]");
            File.WriteAllText(Path.Combine(watched, "notes.txt"), "just text");
            File.WriteAllText(Path.Combine(watched, "empty.gpx"), "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"/>");
            // a copy that fails (folders of that name stand in the destination) is reported, the other files still go on
            File.Copy(Path.Combine(watched, "tour.gpx"), Path.Combine(watched, "busy.gpx"));
            // The nested folder makes dest/busy.gpx a directory that is not empty, so the copy
            // cannot create the file there.
            Directory.CreateDirectory(Path.Combine(dest, "busy.gpx", "busy.gpx"));

            MonitorDirectoryManager m = new MonitorDirectoryManager();
            Listener listener = new Listener();
            List<MonitorDirectoryManager.MonitoredFileChange> detected = null;
            m.ProgressListener = listener;
            m.setDestinationDirectory(() => new DirectoryInfo(dest));
            m.setMonitoredDirectories(new List<DirectoryInfo> { new DirectoryInfo(watched) });
            m.NewOrChangedFilesDetected = files => detected = files;
            m.start();
            // Polls for at most 100 × 100 ms, that is 10 s, until the callback has delivered its
            // list. The asserts run only after stop.
            for (int i = 0; i < 100 && detected == null; i++)
                Thread.Sleep(100);
            m.stop();

            // Only the valid track and the style file are copied. config.ini is neither copied nor
            // reported, as the error count of 3 below confirms.
            Assert.Equal(new[] { "map.style", "tour.gpx" }, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.Equal(2, detected.Count);
            Assert.Contains("Unbekanntes Overlay File! in Datei \"notes.txt\"!", listener.Errors);
            Assert.Contains("Kein overlay gefunden! in Datei \"empty.gpx\"!", listener.Errors);
            Assert.Contains(listener.Errors, e => e.StartsWith("Fehler aufgetreten") && e.EndsWith(" in Datei \"busy.gpx\"!"));
            // Three errors: notes.txt as an unknown format, empty.gpx without any overlay, and the
            // failed copy of busy.gpx.
            Assert.Equal(3, listener.Errors.Count);
        }
    }
}
