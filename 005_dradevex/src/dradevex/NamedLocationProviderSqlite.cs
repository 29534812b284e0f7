/*
 * Reads named places from a sqlite file through the SqliteHelper base. reset and setFilter each
 * issue a SELECT on the Locations table, and moveNext turns the current row of readerFind into a
 * NamedLocation. The coordinate column holds Base64 text that decodes to ASCII "lat;lon". When the
 * file carries contentid and remotekeynr properties, that text is first passed through the license
 * key.
 */
using System;
using System.Text;
using System.Data.SQLite;

namespace dradevex
{
    public class NamedLocationProviderSqlite : SqliteHelper, INamedLocationFilter
    {
        private LicenseKey licenseKey;

        public NamedLocationProviderSqlite(string file)
            : base(file)
        {
            // Runs the unfiltered query at once, so moveNext works without a prior reset.
            reset();

            string contentid = getProperty("contentid");
            string remotekeynr = getProperty("remotekeynr");
            if (contentid != null && remotekeynr != null)
            {
                licenseKey = new LicenseKey(contentid, "0000000000000000000000000000000000000000", Convert.ToInt32(remotekeynr));
            }
        }

        static string SelectStatement = "SELECT name,loc, description, infourl, locationtype, country FROM Locations";

        public void reset()
        {
            this.executeSql(SelectStatement);
        }

        public INamedLocation moveNext()
        {
            if (this.readerFind == null)
                return null;
            if (!this.readerFind.Read())
                return null;

            string name = this.readerFind[0] as string;
            string locationData = this.readerFind[1] as string;
            string description = this.readerFind[2] as string;
            string infoUrl = this.readerFind[3] as string;
            // A NULL column gives a null string, which Convert.ToInt32 turns into 0, that is,
            // Undefined.
            int locationType = Convert.ToInt32(this.readerFind[4] as string);

            byte[] data = Convert.FromBase64String(locationData);
            // The return value isn't used, so only changes made to data itself reach the parsing
            // below.
            if (licenseKey != null)
                licenseKey.encryptSealLight(data);

            string locationString = Encoding.ASCII.GetString(data);
            string[] locArr = locationString.Split(';');
            Coordinate coord = new Coordinate(locArr[0], locArr[1]);

            NamedLocation nloc = new NamedLocation(coord, name, description, (LocationType)locationType);
            nloc.mInfoUrl = infoUrl;

            return nloc;
        }

        public void setFilter(string name_part, bool contains)
        {
            name_part = normalizeString(name_part);
            // Doubling single quotes keeps the name inside the SQL string literal, e.g. a'b
            // becomes a''b.
            if (name_part != null)
                name_part = name_part.Replace("'", "''");

            // contains selects LIKE '%x%' and otherwise LIKE 'x%', e.g. "St" gives WHERE name LIKE
            // 'St%'.
            if (contains)
                this.executeSql(string.Format(SelectStatement + " WHERE name LIKE '%{0}%'", name_part));
            else
                this.executeSql(string.Format(SelectStatement + " WHERE name LIKE '{0}%'", name_part));
        }

        /// <summary>
        /// Always reports that encryption and a license are required, whether or not a key was
        /// built.
        /// </summary>
        public NamedLocationProviderProperties getProperties()
        {
            NamedLocationProviderProperties props = new NamedLocationProviderProperties();
            props.RequiresEncryption = true;
            props.RequiresLicense = true;
            return props;
        }

        public static string getPluginDescription()
        {
            return "Sqlite Datenbank";
        }

        public static string[] getPluginFileExtentions()
        {
            string[] arr = new string[1] {
                "db"
            };
            return arr;
        }
    }
}
