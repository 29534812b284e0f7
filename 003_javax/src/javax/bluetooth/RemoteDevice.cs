/*
 * Declares the Bluetooth remote-device calls so code compiles. Every member, including the static
 * lookup, throws NotImplementedException.
 */
namespace javax.bluetooth
{
    using System;

    using java.lang;

    using javax.microedition.io;

    public class RemoteDevice : ObjectJava
    {
        /// <summary>
        /// Because hashCode and equals both throw, an instance cannot serve as a hash key or be
        /// compared for equality.
        /// </summary>
        public override int hashCode()
        {
            throw new NotImplementedException();
        }

        public override bool equals(ObjectJava obj)
        {
            throw new NotImplementedException();
        }

        public virtual String getFriendlyName(bool alwaysAsk)
        {
            throw new NotImplementedException();
        }

        public virtual String getBluetoothAddress()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The authorization, authentication and encryption calls all throw before touching the
        /// Connection, so none of them ever returns a result flag.
        /// </summary>
        public virtual bool authorize(Connection conn)
        {
            throw new NotImplementedException();
        }

        public virtual bool isAuthenticated()
        {
            throw new NotImplementedException();
        }

        public virtual bool isAuthorized(Connection conn)
        {
            throw new NotImplementedException();
        }

        public virtual bool isTrustedDevice()
        {
            throw new NotImplementedException();
        }

        public virtual bool authenticate()
        {
            throw new NotImplementedException();
        }

        public virtual bool encrypt(Connection conn, bool on)
        {
            throw new NotImplementedException();
        }

        public virtual bool isEncrypted()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The static lookup also throws, so no instance can be obtained through it.
        /// </summary>
        public static RemoteDevice getRemoteDevice(Connection conn)
        {
            throw new NotImplementedException();
        }
    }
}
