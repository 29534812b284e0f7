using System;

using java.io;
using java.lang;
using java.util;

using javax.microedition.io;

namespace javax.wireless.messaging
{
public class MessageConnectionImpl{

	/** String identifying binary type. */
	public const String BINARY_MESSAGE = "binarymessage";

	/** String identifying text type. */
	public const String TEXT_MESSAGE = "textmessage";

	//empty constructor for Emulator
	public MessageConnectionImpl(){}
    
}
}
