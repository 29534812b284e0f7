/*
 * Describes one plugin class: its assembly path, write time in seconds, type name, description,
 * file extensions and interface. It serializes to one semicolon-separated line for the plugin
 * cache and parses back from it. Wrapper classes expose the description and create a plugin
 * instance by loading the assembly and calling a constructor that takes the file name.
 */
using System;


namespace dradevex
{
    public class TypeDescription
    {
        public string AssemblyName;
        public long AssemblyDate;
        public string TypeName;
        public string Description;
        public string[] FileExtentions;
        public string InterfaceName;

        public TypeDescription()
        {
        }

        public TypeDescription(string str)
        {
            this.FromString(str);
        }

        /// <summary>
        /// Fields are joined by ';' and extensions by ','. For example,
        /// "c:\p\a.dll;63800000000;Ns.Gpx;GPX files;gpx,trk;dradevex.INamedLocationProvider". A
        /// null description or extension list is written as an empty field.
        /// </summary>
        public override string ToString()
        {
            string fe = "";
            if (this.FileExtentions != null)
            {
                foreach (string e in this.FileExtentions)
                {
                    if (fe != "")
                    {
                        fe += ",";
                    }

                    fe += e;
                }
            }

            return AssemblyName + ";" + AssemblyDate + ";" + TypeName + ";" + Description + ";" + fe + ";" + this.InterfaceName;
        }

        /// <summary>
        /// Fewer than six fields or a non-numeric date throws, which callers treat as a stale
        /// cache. An empty extension field parses to a one-element array holding "", not null.
        /// </summary>
        public void FromString(string str)
        {
            string[] split = str.Split(';');
            this.AssemblyName = split[0];
            this.AssemblyDate = Convert.ToInt64(split[1]);
            this.TypeName = split[2];
            this.Description = split[3];
            this.FileExtentions = split[4].Split(',');
            this.InterfaceName = split[5];
        }
    }

    public abstract class TypeDescription_Xxx
    {
        protected TypeDescription mDesc;

        public TypeDescription_Xxx(TypeDescription desc)
        {
            this.mDesc = desc;
        }

        public string getDescription()
        {
            return mDesc.Description;
        }

        public string[] getFileExtentions()
        {
            return mDesc.FileExtentions;
        }

        public override string  ToString()
        {
 	        return getDescription();
        }

        /// <summary>
        /// GetType is called with throwOnError true, so a missing type throws rather than returning
        /// null. The type needs a public constructor accepting the file name string.
        /// </summary>
        protected object createInternal(string file_name)
        {
            System.Reflection.Assembly a = System.Reflection.Assembly.LoadFile(mDesc.AssemblyName);
            if (a == null)
            {
                return null;
            }

            Type type = a.GetType(mDesc.TypeName, true);
            if (type == null)
            {
                return null;
            }

            return Activator.CreateInstance(type, new object[] { file_name });
        }
    }

    public class TypeDescription_INamedLocationProvider : TypeDescription_Xxx
    {
        public TypeDescription_INamedLocationProvider(TypeDescription desc)
            : base(desc)
        {
        }

        public INamedLocationProvider create(string file_name)
        {
            return (INamedLocationProvider)createInternal(file_name);
        }
    }
}
