/*
 * Wraps a System.Type in a Java-style Class object and keeps one wrapper per type in a shared
 * static Hashtable. forName looks the name up case-insensitively, first in the executing assembly
 * and then in the entry assembly. It passes any match to getInstance, so repeated lookups of one
 * type return the same wrapper. newInstance runs the type's public parameterless constructor, and
 * getName and toString report the wrapped type's full name and string form.
 */
using System;
using System.Collections;

namespace java.lang
{
    /// <summary>
    /// Instance of java.lang.Class represent classes and interfaces in a
    /// running Java application.
    /// </summary>
    public class Class : ObjectJava, java.io.Serializable
    {
        // Field --------------------------------------------------------
        protected System.Type type;

        // Constructor --------------------------------------------------
        protected Class(System.Type type)
        {
            this.type = type;
        }

        // Public Static ------------------------------------------------
        internal static System.Collections.Hashtable classmap = new System.Collections.Hashtable();
        public static Class getInstance(System.Type type)
        {
            // Repeated calls with the same type return the wrapper created on the first call.
            if (classmap.ContainsKey(type))
            {
                return (Class)classmap[type];
            }
            Class clazz = new Class(type);
            classmap[type] = clazz;
            return clazz;
        }

        public static Class forName(string className)
        {
            System.Type type = System.Reflection.Assembly.GetExecutingAssembly().GetType(className, false, true);
            if (type == null)
            {
                // GetEntryAssembly can return null, and the null-conditional then leaves type
                // null, so the lookup ends in ClassNotFoundException.
                type = System.Reflection.Assembly.GetEntryAssembly()?.GetType(className, false, true);
            }
            if (type != null)
            {
                return getInstance(type);
            }
            else
            {
                throw new ClassNotFoundException(className + " not found");
            }
        }

        // Public --------------------------------------------------------
        public java.io.InputStream getResourceAsStream(string name)

        {
            return System.TypeEx.getResourceAsStream(null, name);
        }

        public virtual object newInstance() 
        {
            // GetConstructor returns null when the type has no public parameterless constructor,
            // and Invoke on that null throws a NullReferenceException.
            return type.GetConstructor(new System.Type[0]).Invoke(new object[0]);
        }

        public virtual string getName()
        { 
            return type.FullName;
        }
        public override string toString()
        {
            return type.ToString();
        }
    }
}
