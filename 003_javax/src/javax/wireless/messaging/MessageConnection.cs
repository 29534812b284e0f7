using System;

using java.io;
using java.lang;
using java.util;

using javax.microedition.io;

namespace javax.wireless.messaging
{
    //-------------------------------------------------------------------------

    /// <summary>
    /// Connection for sending and receiving messages.
    /// </summary>
    public abstract class MessageConnection : Connection
    {
        public abstract Message newMessage(String p0, String p1);

        public abstract Message newMessage(String p0);

        public abstract Message receive();

        public abstract void send(Message p0);

        public abstract void setMessageListener(MessageListener p0);

        public abstract int numberOfSegments(Message p0);


        public abstract new void close();

        /// <summary>
        /// String identifying binary type.
        /// </summary>
        public const String BINARY_MESSAGE = "binarymessage";

        /// <summary>
        /// String identifying text type.
        /// </summary>
        public const String TEXT_MESSAGE = "textmessage";
    }
}
