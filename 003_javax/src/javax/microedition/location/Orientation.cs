namespace javax.microedition.location
{
    using java.lang;

    /**
     * Simulated javax.microedition.location.Orientation.
     */
    public class Orientation : ObjectJava
    {
    }
}
