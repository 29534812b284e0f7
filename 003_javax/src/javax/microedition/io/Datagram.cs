/*
 * Holds an address string and a caller-supplied byte buffer with its offset and length. setData
 * keeps a reference to the array, so later writes by the caller show through getData.
 */
using System;

using java.lang;

namespace javax.microedition.io
{
public class Datagram
{
    private String mAddress;

    private byte[] mData;

    private int mDataLength;

    private int mOffset;

    public String getAddress()
    {
        return mAddress;
    }

    public byte[] getData()
    {
        return mData;
    }

    public int getLength()
    {
        return mDataLength;
    }

    public int getOffset()
    {
        return mOffset;
    }

    /// <summary>
    /// Offset, length, data and address are left as they were.
    /// </summary>
    public void reset()
    {
    }

    /// <summary>
    /// Copies only the address string from the other datagram.
    /// </summary>
    public void setAddress(Datagram reference)
    {
        mAddress = reference.getAddress();
    }

    public void setAddress(String addr)
    {
        mAddress = addr;
    }

    public void setData(byte[] buffer, int offset, int len)
    {
        this.mData = buffer;
        this.mOffset = offset;
        this.mDataLength = len;
    }

    public void setLength(int len)
    {
        this.mDataLength = len;
    }
}
}
