/*
 * Presents the process's current directory, written as a file URL, as the only file-system root,
 * and strips file URL prefixes from paths.
 */
namespace javax.microedition.io.file 
{
    using System;
    using System.IO;

    public class FileSystemRegistry
    {
        public static java.util.Enumeration listRoots()
        {
            return new PathEnumerator(new string[] { DefaultRoot });
        }

        public static String GetRoot()
        {
            return DefaultRoot;
        }

        public static String RemoveFileUrlPraefix(String fileUrl)
        {
            if (fileUrl.StartsWith("file://"))
            {
                fileUrl = fileUrl.Substring(7);
            }
            if (fileUrl.StartsWith("file:/"))
            {
                fileUrl = fileUrl.Substring(6);
            }

            return fileUrl;
        }

        /// <summary>
        /// Read once at type initialization, so later changes to the working directory are not
        /// picked up.
        /// </summary>
        public static String DefaultRoot = "file:///" + System.IO.Directory.GetCurrentDirectory();
    }
}
