/*
 * Resolves the application's working and install folders, and converts paths to and from a
 * portable form that starts with "@apemap.pc.working@". Working.Dir and Install.Dir are fetched
 * again on every read. TrackDir and MapsDir are cached in static fields after the settings are
 * first read, and fall back to a "Tracks" or "Maps" subfolder that is created on demand. reset()
 * clears that cache.
 */
using System;
using System.IO;

namespace dradevex
{
    public static class ApemapDirectories
    {
        public static void reset()
        {
            ApemapDirectories.Pc.Working.reset();
        }

        public static string makeAbsolute(string path)
        {
            if (path.StartsWith("@"))
            {
                // The search starts at index 1 so the leading @ is not found again.
                int p = path.IndexOf('@', 1);
                if (p > 0)
                {
                    string target = path.Substring(1, p-1);
                    string prefix = ""; 
                    string suffix = path.Substring(p+1);

                    if (target == "apemap.pc.working")
                    {
                        prefix = ApemapDirectories.Pc.Working.Dir;
                    }
                    else
                    {
                        // Any other variable name throws, so only the working-directory variable
                        // resolves.
                        throw new Exception("Unkown PathVariable \"" + target + "\"!");
                    }
                        
                    return prefix + suffix;
                }

            }

            return path;
        }
        public static string makeRelativ(string path)
        {
            if (path.StartsWith("@"))
            {
                return path;
            }

            string prefix = ApemapDirectories.Pc.Working.Dir.ToLower();

            if (path.ToLower().StartsWith(prefix))
            {
                path = path.Substring(prefix.Length);
                
                return "@apemap.pc.working@"+path;
            }

            return path;
        }
        /// <summary>
        /// Creates the folder when missing and returns the same path, so getters can create and
        /// return in one expression.
        /// </summary>
        private static string requestCreate(string dir)
        {
            if(!Directory.Exists(dir))
            {
                 Directory.CreateDirectory(dir);
            }
            return dir;
        }

        public static class Pc
        {

            public static class Working 
            {
                static string mMapDir;
                static string mTrackDir;

                public static void reset()
                {
                    mMapDir = null;
                    mTrackDir = null;
                }

                public static string Dir
                {
                    get
                    {
                        return Properties.inst().getAppDirectory();
                    }
                }
                public static string TrackDir
                {
                    get
                    {
                        if (mTrackDir == null)
                        {
                            mTrackDir = Properties.inst().getString("settings", "trackdir");

                            // The configured folder is used as given. Only an empty or missing
                            // setting falls back to the created Tracks folder, and later setting
                            // changes take effect only after reset().
                            if (mTrackDir == "" || mTrackDir == null)
                            {
                                mTrackDir = requestCreate(Path.Combine(Dir, "Tracks"));
                            }
                        }
                        return mTrackDir;
                    }
                }

                /// <summary>
                /// Returns the stored last folder only if it exists. Any exception from the check
                /// is swallowed, and TrackDir is used instead.
                /// </summary>
                public static string LastTrackDir
                {
                    get
                    {
                        string dir = Properties.inst().getString("settings", "lasttrackdir");

                        try
                        {
                            if (Directory.Exists(dir))
                            {
                                return dir;
                            }
                        }
                        catch (Exception) { }

                        return TrackDir;

                    }
                    set
                    {
                        Properties.inst().setString("settings", "lasttrackdir", value);
                    }
                }

                /// <summary>
                /// Unlike TrackDir, this ignores settings and is not cached, and the folder is
                /// checked or created on each read.
                /// </summary>
                public static string DefaultTrackDir
                {
                    get
                    {
                        return requestCreate(Path.Combine(Dir, "Tracks"));
                    }
                }

                public static string MapsDir
                {
                    get
                    {
                        if (mMapDir == null)
                        {
                            mMapDir = Properties.inst().getString("settings", "mapdir");

                            if (mMapDir == "" || mMapDir == null)
                            {
                                mMapDir = requestCreate(Path.Combine(Dir, "Maps"));
                            }
                        }
                        return mMapDir;
                    }
                }

                public static string DevicesDir
                {
                    get
                    {
						return requestCreate(Path.Combine(Dir, "Devices"));
                    }
                }


                public static string DefaultMapsDir
                {
                    get
                    {
                        return requestCreate(Path.Combine(Dir, "Maps"));
                    }
                }

                public static string HandyAppDir
                {
                    get
                    {
                        return requestCreate(Path.Combine(Dir, "HandyApp"));
                    }
                }

				public static string HandyAppBlackBerry
				{
					get
					{
						return requestCreate(Path.Combine(HandyAppDir, "Blackberry"));
					}
				}
            }
            public static class Install
            {
                public static string Dir
                {
                    get
                    {
                        return dradevex.util.ImageManager.getApplicationDir();
                    }
                }
                public static string HtmlDir
                {
                    get
                    {
                        // This only combines the path; unlike the working folders, it is not
                        // created.
                        return Path.Combine(Dir, "html");
                    }
                }
            }
        }
    }

}
