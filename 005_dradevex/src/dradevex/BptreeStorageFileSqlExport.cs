/*
 * Writes named places as text lines to a file that is opened at construction. Each
 * addRecord(INamedLocation) raises the pre-process event, builds an id from the source name and
 * the coordinate, and writes eleven double-quoted fields separated by semicolons. The source name
 * given to the constructor must be non-empty, or every record throws. The byte-record and
 * content-info calls throw, so only the INamedLocationStorage side can be used, and Dispose must
 * be called to flush and close the writer.
 */
using System;
using System.Text;

namespace dradevex
{
    public class BptreeStorageFileSqlExport : IBptreeStorage, INamedLocationStorage
    {
        private System.IO.StreamWriter sw;
        private string fileName;

        private string quelle;

        public event BptreeDatabase.DelPraeprocessRecord PraeProcessRecordEven;

        public BptreeStorageFileSqlExport(String quelle, String file)
        {
            this.quelle = quelle;
            fileName = file;
            // The writer creates or overwrites the file at once and stays open until Dispose.
            sw = new System.IO.StreamWriter(file);
        }

        private String getSource()
        {
            if (this.quelle == null || quelle == "")
                throw new System.Exception("Property Quelle is missing!");
            return quelle;
        }

        public virtual void addRecord(string key, byte[] data)
        {
            throw new System.Exception("Not Supported!");
        }

        #region sql creation

        /// <summary>
        /// A null value is written as an empty quoted field; the value itself is written as it is,
        /// which is why name and description go through replaceIllegalChars first.
        /// </summary>
        private void writeValue(System.IO.StreamWriter sw, String value)
        {
            if (value == null)
                value = "";

            sw.Write("\"");
            sw.Write(value);
            sw.Write("\"");
        }

        /// <summary>
        /// Maps a type to its export word; Undefined and any value not listed here give an empty
        /// string.
        /// </summary>
        private String type2str(LocationType type)
        {
            switch (type)
            {
                case LocationType.City:
                    return "city";
                case LocationType.Hill:
                    return "hill";
                case LocationType.See:
                    return "see";
                case LocationType.Mountain:
                    return "mountain";
                case LocationType.SpotHuette:
                    return "hut";
                case LocationType.Forrest:
                    return "forrest";
                case LocationType.ParkRegion:
                    return "region";
                case LocationType.Restaurant:
                    return "restaurant";
                case LocationType.InterstingPoint:
                    return "landmark";
                case LocationType.Parking:
                    return "parking";
            }
            return "";
        }

        private String replaceIllegalChars(String str)
        {
            str = str.Replace("\"", " ");
            return str;
        }

        #endregion

        #region INamedLocationStorage Members

        public virtual void addRecord(INamedLocation loc)
        {
            if (this.PraeProcessRecordEven != null) {
                // Subscribers get the place name and a null second argument before anything is
                // written.
                PraeProcessRecordEven(loc.getName(), null);
            }

            String src = getSource();
            String id = createId(src, loc.getCoordinate());

            String name = replaceIllegalChars(loc.getName());
            String desc = replaceIllegalChars(loc.getDescription());

            String type = type2str(loc.getLocationType());

            String country = loc.getCountryCode();
            // ToString follows the current culture, so a decimal comma is turned into a point,
            // e.g. 48,4 becomes 48.4.
            String lat = loc.getCoordinate().getLatitude().ToString().Replace(",", ".");
            String lon = loc.getCoordinate().getLongitude().ToString().Replace(",", ".");
            String flat = "0";
            String flon = "0";
            String info = loc.getInfoUrl();

            writeValue(sw, id); sw.Write(";");
            writeValue(sw, src); sw.Write(";");
            writeValue(sw, name); sw.Write(";");
            writeValue(sw, desc); sw.Write(";");
            writeValue(sw, type); sw.Write(";");
            writeValue(sw, country); sw.Write(";");
            writeValue(sw, lat); sw.Write(";");
            writeValue(sw, lon); sw.Write(";");
            writeValue(sw, flat); sw.Write(";");
            writeValue(sw, flon); sw.Write(";");
            writeValue(sw, info);
            sw.WriteLine("");
        }

        /// <summary>
        /// Builds prefix + latitude + "_" + longitude, each scaled by 100000 and truncated to int.
        /// Zeros are padded so latitude has two integer digits and longitude three. Example: prefix
        /// "gn", lat 47.5 and lon 8.25 give "gn4750000_00825000".
        /// </summary>
        private static string createId(string praefix, Coordinate pos)
        {
            StringBuilder buffer = new StringBuilder();

            int FACTOR = 100000;
            double latDouble = pos.getLatitude();
            double lonDouble = pos.getLongitude();
            String nullen1 = "";
            String nullen2 = "";
            if (latDouble < 10d)
                nullen1 = "0";

            if (lonDouble < 10d)
                nullen2 = "00";
            else if (lonDouble < 100d)
                nullen2 = "0";

            buffer.Append(praefix);
            buffer.Append(nullen1);
            buffer.Append(((int)(latDouble * FACTOR)).ToString());
            buffer.Append("_");
            buffer.Append(nullen2);
            buffer.Append(((int)(lonDouble * FACTOR)).ToString());
            return buffer.ToString();
        }

        #endregion

        #region IBptreeStorage Members

        public void setContentInfo(string contentid, int remoteKeynr)
        {
            throw new System.Exception("Not Implemented!");
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closing the writer flushes buffered lines; records added without a later Dispose may
        /// never reach the file.
        /// </summary>
        public void Dispose()
        {
            sw.Dispose();
        }

        #endregion
    }
}
