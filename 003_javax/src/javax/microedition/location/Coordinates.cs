/*
 * Empty location types, plus a Criteria class that holds only the POWER_USAGE_HIGH constant.
 */
namespace javax.microedition.location
{
    public class Coordinates : java.lang.ObjectJava
    {
    }

    public class QualifiedCoordinates : Coordinates
    {
    }

    public class Criteria : java.lang.ObjectJava
    {
        public const int POWER_USAGE_HIGH = 1;
    }
}
