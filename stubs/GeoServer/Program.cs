/*
 * Stand-in for the web services that 005's GeonamesSearch and YahooSearch call: the geonames search
 * (ws.geonames.org/search?q=), the geonames country dumps (download.geonames.org/export/dump/<CC>.zip)
 * and Google's geocoding XML (maps.googleapis.com/maps/api/geocode/xml?...&address=).
 * Serves on 127.0.0.1:<port> from a data folder of geonames dump files <CC>.txt (tab-separated:
 * id, name, asciiname, alternatenames, lat, lng, feature class, feature code, country code, ...) and
 * countryInfo.txt (tab-separated: ISO code, ISO3, number, fips, country name; '#' lines skipped):
 *   /search?q=<name>                          <geonames> with one <geoname> per location whose name holds <name>
 *   /maps/api/geocode/xml?address=<name>      <GeocodeResponse> with one <result> per such location
 *   /export/dump/<CC>.zip                     a zip holding <CC>.txt and readme.txt; 404 if there is no <CC>.txt
 *   mono GeoServer.exe <port> <data dir>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace GeoServer
{
    public class GeoServer : StandIn.HttpStandIn
    {
        private readonly string mDataDir;

        /// <summary>Requests served so far (path and query).</summary>
        public readonly List<string> Requests = new List<string>();

        public GeoServer(int port, string dataDir)
        {
            mDataDir = Path.GetFullPath(dataDir);
            listen("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: GeoServer.exe <port> <data dir>");
                return;
            }
            new GeoServer(int.Parse(args[0]), args[1]);
            Console.WriteLine("GeoServer: http://127.0.0.1:" + args[0] + "/ over " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void handle(HttpListenerContext ctx)
        {
            HttpListenerResponse resp = ctx.Response;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
                byte[] body;
                if (path == "/search")
                {
                    // Only q is read here. Parameters such as maxRows are ignored and every match
                    // from every dump file is returned, whereas the geonames search caps results
                    // at 100 rows by default.
                    body = search(ctx.Request.QueryString["q"], false);
                }
                else if (path == "/maps/api/geocode/xml")
                {
                    body = search(ctx.Request.QueryString["address"], true);
                }
                else if (path.StartsWith("/export/dump/") && path.EndsWith(".zip") && File.Exists(dumpFile(path.Substring(13, path.Length - 17))))
                {
                    body = zip(path.Substring(13, path.Length - 17));
                    resp.ContentType = "application/zip";
                }
                else
                {
                    resp.StatusCode = 404;
                    body = Encoding.UTF8.GetBytes("not found");
                }
                resp.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                resp.StatusCode = 500;
                Console.WriteLine("GeoServer: " + e);
            }
            resp.Close();
        }

        private string dumpFile(string cc)
        {
            return Path.Combine(mDataDir, Path.GetFileName(cc) + ".txt");
        }

        private byte[] zip(string cc)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive z = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                using (Stream s = z.CreateEntry(cc + ".txt").Open())
                {
                    byte[] data = File.ReadAllBytes(dumpFile(cc));
                    s.Write(data, 0, data.Length);
                }
                using (StreamWriter w = new StreamWriter(z.CreateEntry("readme.txt").Open()))
                {
                    w.WriteLine("geonames dump of " + cc + " (stand-in)");
                }
            }
            return ms.ToArray();
        }

        private Dictionary<string, string> countries()
        {
            Dictionary<string, string> names = new Dictionary<string, string>();
            string file = Path.Combine(mDataDir, "countryInfo.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] c = line.Split('\t');
                    if (!line.StartsWith("#") && c.Length > 4) names[c[0]] = c[4];
                }
            }
            return names;
        }

        private byte[] search(string name, bool geocode)
        {
            Dictionary<string, string> countryNames = countries();
            StringBuilder sb = new StringBuilder();
            int count = 0;
            foreach (string file in Directory.GetFiles(mDataDir, "*.txt"))
            {
                if (Path.GetFileName(file) == "countryInfo.txt") continue;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] c = line.Split('\t');
                    // Matches the query only as a case-insensitive substring of the name column.
                    // The geonames search also looks at other fields such as alternate names.
                    if (c.Length < 9 || name == null || c[1].IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    count++;
                    string country;
                    if (!countryNames.TryGetValue(c[8], out country)) country = c[8];
                    if (geocode)
                    {
                        sb.Append("<result><type>locality</type><formatted_address>").Append(x(c[1] + ", " + country)).Append("</formatted_address>")
                          .Append("<address_component><long_name>").Append(x(c[1])).Append("</long_name><short_name>").Append(x(c[1])).Append("</short_name><type>locality</type></address_component>")
                          .Append("<address_component><long_name>").Append(x(country)).Append("</long_name><short_name>").Append(x(c[8])).Append("</short_name><type>country</type><type>political</type></address_component>")
                          .Append("<geometry><location><lat>").Append(x(c[4])).Append("</lat><lng>").Append(x(c[5])).Append("</lng></location></geometry></result>");
                    }
                    else
                    {
                        sb.Append("<geoname><name>").Append(x(c[1])).Append("</name><lat>").Append(x(c[4])).Append("</lat><lng>").Append(x(c[5]))
                          .Append("</lng><geonameId>").Append(x(c[0])).Append("</geonameId><countryCode>").Append(x(c[8])).Append("</countryCode><countryName>")
                          .Append(x(country)).Append("</countryName><fcl>").Append(x(c[6])).Append("</fcl><fcode>").Append(x(c[7])).Append("</fcode></geoname>");
                    }
                }
            }
            string xml = geocode
                ? "<GeocodeResponse><status>" + (count > 0 ? "OK" : "ZERO_RESULTS") + "</status>" + sb + "</GeocodeResponse>"
                : "<geonames style=\"MEDIUM\"><totalResultsCount>" + count + "</totalResultsCount>" + sb + "</geonames>";
            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + xml);
        }

        private static string x(string s)
        {
            return SecurityElement.Escape(s);
        }
    }
}
