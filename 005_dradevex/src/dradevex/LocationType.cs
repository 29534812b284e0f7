/*
 * Place kinds; the CSV, walt and sqlite readers cast stored integers straight to these values.
 */
namespace dradevex
{
    public enum LocationType
    {
        Undefined = 0,
        City = 1,
        Hill = 2,
        See = 3,
        Mountain = 4,
        SpotHuette = 5,
        Forrest = 6,
        ParkRegion = 7,
        Restaurant = 8,
        InterstingPoint = 9,
        Parking = 10
    }
}
