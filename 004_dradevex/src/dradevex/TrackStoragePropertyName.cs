/*
 * Wraps a track property name in its own type, so it is passed as a typed key rather than a bare
 * string; one shared instance names the no-height-meters property.
 */
namespace dradevex {
    public class TrackStoragePropertyName {
        public string Name { get; private set; }

        public TrackStoragePropertyName(string propertyName) => Name = propertyName;

        public override string ToString() => "PropertyName: " + Name;

        public static TrackStoragePropertyName PropertyNoHeightMeters = new TrackStoragePropertyName("Prop.NoHeightMeters");
    }
}
