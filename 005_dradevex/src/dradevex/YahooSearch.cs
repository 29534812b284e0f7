/*
 * Looks up addresses with a geocoding web service and turns its XML answer into named places.
 * search appends the query, with spaces escaped, to the GeocodeUrl app setting or the built-in
 * URL. parseResult takes each result's formatted address as name and description, its geometry
 * location as coordinate, and its country component's short name as country code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace dradevex
{
    /**
     * Adresssuche mit der Google API
     */
    public class YahooSearch : BaseSearch
    {
        private static string GEOCODE_URL =  "http://maps.googleapis.com/maps/api/geocode/xml?sensor=false&address=";

        public override INamedLocation[] search(string name_to_search) {
            string url = (System.Configuration.ConfigurationManager.AppSettings["GeocodeUrl"] ?? GEOCODE_URL) + encodeString(name_to_search);
            Stream str = mWebClient.OpenRead(url);
            return parseResult(str);
        }

        /// <summary>
        /// Null-safe InnerText, so a missing optional element becomes null instead of throwing.
        /// </summary>
        private static string node2Str(System.Xml.XmlNode node) {
            if (node != null)
                return node.InnerText;
            return null;
        }
        
        /// <summary>
        /// Checks every type child without regard to case, since a component can carry several
        /// types, such as country and political.
        /// </summary>
        private static bool isAddressComponentType(XmlElement addressComponent,string type) {
            XmlNodeList nl = addressComponent.SelectNodes("type");
            foreach(XmlElement el in nl)
                if(el.InnerText.ToLower() == type.ToLower())
                    return true;
            return false;
        }
        
        /*
<GeocodeResponse>
  <status>OK</status>
  <result>
    <type>country</type>
    <formatted_address>Germany</formatted_address>
    <address_component>
      <long_name>Germany</long_name>
      <short_name>DE</short_name>
      <type>country</type>
      <type>political</type>
    </address_component>
    <geometry>
      <bounds>
        <southwest>
          <lat>47.2701112</lat>
          <lng>5.8662511</lng>
        </southwest>
        <northeast>
          <lat>55.0572170</lat>
          <lng>15.0418960</lng>
        </northeast>
      </bounds>
      <location>
        <lat>51.1638175</lat>
        <lng>10.4478313</lng>
      </location>
      <location_type>APPROXIMATE</location_type>
      <viewport>
        <southwest>
          <lat>47.2701112</lat>
          <lng>5.8662511</lng>
        </southwest>
        <northeast>
          <lat>55.0572170</lat>
          <lng>15.0418960</lng>
        </northeast>
      </viewport>
    </geometry>
  </result>
 
         */

        public static INamedLocation[] parseResult(Stream istr) {
            XmlDocument doc = new XmlDocument();
            doc.Load(istr);

            // GetElementsByTagName finds result elements at any depth, not only directly under the
            // root.
            XmlNodeList results = doc.GetElementsByTagName("result");

            var ret = new List<INamedLocation>();

            foreach (XmlNode node in results) {
                String lat = null;
                String lon = null;
                String name = null;
                String countryCode = null;

                // formatted_address gives the full readable address, e.g. "Germany" in the sample
                // above.
                name = node2Str(node.SelectSingleNode("formatted_address"));

                XmlNode geometry = node.SelectSingleNode("geometry/location");
                // A result without geometry/location is skipped entirely, country code included.
                if (geometry != null) {
                    lat = node2Str(geometry.SelectSingleNode("lat"));
                    lon = node2Str(geometry.SelectSingleNode("lng"));

                    foreach (XmlElement addressComponent in node.SelectNodes("address_component")) {
                        string shortName = node2Str(addressComponent.SelectSingleNode("short_name"));
                        string longName = node2Str(addressComponent.SelectSingleNode("long_name"));
                        // When several components are tagged country, the last one wins.
                        if (isAddressComponentType(addressComponent, "country"))
                            countryCode = shortName;
                        if (isAddressComponentType(addressComponent, "administrative_area_level_1"))
                        {
                            // State..
                        }
                                
                        
                        /*
                            <address_component>
                                <long_name>Bezirk Schwaben</long_name>
                                <short_name>Regierungsbezirk Schwaben</short_name>
                                <type>administrative_area_level_1</type>
                                <type>political</type>
                            </address_component>
                         */
                    }

                    // lat and lng must both be present and the address must be non-empty; the
                    // strings go to the Coordinate(string, string) constructor as they are.
                    if (lat != null && lon != null && !String.IsNullOrEmpty(name)) {
                        var loc = new NamedLocation(new Coordinate(lat, lon), name, name);
                        loc.mCountryCode = countryCode;
                        ret.Add(loc);
                    }
                }
            }
            return ret.Distinct().ToArray();
        }
    }
}
