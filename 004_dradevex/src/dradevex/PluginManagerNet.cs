/*
 * Finds plugin classes that implement dradevex.INamedLocationProvider and answers queries for them
 * by interface and file extension. The plugins come from files in plugins\net, from the entry
 * assembly and from an optional SDK dll next to the executable. The singleton's constructor first
 * tries the cache file apemap_net_plugins.txt. That cache is accepted only if every assembly to
 * investigate appears in it with the same last-write time in whole seconds. Otherwise each
 * assembly is scanned by reflection and the cache is rewritten. Both load paths clear and refill
 * the shared lists mTypeDescriptions and mAssemblyHash. getNamedLocationProvider then picks a
 * provider for a file, trial-opening it when several match.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace dradevex
{
    public class PluginManagerNet
    {
        static PluginManagerNet mInstance;
        /// <summary>
        /// Created lazily on first call, so the first caller pays for loading the plugin
        /// descriptions in the constructor.
        /// </summary>
        public static PluginManagerNet me()
        {
            if (mInstance == null)
            {
                mInstance = new PluginManagerNet();
            }

            return mInstance;
        }


        /// <summary>
        /// Plugin type descriptions, filled either from the cache file or by the reflection scan;
        /// queries read only this list.
        /// </summary>
        System.Collections.ArrayList mTypeDescriptions = new System.Collections.ArrayList();
        /// <summary>
        /// Maps a lower-cased assembly path to its last-write time in whole seconds; the fast path
        /// compares current files against it to detect new or changed assemblies.
        /// </summary>
        System.Collections.Hashtable mAssemblyHash = new System.Collections.Hashtable();

        /// <summary>
        /// The cache is used when it is readable and current; a full reflection scan runs only when
        /// the fast load returns false.
        /// </summary>
        private PluginManagerNet()
        {
            if (!loadTypeDescriptionsFast())
            {
                loadTypeDescriptions();
            }
        }

        /// <summary>
        /// Returns true as soon as any string of one array equals any of the other ignoring case,
        /// e.g. {"GPX"} against {"kml","gpx"} is true; a null array gives false.
        /// </summary>
        private bool matchArrays(string[] arr1, string[] arr2)
        {
            if (arr1 == null || arr2 == null)
            {
                return false;
            }

            foreach (string s1 in arr1)
            {
                foreach (string s2 in arr2)
                {
                    if (s1.ToLower() == s2.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }



        /// <summary>
        /// TypeFilter callback for FindInterfaces: criteria carries the interface's full name,
        /// compared exactly.
        /// </summary>
        private static bool filterType(Type type, object criteria)
        {
            string str = (string)criteria;
            return type.FullName == str;
        }


        /// <summary>
        /// True when the type implements an interface whose FullName is exactly if_name; inherited
        /// interfaces count, since FindInterfaces covers them.
        /// </summary>
        private static bool implementsInterface(Type type, string if_name)
        {
            Type[] if_list = type.FindInterfaces(new TypeFilter(filterType), if_name);

            return if_list.Length == 1;
        }

        /// <summary>
        /// The assembly path is lower-cased so it matches the lower-cased keys that the fast path
        /// looks up. The write time is converted to whole seconds, e.g. 25,000,000 ticks become 2.
        /// Both plugin methods are invoked without a target, so they only work as public static
        /// parameterless methods; a missing one leaves its field null.
        /// </summary>
        private static TypeDescription getTypeDescription(Type type)
        {
            TypeDescription desc = new TypeDescription();
            desc.AssemblyName = type.Assembly.Location.ToLower();
            desc.AssemblyDate = System.IO.File.GetLastWriteTime(desc.AssemblyName).Ticks/TimeSpan.TicksPerSecond;
            desc.TypeName = type.FullName;

            MethodInfo mi = type.GetMethod("getPluginDescription");
            if (mi != null)
            {
                desc.Description = (string)mi.Invoke(null, null);
            }

            mi = type.GetMethod("getPluginFileExtentions");
            if (mi != null)
            {
                desc.FileExtentions = (string[])mi.Invoke(null, null);
            }

            return desc;
        }

        /// <summary>
        /// A null file scans the entry assembly instead of loading a file; GetTypes or LoadFile
        /// exceptions propagate to loadTypeDescriptions, which logs them.
        /// </summary>
        private void loadAssembly(string file)
        {
            Assembly a;
            if (file == null)
            {
                a = Assembly.GetEntryAssembly();
            }
            else
            {
                a = Assembly.LoadFile(file);
            }

            Type[] types = a.GetTypes();
            foreach (Type type in types)
            {
                if (type.IsPublic && type.IsClass && !type.IsAbstract)
                {
                    string if_name_gps_load = "dradevex.INamedLocationProvider";
                    if (implementsInterface(type, if_name_gps_load))
                    {
                        TypeDescription desc = getTypeDescription(type);
                        // Types without a description are not listed, but their assembly's date is
                        // still recorded in mAssemblyHash.
                        if (desc.Description != null)
                        {
                            desc.InterfaceName = if_name_gps_load;
                            mTypeDescriptions.Add(desc);
                        }

                        if (mAssemblyHash[desc.AssemblyName] == null)
                        {
                            mAssemblyHash.Add(desc.AssemblyName, desc.AssemblyDate);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The order is plugin-folder files, then the entry assembly, then the SDK dll; the array
        /// gets two extra slots for the last two. With two plugin files it holds four paths before
        /// filtering. GetFiles returns every file, not only dlls, and non-assemblies fail later in
        /// loadAssembly.
        /// </summary>
        private string[] getAssembliesToInvestigate()
        {
            string[] assemblies = new string[0];

            string plugins_path = getPluginPath();
            if(System.IO.Directory.Exists(plugins_path))
            {
                assemblies = System.IO.Directory.GetFiles(plugins_path);
            }

            string[] assemblies_all = new string[assemblies.Length+2];

            int c;
            for (c = 0; c < assemblies.Length; c++)
            {
                assemblies_all[c] = assemblies[c];
            }
            // After the loop c equals assemblies.Length, so these two fill the two extra slots.
            assemblies_all[c] = Assembly.GetEntryAssembly().Location;
            assemblies_all[c+1] = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "apemap_net_sdk.dll");

            // The SDK dll is optional: only files that exist are investigated.
            return Array.FindAll(assemblies_all, System.IO.File.Exists);
        }

        /// <summary>
        /// Cache of discovered plugin types, one TypeDescription.ToString line each, kept in the
        /// application data directory.
        /// </summary>
        private static string getNetAssemblyListFileName()
        {
            return System.IO.Path.Combine(Properties.inst().getAppDirectory(), "apemap_net_plugins.txt");
        }

        private static string getPluginPath()
        {
            string exe_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            return System.IO.Path.Combine(exe_dir, @"plugins\net");
        }

        /// <summary>
        /// Each assembly is loaded in its own try, so one broken file shows an error and the rest
        /// are still scanned. A failure writing the cache is only logged, and the in-memory list
        /// stays usable.
        /// </summary>
        private void loadTypeDescriptions()
        {
            this.mTypeDescriptions.Clear();
            this.mAssemblyHash.Clear();

            string[] assemblies = getAssembliesToInvestigate();

            foreach (string assembly in assemblies)
            {
                try
                {
                    loadAssembly(assembly);
                }
                catch (Exception ex)
                {
                    Log.logErrorUi("Loading .NET Pluging \"" + System.IO.Path.GetFileName(assembly) + "\" failed!\n\n" + ex.Message);
                }
            }

            try
            {
                using(System.IO.StreamWriter sw=new System.IO.StreamWriter(getNetAssemblyListFileName()))
                {
                    foreach (TypeDescription ti in this.mTypeDescriptions)
                    {
                        sw.WriteLine(ti.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.logErrorNoUi("Writing: " + getNetAssemblyListFileName() + " failed!\n" + ex.ToString());
            }

        }

        /// <summary>
        /// Any exception, such as a missing cache file or a malformed line, returns false so the
        /// caller rescans. True means every assembly to investigate is known with an unchanged
        /// timestamp. A new dll in the plugin folder makes it return false.
        /// </summary>
        private bool loadTypeDescriptionsFast()
        {
            try
            {
                this.mTypeDescriptions.Clear();
                this.mAssemblyHash.Clear();

                using (System.IO.StreamReader sr = new System.IO.StreamReader(getNetAssemblyListFileName()))
                {
                    string line = null;
                    while ((line = sr.ReadLine()) != null)
                    {
                        TypeDescription ti = new TypeDescription(line);
                        this.mTypeDescriptions.Add(ti);

                        if (mAssemblyHash[ti.AssemblyName] == null)
                        {
                            this.mAssemblyHash.Add(ti.AssemblyName, ti.AssemblyDate);
                        }
                    }
                }

                string[] assemblies = getAssembliesToInvestigate();
                foreach (string assembly in assemblies)
                {
                    // Lower-cased to match the keys stored from the lower-cased AssemblyName.
                    string assembly_lower = assembly.ToLower();
                    long assembly_date = System.IO.File.GetLastWriteTime(assembly_lower).Ticks/TimeSpan.TicksPerSecond;

                    object knownDate = mAssemblyHash[assembly_lower];
                    if (knownDate == null)
                    {
                        Log.logErrorNoUi("Dll not known! " + assembly_lower);
                        return false;
                    }
                    long old_date = (long)knownDate;

                    if (assembly_date != old_date)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch(Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Builds an OpenFileDialog filter with one "description (*.ext)|*.ext" pair per extension,
        /// joined by "|". For example, "GPX (*.gpx)|*.gpx|KML (*.kml)|*.kml". Null entries and null
        /// extension arrays are skipped, and no usable input gives "".
        /// </summary>
        public static string getFileDialogExtentions(TypeDescription_Xxx[] descs)
        {
            string file_name_ext = "";
            foreach (TypeDescription_Xxx it in descs)
            {
                if (it != null && it.getFileExtentions() != null)
                {
                    foreach (string ext in it.getFileExtentions())
                    {
                        if (file_name_ext != "")
                        {
                            file_name_ext += "|";
                        }

                        file_name_ext += it.getDescription() + " (*." + ext + ")|*." + ext;
                    }
                }
            }

            return file_name_ext;
        }


        /// <summary>
        /// A null interface_name or file_ext turns off that filter; results keep the order of
        /// mTypeDescriptions.
        /// </summary>
        public TypeDescription[] getTypeDescriptors(string interface_name, string[] file_ext)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (TypeDescription desc in mTypeDescriptions)
            {
                if (interface_name == null || interface_name == desc.InterfaceName)
                {
                    if (file_ext == null || matchArrays(file_ext, desc.FileExtentions))
                    {
                        list.Add(desc);
                    }
                }
            }

            TypeDescription[] retval = new TypeDescription[list.Count];
            for (int c = 0; c < retval.Length; c++)
            {
                retval[c] = (TypeDescription)list[c];
            }

            return retval;
        }

        public TypeDescription_INamedLocationProvider[] getNamedLocationProviders(string[] file_ext)
        {
            TypeDescription[] desc_ar = getTypeDescriptors("dradevex.INamedLocationProvider", file_ext);
            TypeDescription_INamedLocationProvider[] retval = new TypeDescription_INamedLocationProvider[desc_ar.Length];
            for (int c = 0; c < retval.Length; c++)
            {
                retval[c] = new TypeDescription_INamedLocationProvider(desc_ar[c]);
            }

            return retval;
        }

        public TypeDescription_INamedLocationProvider[] getNamedLocationProviders()
        {
            return getNamedLocationProviders(null);
        }

        /// <summary>
        /// The extension is taken without its dot and lower-cased, e.g. "Route.GPX" gives "gpx". If
        /// no provider claims it, all providers become candidates. A single candidate is returned
        /// untested. Otherwise each is created on the file, and the first whose moveNext does not
        /// throw wins. The result is null if none succeeds.
        /// </summary>
        public TypeDescription_INamedLocationProvider getNamedLocationProvider(string file_name)
        {
            string file_ext = System.IO.Path.GetExtension(file_name).TrimStart('.').ToLower();

            TypeDescription_INamedLocationProvider[] it_ar = getNamedLocationProviders(new string[] { file_ext });
            if (it_ar == null || it_ar.Length == 0)
            {
                it_ar = getNamedLocationProviders(null);
            }

            if (it_ar.Length == 1)
            {
                return it_ar[0];
            }

            foreach (TypeDescription_INamedLocationProvider it in it_ar)
            {
                try
                {
                    using (INamedLocationProvider plug_in = it.create(file_name))
                    {
                        plug_in.moveNext();
                        return it;
                    }
                }
                catch (Exception)
                {
                }
            }

            return null;
        }
    }
}
