/*
 * Queries the geonames web service by place name and turns its XML reply into named places. The
 * same class downloads per-country dump archives and keeps them in a local cache directory. The
 * base URLs come from the app settings GeonamesSearchUrl and GeonamesDumpUrl, with built-in
 * defaults.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace dradevex
{
    public class GeonamesSearch : BaseSearch
    {
        public override INamedLocation[] search(string name_to_search)
        {
            // The name is appended directly to the configured prefix, so that setting must end
            // with the query parameter.
            string url = (System.Configuration.ConfigurationManager.AppSettings["GeonamesSearchUrl"] ?? "http://ws.geonames.org/search?q=") + name_to_search;
            Stream str = mWebClient.OpenRead(url);
            return parseResult(str);
        }

        /// <summary>
        /// Reads every geoname element and matches child element names without regard to case.
        /// Entries lacking lat, lng or name are dropped. The description is the name plus the
        /// country name, e.g. "Ulm" with no country name gives "Ulm ".
        /// </summary>
        public static INamedLocation[] parseResult(Stream istr)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(istr);
            XmlNodeList results = doc.GetElementsByTagName("geoname");
            ArrayList list = new ArrayList();
            foreach (XmlNode node in results)
            {
                // all values in XML are optional ....
                String lat = null;
                String lon = null;
                String name = null;
                String addinfo = null;
                String countryCode = null;
                foreach (XmlNode childnode in node.ChildNodes)
                {
                    String na = childnode.Name.ToLower();
                    if (na == "lat")
                        lat = childnode.InnerText;
                    else if (na == "lng")
                        lon = childnode.InnerText;
                    else if (na == "name")
                        name = childnode.InnerText;
                    else if (na == "countryname")
                        addinfo = childnode.InnerText;
                    else if (na == "countrycode")
                        countryCode = childnode.InnerText;
                }

                if (lat != null && lon != null && name != null)
                {
                    NamedLocation l = new NamedLocation(new Coordinate(lat, lon), name, name + ' ' + addinfo);
                    l.mCountryCode = countryCode;
                    list.Add(l);
                }
            }
            // Copies the ArrayList into a typed array holding exactly the kept entries.
            INamedLocation[] ret = new INamedLocation[list.Count];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (INamedLocation)list[i];
            return ret;
        }

        //
        // Downloads the Zipfile from geonames, with postal stuff inside
        // e.g. DE.zip
        // DE.zip contains de.txt but also readme !
        public void getGeonamesZip(String country_code, String destination_file)
        {
            // DownloadFile blocks until the transfer is done and throws on failure.
            mWebClient.DownloadFile((System.Configuration.ConfigurationManager.AppSettings["GeonamesDumpUrl"] ?? "http://download.geonames.org/export/dump/") + country_code + ".zip", destination_file);
        }

        /// <summary>
        /// Returns app_directory\locations\geonames\country_code.zip, creating the directory if
        /// needed. The file is downloaded only when absent; an existing file is reused whatever its
        /// content.
        /// </summary>
        public String getGeonamesZipCached(String country_code, String app_directory)
        {
            if (app_directory == null)
                throw new Exception("No app_directory passed!");

            if (!Directory.Exists(app_directory))
                throw new Exception("app_directory does not exist! " + app_directory);

            String plugin_directory_geonames = Path.Combine(app_directory, "locations\\geonames");

            if (!Directory.Exists(plugin_directory_geonames))
                Directory.CreateDirectory(plugin_directory_geonames);

            String destination_file = Path.Combine(plugin_directory_geonames, country_code + ".zip");

            if (File.Exists(destination_file))
                return destination_file;

            getGeonamesZip(country_code, destination_file);
            return destination_file;
        }

    }
}
