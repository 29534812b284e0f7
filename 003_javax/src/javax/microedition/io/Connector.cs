/*
 * Turns a connection string into a connection object by testing its prefix in turn: file, http,
 * socket and datagram. Socket and datagram strings are split into host and port here before the
 * connection is built. Any other prefix yields null rather than an error.
 */
using System;

using java.io;
using java.lang;

using javax.microedition.io.file;
using javax.microedition.io.http;
using javax.microedition.io.socket;
using javax.microedition.io.udp;

namespace javax.microedition.io
{
public class Connector
{
    private Connector()
    {
    }
    
    // Constants -----------------------------------------------------
    public const int MODE_EMPTY=0;
	public const int READ = 1;

	public const int WRITE = 2;

	public const int READ_WRITE = 3;
    public const int READ_RANDOM_ACCESS=4;
    // Static --------------------------------------------------------

    public static Connection open(String name)
    {
        return open(name,MODE_EMPTY);
    }

    public static Connection open(String name, int mode)
    {
        return open(name,mode,true);
    }

    public static Connection open(String name, int mode,bool timeouts)
    {
        if(name.StartsWith("file"))
        {
            return new FileConnectionImpl(name);
        }
    // Any name that begins with http, https included, goes to the HTTP implementation.
    if(name.StartsWith("http"))
    {
        return new HttpConnectionImplementation(name,timeouts);
    }
    if(StringEx.startsWith(name,"socket://"))
    {
        name = StringEx.substring(name,9);

        int port = 80;

        int i = StringEx.indexOf(name,":");

        if(i >= 0) // parameter starts with ':'
        {
            port = Convert.ToInt32(StringEx.substring(name,i + 1));
            name = StringEx.substring(name,0,i);
        }

        name = StringEx.trim(name);

        if(StringEx.length(name)==0)
        {
            return new ServerSocketConnectionImplementation(port);
        }

        return new SocketConnectionImplementation(name,port);
    }
    if(System.StringEx.startsWith(name,"datagram://"))
    {
        name = System.StringEx.substring(name,11);

        int idx = StringEx.indexOf(name,":");

        if(idx < 0)
        {
            throw new System.Exception("Connector.open \"datagram://\", address requires a port! \"" + name + "\"!");
        }

        String addr = null;

        if(idx > 0)
        {
            addr = name.Substring(0,idx);
        }

        int port = int.Parse(name.Substring(idx + 1));

        return new UdpDatagramConnection(port, addr);
    }

    return null;
}
}
}
