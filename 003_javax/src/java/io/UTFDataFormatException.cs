/*
 * IOException subtype with no members of its own.
 */
namespace java.io
{
    public class UTFDataFormatException : java.io.IOException
    {
    }
}
