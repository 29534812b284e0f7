/*
 * Tests the location tools: reading named locations from several text formats and from an array,
 * filtering by name, writing a B+tree database as node files, parsing coordinate text, SQL and
 * base64 exports, and online searches. Each test instance works in its own temporary directory,
 * created in the constructor and deleted with its contents in Dispose. The B+tree tests read the
 * node files back byte by byte with big-endian integers and length-prefixed strings. The online
 * test runs the search classes in a separate app domain whose configuration file points them at a
 * local GeoServer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using dradevex;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>005's location tools: providers, filter, B+tree database, exports, online search against the stand-in GeoServer.</summary>
    public class LocationTests : IDisposable
    {
        readonly string mDir = Path.Combine(Path.GetTempPath(), "loctest" + Guid.NewGuid().ToString("N"));

        public LocationTests() { Directory.CreateDirectory(mDir); }
        public void Dispose() { Directory.Delete(mDir, true); }

        string Write(string name, string content)
        {
            string file = Path.Combine(mDir, name);
            // UTF8Encoding(false) writes no byte-order mark, so the first field of the first line
            // reads exactly as written.
            File.WriteAllText(file, content, new UTF8Encoding(false));
            return file;
        }

        /// <summary>
        /// Drains the provider until moveNext returns null, then disposes it; a drained provider
        /// can't be reused, so callers ask Sample for a fresh one each time.
        /// </summary>
        static List<INamedLocation> All(INamedLocationProvider prov)
        {
            List<INamedLocation> list = new List<INamedLocation>();
            for (INamedLocation loc = prov.moveNext(); loc != null; loc = prov.moveNext()) list.Add(loc);
            prov.Dispose();
            return list;
        }

        /// <summary>
        /// Innsbruck comes first so the array case of ReadsLocations sees the same name and
        /// coordinates as the file formats.
        /// </summary>
        static INamedLocationProvider Sample()
        {
            return new NamedLocationProviderArrayBased(new INamedLocation[] {
                new NamedLocation(new Coordinate(47.26, 11.39, 0), "Innsbruck", "Tirol"),
                new NamedLocation(new Coordinate(47.8, 13.04, 0), "Salzburg", "Salzburg"),
                new NamedLocation(new Coordinate(47.42, 10.98, 0), "Zugspitze Münchner Haus", "Gipfel") });
        }

        [Theory]
        [InlineData("csv", "Innsbruck,47.26,11.39,1\n", "Innsbruck", LocationType.City)]
        [InlineData("walt", "2,Patscherkofel,47.26,11.39\n", "Patscherkofel", LocationType.Hill)]
        [InlineData("pip", "1|112324|471536|Innsbruck\n", "Innsbruck", LocationType.Undefined)]
        [InlineData("geonames", "2775220\tInnsbruck\tInnsbruck\t\t47.26\t11.39\tP\tPPLA\tAT\t\t07\n", "Innsbruck", LocationType.City)]
        [InlineData("array", "", "Innsbruck", LocationType.Undefined)]
        public void ReadsLocations(string kind, string content, string name, LocationType type)
        {
            string file = Write("locs." + kind, content);
            // For the array case the written file is empty and unused; the sample provider is read
            // instead.
            INamedLocationProvider prov = kind == "csv" ? new NamedLocationProviderCsv(file)
                : kind == "walt" ? new NamedLocationProviderWalt(file)
                : kind == "pip" ? new NamedLocationProviderPipe(file)
                : kind == "geonames" ? new NamedLocationProviderGeonames(file, Encoding.UTF8)
                : Sample();
            INamedLocation loc = All(prov)[0];
            Assert.Equal(name, loc.getName());
            Assert.Equal(type, loc.getLocationType());
            // Precision 2 compares after rounding to two decimals, so small conversion errors from
            // each format still pass.
            Assert.Equal(47.26, loc.getCoordinate().getLatitude(), 2);
            Assert.Equal(11.39, loc.getCoordinate().getLongitude(), 2);
            if (kind == "geonames") Assert.Equal("Innsbruck (Tyrol)", loc.getDescription());
        }

        [Fact]
        public void FiltersByPrefixOrSubstring()
        {
            // With false the match is a case-insensitive prefix, so "sal" finds Salzburg but
            // "burg" finds nothing; with true it is a case-insensitive substring, so "BURG" finds
            // Salzburg and "n" finds Innsbruck and the Münchner Haus but not Salzburg.
            Assert.Equal(new[] { "Salzburg" }, All(NamedLocationProviderFilterAdapter.getFilteredLocations(Sample(), "sal", false)).ConvertAll(l => l.getName()));
            Assert.Empty(All(NamedLocationProviderFilterAdapter.getFilteredLocations(Sample(), "burg", false)));
            Assert.Equal(new[] { "Salzburg" }, All(NamedLocationProviderFilterAdapter.getFilteredLocations(Sample(), "BURG", true)).ConvertAll(l => l.getName()));
            Assert.Equal(new[] { "Innsbruck", "Zugspitze Münchner Haus" }, All(NamedLocationProviderFilterAdapter.getFilteredLocations(Sample(), "n", true)).ConvertAll(l => l.getName()));
        }

        /// <summary>
        /// Reads a big-endian 32-bit integer: bytes 00 00 01 00 give 256.
        /// </summary>
        static int ReadInt(BinaryReader r) { byte[] b = r.ReadBytes(4); return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]; }
        /// <summary>
        /// A big-endian 16-bit byte count comes first, then that many UTF-8 bytes.
        /// </summary>
        static string ReadUtf(BinaryReader r) { int len = (r.ReadByte() << 8) | r.ReadByte(); return Encoding.UTF8.GetString(r.ReadBytes(len)); }

        /// <summary>Reads a node file: (-1|prev, count, entries, -1|next); each entry is a key and a pointer or the record's bytes.</summary>
        static List<KeyValuePair<string, byte[]>> ReadNode(string file, bool leaf)
        {
            List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
            using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
            {
                // A lone node has no previous sibling, marked by -1.
                Assert.Equal(-1, ReadInt(r));
                int n = ReadInt(r);
                for (int i = 0; i < n; i++)
                {
                    string key = ReadUtf(r);
                    // Inner nodes hold a 4-byte pointer, re-encoded through BitConverter so the
                    // caller can read it back with ToInt32; leaves hold a length-prefixed copy of
                    // the record.
                    entries.Add(new KeyValuePair<string, byte[]>(key, leaf ? r.ReadBytes(ReadInt(r)) : BitConverter.GetBytes(ReadInt(r))));
                }
                Assert.Equal(-1, ReadInt(r));
                // The whole file must be consumed, which also checks that the entry count matches
                // the entries written.
                Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
            }
            return entries;
        }

        /// <summary>
        /// Keys are lower-cased; with removeUmlaute the ü becomes u, otherwise it stays.
        /// </summary>
        [Theory]
        [InlineData(true, "zugspitze munchner haus")]
        [InlineData(false, "zugspitze münchner haus")]
        public void GeneratesBptreeDatabase(bool removeUmlaute, string lastKey)
        {
            BptreeDatabase db = new BptreeDatabase(mDir);
            db.setProperty("name", "Alpen");
            db.store(new NamedLocationProvider_BptreeDatabaseRecordEnumeration_Adapter(Sample(), removeUmlaute));

            // With three records the tree has one root entry in 0.bin, one second-level entry in
            // 1.bin and one leaf in 1/1.bin; each inner entry carries the largest key below it.
            var root = ReadNode(Path.Combine(mDir, "0.bin"), false);
            Assert.Single(root);
            Assert.Equal(lastKey, root[0].Key);
            Assert.Equal(1 << BptreeDatabase.SECOND_LEVELSHIFT, BitConverter.ToInt32(root[0].Value, 0));
            var second = ReadNode(Path.Combine(mDir, "1.bin"), false);
            Assert.Single(second);
            Assert.Equal(lastKey, second[0].Key);
            var leaf = ReadNode(Path.Combine(mDir, "1", "1.bin"), true);
            Assert.Equal(new[] { "innsbruck", "salzburg", lastKey }, leaf.ConvertAll(e => e.Key).ToArray());
            // A leaf record is the coordinate text "latitude;longitude".
            Assert.Equal("47.26;11.39", Encoding.ASCII.GetString(leaf[0].Value));
            // Properties set on the database end up in X.bin as name=value lines.
            Assert.Equal("name=Alpen", File.ReadAllText(Path.Combine(mDir, "X.bin")).Trim());
        }

        [Fact]
        public void BptreeLeafCountsOnlyTheRecordsThePreProcessHookKeeps()
        {
            BptreeDatabase db = new BptreeDatabase(mDir);
            // The hook returns false for a key it drops, so Salzburg is left out of the leaf and
            // of its entry count.
            db.PraeprocessRecord = (key, data) => key != "salzburg";
            db.store(new NamedLocationProvider_BptreeDatabaseRecordEnumeration_Adapter(Sample(), true));
            var leaf = ReadNode(Path.Combine(mDir, "1", "1.bin"), true);
            Assert.Equal(new[] { "innsbruck", "zugspitze munchner haus" }, leaf.ConvertAll(e => e.Key).ToArray());
        }

        [Fact]
        public void CoordinateTextWestOfGreenwichKeepsItsSign()
        {
            // The minus sign applies to the whole value even when the degree part is zero: "-0:30"
            // is 30 minutes, 0.5 degrees, giving -0.5; "-11:23:42" is 11 + 23/60 + 42/3600 =
            // 11.395, negated.
            Assert.Equal(-0.5, Coordinate.convert("-0:30"));
            Assert.Equal(-11.395, Coordinate.convert("-11:23:42"), 9);
        }
    
        [Fact]
        public void ExportsSqlImportAndKeyBase64Files()
        {
            string sql = Path.Combine(mDir, "locs.sql.txt");
            using (BptreeStorageFileSqlExport export = new BptreeStorageFileSqlExport("at", sql))
            {
                foreach (INamedLocation loc in All(Sample())) export.addRecord(loc);
            }
            // The record key is the country code followed by both coordinates times 100000: 47.26
            // becomes 4726000 and 11.39 becomes 01139000.
            Assert.Equal("\"at4726000_01139000\";\"at\";\"Innsbruck\";\"Tirol\";\"\";\"\";\"47.26\";\"11.39\";\"0\";\"0\";\"\"", File.ReadAllLines(sql)[0]);

            string hex = Path.Combine(mDir, "locs.hex.txt");
            using (BptreeStorageFileBase64 export = new BptreeStorageFileBase64(hex))
            {
                export.setContentInfo("alpen", 7);
                foreach (INamedLocation loc in All(Sample())) export.addRecord(loc.getKey(), loc.getBytes());
            }
            string[] lines = File.ReadAllLines(hex);
            // Four header lines (mode, content id, key number, separator) precede one "key/base64
            // of bytes" line per record, so three records give seven lines.
            Assert.Equal(new[] { "mode=4", "contentid=alpen", "remotekeynr=7", BptreeStorageFileBase64.PropertySeparator }, new[] { lines[0], lines[1], lines[2], lines[3] });
            Assert.Equal("Innsbruck/" + Convert.ToBase64String(Encoding.ASCII.GetBytes("47.26;11.39")), lines[4]);
            Assert.Equal(7, lines.Length);
        }

        /// <summary>Runs the searches in an app domain whose config file points the services at the stand-in.</summary>
        public class Online : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the other app domain, so the search classes read that domain's app
            /// settings; only the string array crosses back. The dump is fetched twice so the
            /// caller can check that the second call uses the cached zip.
            /// </summary>
            public string[] Run(string appDir)
            {
                INamedLocation g = new GeonamesSearch().search("salz")[0], y = new YahooSearch().search("inns")[0];
                string zip = new GeonamesSearch().getGeonamesZipCached("AT", appDir);
                return new[] { g.getDescription(), g.getCountryCode(), g.getCoordinate().getLongitude().ToString(CultureInfo.InvariantCulture),
                    y.getName(), y.getCountryCode(), y.getCoordinate().getLatitude().ToString(CultureInfo.InvariantCulture), zip, new GeonamesSearch().getGeonamesZipCached("AT", appDir) };
            }
        }

        [Fact]
        public void SearchesOnlineAndFetchesCountryDump()
        {
            string data = Path.Combine(mDir, "server");
            Directory.CreateDirectory(data);
            // The server answers searches and dumps from these files; countryInfo.txt supplies the
            // country name that the search description is expected to include.
            File.WriteAllText(Path.Combine(data, "AT.txt"), "2775220\tInnsbruck\tInnsbruck\t\t47.26\t11.39\tP\tPPLA\tAT\t\t07\n2766824\tSalzburg\tSalzburg\t\t47.8\t13.04\tP\tPPLA\tAT\t\t05\n");
            File.WriteAllText(Path.Combine(data, "countryInfo.txt"), "#ISO\tISO3\tISO-Numeric\tfips\tCountry\nAT\tAUT\t040\tAU\tAustria\n");
            int port = J2meIoTests.freePort();
            using (GeoServer.GeoServer server = new GeoServer.GeoServer(port, data))
            {
                // The & inside the XML attribute must be written as &amp;.
                string url = "http://127.0.0.1:" + port, config = Write("test.config", "<configuration><appSettings>"
                    + "<add key=\"GeonamesSearchUrl\" value=\"" + url + "/search?q=\"/><add key=\"GeonamesDumpUrl\" value=\"" + url + "/export/dump/\"/>"
                    + "<add key=\"GeocodeUrl\" value=\"" + url + "/maps/api/geocode/xml?sensor=false&amp;address=\"/></appSettings></configuration>");
                // Same application base so the test assembly loads in the new domain, but its own
                // configuration file.
                AppDomain domain = AppDomain.CreateDomain("online", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
                string[] r;
                try
                {
                    r = ((Online)domain.CreateInstanceAndUnwrap(typeof(Online).Assembly.FullName, typeof(Online).FullName)).Run(mDir);
                }
                finally
                {
                    // Unloading in finally removes the domain even when Run throws.
                    AppDomain.Unload(domain);
                }
                Assert.Equal(new[] { "Salzburg Austria", "AT", "13.04", "Innsbruck, Austria", "AT", "47.26" }, new List<string>(r).GetRange(0, 6).ToArray());
                string zip = r[6];
                Assert.Equal(zip, r[7]);
                // Exactly one dump request proves the second getGeonamesZipCached call reused the
                // file from the first.
                Assert.Single(server.Requests.FindAll(q => q.StartsWith("/export/dump/AT.zip")));
                using (ZipArchive z = ZipFile.OpenRead(zip))
                using (StreamReader rd = new StreamReader(z.GetEntry("AT.txt").Open()))
                {
                    Assert.StartsWith("2775220\tInnsbruck", rd.ReadLine());
                }
            }
        }
    }
}
