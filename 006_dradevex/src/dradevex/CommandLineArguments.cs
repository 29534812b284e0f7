/*
 * Declares typed command-line options and parses an argument array against them. Each
 * CommandLineArgument holds one option's names, type and required flag, and stores its parsed
 * value. CommandLineArguments registers each option under both names; Parse fills in values from
 * the tokens and returns the tokens it did not use. Call Add for each option (optionally followed
 * by SetDefaultValue), then Parse, then Check to enforce required options. Read values through the
 * typed getters, which throw if the requested type differs from the declared one.
 */
using System;
using System.Collections;

namespace dradevex
{
    public class CommandLineArgument
    {

        public String Name;
        public String ShortName;
        public bool Param;
        public String Desc;

        public String Value;

        public int ValueInt;
        public double ValueDouble;
        public bool ValueBool;
        /// <summary>
        /// Set becomes true once a value arrives, either from Parse or from a default. A default
        /// therefore counts as supplying a required option in Check, and IsParamSet reports true.
        /// </summary>
        public bool Set;

        public enum eType {TYPE_BOOL,TYPE_INTEGER,TYPE_STRING,TYPE_DOUBLE}
        public eType Type;
        public bool Required;

        public CommandLineArgument(String name, String short_name, eType type, bool required, String desc)
        {
            Name = name;
            ShortName = short_name;
            Desc = desc;
            Type = type;
            Required = required;
            // This constructor always sets Param to true, so Parse always treats a matched option
            // as taking a value.
            Param = true;
        }

        public void SetValue(String val)
        {
            Set = true;

            switch (Type)
            {

                // A bool becomes true for "true" in any case or for an empty string, and false for
                // anything else. Numbers go through Convert, which throws on text that does not
                // parse.
                case eType.TYPE_BOOL: ValueBool = val.ToLower() == "true" || val == ""; break;
                case eType.TYPE_INTEGER: ValueInt = Convert.ToInt32(val); break;
                case eType.TYPE_STRING: Value = val; break;
                case eType.TYPE_DOUBLE: ValueDouble = Convert.ToDouble(val); break;
                default: throw new Exception("Unkown Type!");
            }

        }

        public String GetStr()
        {
            if (Type != eType.TYPE_STRING) throw new Exception("\"" + Name + "\" Not a string type, type: " + Type);
            return Value;
        }

        public int GetInt()
        {
            if (Type != eType.TYPE_INTEGER) throw new Exception("\"" + Name + "\" Not an integer type, type: " + Type);
            return ValueInt;
        }

        public double GetDouble()
        {
            if (Type != eType.TYPE_DOUBLE) throw new Exception("\"" + Name + "\" Not a double type, type: " + Type);
            return ValueDouble;
        }

        public bool GetBool()
        {
            if (Type != eType.TYPE_BOOL) throw new Exception("\"" + Name + "\" Not a bool type, type: " + Type);
            return ValueBool;
        }

        public void Check()
        {
            if (Required && !Set) throw new Exception("Required parameter missing \"" + Name + "\"");
        }

    }

    /// <summary>
    /// A Utility Class to handle command line parameters
    /// </summary>
    public class CommandLineArguments
    {

        /// <summary>
        /// Maps lower-cased long and short names to the same argument object. mArgsList keeps
        /// insertion order for the help output and for Check.
        /// </summary>
        Hashtable mArgs = new Hashtable();
        ArrayList mArgsList = new ArrayList();
        CommandLineArgument mLastArg = null;

        public CommandLineArguments()
        {

        }

        public void Add(CommandLineArgument arg)
        {
            // Hashtable.Add throws on a duplicate key. No two options may share a name or short
            // name, ignoring case, and an option's name may not equal its own short name.
            mArgs.Add(arg.Name.ToLower(), arg);
            mArgs.Add(arg.ShortName.ToLower(), arg);
            mArgsList.Add(arg);
            mLastArg = arg;
        }

        /// <summary>
        /// Applies to the option most recently added, so it must follow an Add. It also marks that
        /// option as set.
        /// </summary>
        public void SetDefaultValue(String value)
        {
            mLastArg.SetValue(value);
        }
        
        CommandLineArgument getParam( String name )
        {
            // Lookup ignores case; an unregistered name throws instead of returning null.
            CommandLineArgument arg = (CommandLineArgument)mArgs[name.ToLower()];            
            if (arg == null) throw new Exception("Unkown parameter \"" + name + "\"");
            return arg;
        }

        public bool IsParamSet(String name)
        {
            return getParam(name).Set;
        }

        public String GetParamStr(String name)
        {
            return getParam(name).GetStr();
        }

        public int GetParamInt(String name)
        {
            return getParam(name).GetInt();
        }

        public double GetParamDouble(String name)
        {
            return getParam(name).GetDouble();
        }

        public bool GetParamBool(String name)
        {
            return getParam(name).GetBool();
        }

        public String[] Parse(String[] paras)
        {

            ArrayList lok_paras = new ArrayList();

            // For an integer option "-n", the tokens {"-n","5","x"} set ValueInt to 5 and return
            // {"x"}. For a bool option "-v", the tokens {"-v","a.txt"} set -v to true and return
            // {"a.txt"}, because the next token is not "true" or "false".
            for (int i = 0; i < paras.Length; i++)
            {

                // Tokens are lower-cased before lookup, and the leftover tokens are returned
                // lower-cased too.
                String s = paras[i].ToLower();

                CommandLineArgument arg = (CommandLineArgument)mArgs[s];

                if (arg != null)
                {
                    arg.Set = true;

                    if (arg.Param)
                    {

                        if (arg.Type == CommandLineArgument.eType.TYPE_BOOL)
                        {

                            if (i + 1 >= paras.Length)
                            {
                                arg.SetValue("true");
                                continue;
                            }

                            // The comparison is case-sensitive, so "TRUE" is not consumed as the
                            // flag's value and ends up among the leftovers.
                            if (paras[i + 1] != "true" && paras[i + 1] != "false")
                            {
                                arg.SetValue("true");
                                continue;
                            }

                        }


                        // Non-bool options need a following token; if it is missing, this throws.
                        if (i + 1 >= paras.Length) throw new Exception("Missing parameter for \"" + s + "\"");

                        arg.SetValue(paras[i + 1]);
                        // Skip the consumed value so it is not read again as an option or a
                        // leftover.
                        i++;
                    }

                }
                else
                {
                    lok_paras.Add(s);
                }


            }
            String[] paras_ret = new String[lok_paras.Count];
            for (int k = 0; k < lok_paras.Count; k++) paras_ret[k] = (String)lok_paras[k];
            return paras_ret;
        }

        public void ShowOptionsHelp()
        {

            Console.WriteLine("Options:");
            for (int i = 0; i < mArgsList.Count; i++)
            {
                CommandLineArgument arg = (CommandLineArgument)mArgsList[i];
                String s = "  " + arg.ShortName + ", " + arg.Name;
                // Padding to 25 columns lines up the descriptions, unless the names are longer
                // than that.
                s = s.PadRight(25);

                String req = "optional";
                if (arg.Required)
                {
                    req = "required";
                }
                Console.WriteLine(s + "..." + req + ", " + arg.Desc);

            }

        }

        /// <summary>
        /// Throws on the first required option, in Add order, that has not been set.
        /// </summary>
        public void Check()
        {
            for (int i = 0; i < mArgsList.Count; i++)
            {
                CommandLineArgument arg = (CommandLineArgument)mArgsList[i];
                arg.Check();
            }
        }
    }
}
