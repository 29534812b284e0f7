/*
 * Empty Bluetooth UUID type that adds nothing to ObjectJava.
 */
using java.lang;

namespace javax.bluetooth
{
	public class UUID: ObjectJava
	{
	}

}
