using System;
using System.Linq;
using java.io;
using javax.microedition.io.file;
using System.IO;
using java.lang;
using java.util;
using javax.microedition.io;

namespace android.app
{
    public class ComponentName
    {
        /// <summary>
        /// Fixed package name; every ComponentName reports the same string.
        /// </summary>
        public String getPackageName(){
            return "component";
        }
    }

    public class Activity
    {
        private static String rootDir;
        private static String RootDirectory
        {
            get
            {
                return rootDir;
            }
            set
            {
                rootDir = value;
            }
        }
        private static String getRootDirectory()
        {
            if (RootDirectory == null)
            {
                Enumeration e = FileSystemRegistry.listRoots();
                if (e.hasMoreElements())
                {
                    String root = (String)e.nextElement();
                    if (!root.StartsWith("file://"))
                    {
                        root = "file:///" + root;
                    }
                    RootDirectory = root;
                    if (!RootDirectory.endsWith("/"))
                    {
                        RootDirectory += "/";
                    }
                    RootDirectory += "actfiles/";
                    FileConnection con = (FileConnection)Connector.open(RootDirectory);
                    if (con.exists() == false)
                    {
                        con.mkdir();
                    }
                }
                else
                {
                    throw new RuntimeException("Kein Rootdirectory gefunden!");
                }
            }
            return RootDirectory;
        }
        /// <summary>
        /// Joins the cached folder URL and the name with no separator, so filename must be a bare
        /// name; an empty name yields the folder URL itself, which fileList relies on.
        /// </summary>
        private static String getFullPathName(String filename)
        {
            return getRootDirectory() + filename;
        }
        public ComponentName getComponentName()
        {
            return new ComponentName();
        }
        public void deleteAll()
        {
            try
            {
                String actdir = getRootDirectory();
                if (actdir.StartsWith("file:////"))
                {
                    actdir = actdir.Substring(8);
                }
                else
                {
                    
                    actdir = actdir.Substring(7);
                }
                // Deletes every file directly in the folder whose path does not contain "A0001";
                // GetFiles lists only top-level files, so subfolders are left alone.
                System.Linq.Enumerable.ToList(
                    System.Linq.Enumerable.Where(
                    System.IO.Directory.GetFiles(actdir), file => file.IndexOf("A0001") < 0)
                )
                        .ForEach(f => System.IO.File.Delete(f));
                // Clears the cache so the next file call runs the root lookup again and recreates
                // actfiles/ if needed.
                RootDirectory = null;
            }
            catch (System.Exception ex)
            {
                // Any failure, including a missing root, is only written to the console and not
                // rethrown.
                System.Console.WriteLine("aaa: "+ex);
            }
        }
        public void deleteFile(String filename)
        {
            try
            {
                // Reassigned so the error messages after this point name the full URL rather than
                // the bare name.
                filename = getFullPathName(filename);
                FileConnection con = (FileConnection)Connector.open(filename);
                if (con != null)
                {
                    con.delete();
                    con.close();
                }
                else
                {
                    throw new RuntimeException("Deleting file \"" + filename + "\" failed!");
                }
            }
            catch (System.Exception ex)
            {
                // Wraps every failure, including the null-connection case above, in a new
                // RuntimeException whose message appends the inner message.
                throw new RuntimeException("Deleting file \"" + filename + "\" failed! " + ex.getMessage());
            }
        }
        public String[] fileList()
        {
            // Returned empty when opening or listing fails, because the catch below swallows every
            // exception, including the one thrown for a null connection.
            String[] r = new String[0];
            try
            {
                FileConnection con = (FileConnection)Connector.open(getFullPathName(""));
                if (con != null)
                {
                    // Entries are gathered in a Vector first because the enumeration's length is
                    // only known once it is exhausted.
                    Vector v = new Vector();
                    Enumeration en = con.list();
                    while (en.hasMoreElements())
                    {
                        v.addElement((String)en.nextElement());
                    }
                    r = new String[v.size()];
                    for (int i = 0; i < r.Length; ++i)
                    {
                        r[i] = (String)v.elementAt(i);
                    }
                }else{
                    throw new RuntimeException("Opening file \"" + getFullPathName("") + "\" failed!");
                }
            }
            catch (System.Exception)
            {
            }
            return r;
        }
        public InputStream openFileInput(String filename)
        {
            // Exceptions from Connector.open propagate; null is returned only when open itself
            // yields null.
            FileConnection con = (FileConnection)Connector.open(getFullPathName(filename)); 
            if (con != null)
            {
                return con.openInputStream();
            }else{
                return null;
            }
        }
        /// <summary>
        /// mode is not read; the stream comes straight from the file's FileConnection.
        /// </summary>
        public OutputStream openFileOutput(String filename, int mode)
        {
            FileConnection con = (FileConnection)Connector.open(getFullPathName(filename));
            if (con != null)
            {
                return con.openOutputStream();
            }
            else
            {
                return null;
            }
        }
    }
}
