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
        public abstract Message newMessage(String type, String address);

        public abstract Message newMessage(String type);

        public abstract Message receive();

        public abstract void send(Message msg);

        public abstract void setMessageListener(MessageListener listener);

        public abstract int numberOfSegments(Message msg);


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
