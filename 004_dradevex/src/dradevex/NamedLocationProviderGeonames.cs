/*
 * Builds a NamedLocation from one tab-separated line. Fields 4 and 5 give latitude and longitude,
 * field 2 the name, and fields 1 and 8 the description "f1 (f8)". A line that is too short throws,
 * and the base class skips it.
 */
namespace dradevex
{
    /// <summary>
    /// This class reads city information from geonames.org
    /// </summary>
    class NamedLocationProviderGeonames : NamedLocationProviderLineBased
    {
        public NamedLocationProviderGeonames(string file) : base(file) {}

        protected override INamedLocation string2namedlocation(string str)
        {
            string[] infos = str.Split('\t');
            Coordinate pos = new Coordinate(infos[4], infos[5]);
            string     name = infos[2];
            string     desc = infos[1] + " (" + infos[8] + ")";
    
            return new NamedLocation(pos, name, desc);
        }
    }
}
