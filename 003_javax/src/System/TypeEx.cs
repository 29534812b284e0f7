/*
 * Adds Java-style getName and resource loading to Type. Resources are read from a res folder
 * beside the assembly, which is found once and cached in baseFolder.
 */
namespace System
{
    public static class TypeEx
    {
        private static string baseFolder;

        public static bool LargeIcons { get; set; }

        public static string getName(this Type t)
        {
            return t.Name;
        }

        public static java.io.InputStream getResourceAsStream(this Type t, string name)
        {
            if (baseFolder == null)
            {
                string appFolder = System.IO.Path.GetDirectoryName(typeof(TypeEx).Assembly.Location);
                baseFolder = System.IO.Path.Combine(appFolder, "res");
            }

            // For example, /img/a.png becomes img\a.png under res. Without stripping, the leading
            // backslash would make Path.Combine treat the name as rooted and drop res.
            if (name.StartsWith("/"))
            {
                name = name.Substring(1);
            }

            string path = System.IO.Path.Combine(baseFolder, name.Replace('/', '\\'));
            return new java.io.InputStream(new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read));
        }
    }
}
