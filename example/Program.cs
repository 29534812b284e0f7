// Example: the library used the way another program uses it. It reads a track in any format the
// track storage knows (dradevex.Track: GPX, KML, OVL, CSV, NMEA, TRK), measures it, and looks up
// the places of a location file (005's providers, "name,lat,lon" lines) that lie near the track,
// optionally only those whose name contains a given part.
using System;
using dradevex;

class Example
{
    static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: Example.exe <track file> <places.csv> [name part]");
            return;
        }
        Track track = new Track();
        track.load(args[0]);
        var points = new System.Collections.Generic.List<TrackPoint>();
        for (int i = 0; i < track.getTrackPointCount(); i++)
            if (!track.getTrackPoint(i).isNewSegment())
                points.Add(track.getTrackPoint(i));
        double length = 0;
        for (int i = 1; i < points.Count; i++)
            length += points[i - 1].distance(points[i]);
        Console.WriteLine("{0}: {1} points, {2:0.0} km", args[0], points.Count, length / 1000);

        INamedLocationFilter places = NamedLocationProviderFilterAdapter.getFilteredLocations(
            new NamedLocationProviderCsv(args[1]), args.Length > 2 ? args[2] : null, true);
        for (INamedLocation place = places.moveNext(); place != null; place = places.moveNext())
        {
            double nearest = double.MaxValue;
            foreach (TrackPoint point in points)
                nearest = Math.Min(nearest, point.distance(place.getCoordinate()));
            if (nearest < 2000)
                Console.WriteLine("  near {0} ({1:0} m from the track)", place.getName(), nearest);
        }
    }
}
