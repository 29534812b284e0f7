/*
 * Placeholder agent that offers only the GIAC constant.
 */
namespace javax.bluetooth
{
    public class DiscoveryAgent : java.lang.ObjectJava
    {
        public const int GIAC = 1;

        public DiscoveryAgent()
        {
        }
    }
}
