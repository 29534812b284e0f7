/*
 * Writes the whole buffer of a memory stream, whatever its position, to a file, replacing any
 * existing file.
 */
using System.IO;

namespace dradevex
{
    public class XZipTileContainer
    {
        public static void memStream2File(MemoryStream dataStream, string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                dataStream.WriteTo(fs);
            }
        }
    }
}
