/*
 * Reads and writes strings and 32-bit integers on a stream in big-endian form. A string is a
 * two-byte length followed by that many UTF-8 bytes; an integer is four bytes, most significant
 * first. Each read method mirrors its write method.
 */
using System;
using System.Text;

using System.IO;



namespace dradevex
{
    public class DataStreamHelper
    {
        static UTF8Encoding mUTF8Encoding = new UTF8Encoding(true);

        public static String readUTF(Stream fs)
        {
            int a = fs.ReadByte();
            int b = fs.ReadByte();

            // The high byte comes first, so bytes 0x01 0x02 give a length of 258.
            int len = a * 256 + b;

            byte[] bytes = new byte[len];
            fs.Read(bytes, 0, bytes.Length);

            return mUTF8Encoding.GetString(bytes);
        }

        public static void writeUTF(Stream fs, String str)
        {
            byte[] bytes = mUTF8Encoding.GetBytes(str);

            int len = bytes.Length;

            int a = len & 0xff;
            int b = (len >> 8) & 0xff;

            // Writes the high byte before the low byte, matching the order readUTF expects.
            fs.WriteByte((byte)b);
            fs.WriteByte((byte)a);

            fs.Write(bytes, 0, bytes.Length);
        }

        public static void writeInt(Stream fs, int val)
        {

            uint a = (uint)(val & 0xff);
            uint b = (uint)((val >> 8) & 0xff);
            uint c = (uint)((val >> 16) & 0xff);
            uint d = (uint)((val >> 24) & 0xff);

            fs.WriteByte((byte)d);
            fs.WriteByte((byte)c);
            fs.WriteByte((byte)b);
            fs.WriteByte((byte)a);
        }

        public static int readInt(Stream fs)
        {
            int a = fs.ReadByte();
            int b = fs.ReadByte();
            int c = fs.ReadByte();
            int d = fs.ReadByte();

            // Bytes 0x00 0x00 0x01 0x02 give 258.
            return (a << 24) + (b << 16) + (c << 8) + d;
        }

    }
}
