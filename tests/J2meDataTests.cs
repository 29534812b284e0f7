/*
 * Checks two data APIs on the desktop Java ME layer: the record store persisted under a file root,
 * and the SAX XML parser. useRoot points FileSystemRegistry at a directory and clears the cached
 * private static rootDir of android.app.Activity by reflection, so the next store operation
 * resolves paths against the new root; finally restores the old root and deletes the directory.
 * ShortRecords and Descending serve as filter and comparator for enumerateRecords, and Recorder
 * turns SAX callbacks into a list of strings compared with the expected event order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using javax.microedition.io.file;
using javax.microedition.rms;
using javax.xml.parsers;
using org.xml.sax;
using org.xml.sax.helpers;
using Xunit;

namespace ralnoVan.Tests
{
    public class J2meDataTests
    {
        private class ShortRecords : RecordFilter
        {
            /// <summary>
            /// Only records under 100 bytes pass, so the 9000-byte record is left out of the
            /// enumeration.
            /// </summary>
            public bool matches(byte[] candidate) { return candidate.Length < 100; }
        }

        private class Descending : RecordComparator
        {
            public int compare(byte[] rec1, byte[] rec2)
            {
                // Arguments are swapped to reverse the order: compare("omega", "gamma") gives
                // CompareOrdinal("gamma", "omega") < 0, hence PRECEDES, so omega comes before
                // gamma.
                int c = string.CompareOrdinal(Encoding.ASCII.GetString(rec2), Encoding.ASCII.GetString(rec1));
                return c == 0 ? RecordComparatorImpl.EQUIVALENT : c > 0 ? RecordComparatorImpl.FOLLOWS : RecordComparatorImpl.PRECEDES;
            }
        }

        private static void useRoot(string root)
        {
            FileSystemRegistry.DefaultRoot = root;
            // Clearing the cached value forces the root to be derived again from the new
            // DefaultRoot.
            typeof(android.app.Activity).GetField("rootDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void RecordStoreKeepsRecordsAcrossReopen()
        {
            string oldRoot = FileSystemRegistry.DefaultRoot;
            string dir = Path.Combine(Path.GetTempPath(), "j2merms" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            useRoot("file://" + dir);
            try
            {
                RecordStore rs = RecordStore.openRecordStore("notes", true);
                int a = rs.addRecord(Encoding.ASCII.GetBytes("alpha"), 0, 5);
                int big = rs.addRecord(new byte[9000], 0, 9000);
                int c = rs.addRecord(Encoding.ASCII.GetBytes("gamma"), 0, 5);
                int d = rs.addRecord(Encoding.ASCII.GetBytes("delta"), 0, 5);
                // Record a now holds "omega" and d is deleted, leaving omega and gamma as the only
                // short records, so the enumeration counts 2.
                rs.setRecord(a, Encoding.ASCII.GetBytes("omega"), 0, 5);
                rs.deleteRecord(d);
                Assert.Equal("gamma", Encoding.ASCII.GetString(rs.getRecord(c)));

                RecordEnumeration en = rs.enumerateRecords(new ShortRecords(), new Descending(), false);
                Assert.Equal(2, en.numRecords());
                // Under MIDP enumeration rules each next or previous call moves the cursor:
                // forward over omega and gamma, then back over gamma (id c) and omega, after which
                // nothing precedes.
                Assert.Equal(a, en.nextRecordId());
                Assert.Equal("gamma", Encoding.ASCII.GetString(en.nextRecord()));
                Assert.Equal(c, en.previousRecordId());
                Assert.Equal("omega", Encoding.ASCII.GetString(en.previousRecord()));
                Assert.False(en.hasPreviousElement());
                // With keepUpdated the enumeration follows later adds and deletes; "beta" (4
                // bytes) sorts after gamma, and once it is deleted gamma is again the last
                // element.
                en.keepUpdated(true);
                int e = rs.addRecord(Encoding.ASCII.GetBytes("beta"), 0, 4);
                while (en.hasNextElement()) en.nextRecord();
                rs.deleteRecord(e);
                Assert.False(en.hasNextElement());
                Assert.Equal("gamma", Encoding.ASCII.GetString(en.previousRecord()));
                rs.closeRecordStore();

                rs = RecordStore.openRecordStore("notes", false);
                // Three records survive the reopen: omega, the 9000-byte one and gamma; deleted id
                // d must throw.
                Assert.Equal(3, rs.getNumRecords());
                Assert.Equal(9000, rs.getRecord(big).Length);
                Assert.Equal("omega", Encoding.ASCII.GetString(rs.getRecord(a)));
                Assert.Throws<InvalidRecordIDException>(() => rs.getRecord(d));
                rs.closeRecordStore();

                // A plain file in the actfiles folder must not be listed as a store.
                File.WriteAllText(Path.Combine(dir, "actfiles", "readme.txt"), "not a store");
                Assert.Equal(new[] { "notes" }, RecordStore.listRecordStores());
                RecordStore.deleteRecordStore(RecordStore.listRecordStores()[0]);
                // After the only store is deleted, listRecordStores returns null rather than an
                // empty array.
                Assert.Null(RecordStore.listRecordStores());
                Assert.Throws<RecordStoreNotFoundException>(() => RecordStore.openRecordStore("notes", false));
            }
            finally
            {
                useRoot(oldRoot);
                Directory.Delete(dir, true);
            }
        }

        private class Recorder : DefaultHandler
        {
            public List<string> Events = new List<string>();
            /// <summary>
            /// The third argument is the element name; elements without an id attribute yield "id="
            /// with nothing after it, as the expected lists show.
            /// </summary>
            public override void startElement(string p0, string p1, string p2, Attributes p3) { Events.Add("<" + p2 + " id=" + p3.getValue("id")); }
            public override void endElement(string p0, string p1, string p2) { Events.Add("</" + p2); }
            public override void characters(char[] p0, int p1, int p2) { Events.Add(new string(p0, p1, p2)); }
            public override void endDocument() { Events.Add("end"); }
        }

        [Fact]
        public void SaxReportsElementsAttributesAndText()
        {
            // The expected events hold no whitespace-only text and nothing for the comment, and
            // the CDATA content arrives as the plain text "x<y".
            byte[] xml = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>\n<root id=\"1\">\n  <item id=\"a\">Grüße</item>\n  <!-- note -->\n  <data><![CDATA[x<y]]></data><empty/>\n</root>");
            Recorder handler = new Recorder();
            SAXParserFactory.newInstance().newSAXParser().parse(new java.io.ByteArrayInputStream(xml), handler);
            Assert.Equal(new[] { "<root id=1", "<item id=a", "Grüße", "</item", "<data id=", "x<y", "</data", "<empty id=", "</empty", "</root", "end" }, handler.Events);
            // A mismatched end tag must raise SAXException; the handler is replaced afterwards
            // because it holds events from that parse.
            Assert.Throws<SAXException>(() => SAXParserFactory.newInstance().newSAXParser().parse(new java.io.ByteArrayInputStream(Encoding.UTF8.GetBytes("<a><b></a>")), handler));
            handler = new Recorder();
            // Bytes are encoded as ISO-8859-1 and declared so, and must decode to the same text,
            // showing the declared encoding is applied.
            xml = Encoding.GetEncoding("ISO-8859-1").GetBytes("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><item>Grüße</item>");
            SAXParserFactory.newInstance().newSAXParser().parse(new java.io.ByteArrayInputStream(xml), handler);
            Assert.Equal(new[] { "<item id=", "Grüße", "</item", "end" }, handler.Events);
        }
    }
}
