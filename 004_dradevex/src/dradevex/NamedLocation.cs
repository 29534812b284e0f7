/*
 * Pairs a Coordinate with a name and a description behind a read-only interface. The class also
 * exposes public fields, which the parameterless constructor leaves null.
 */
namespace dradevex
{
    /// <summary>
    /// An interface that allows to access a named GPS location.
    /// </summary>
    public interface INamedLocation
    {
        Coordinate getCoordinate();

        string getName();
        string getDescription();
    }

    /// <summary>
    /// An implementation of INamedLocation.
    /// </summary>
    public class NamedLocation : INamedLocation
    {
        public NamedLocation() {}

        public NamedLocation(Coordinate pos, string name, string desc)
        {
            mLocation = pos;
            mName = name;
            mDescription = desc;
        }

        public Coordinate getCoordinate() { return mLocation; }
        public string     getName() { return mName; }
        public string     getDescription() { return mDescription; }

        public Coordinate mLocation;
        public string     mName;
        public string     mDescription;
       
        public override string ToString()
        {
            // Gives, for example, "desc (48.2/16.37)". mLocation must be set, or this throws.
            return mDescription + " " + mLocation.ToString();
        }
    }
}
