/*
 * Describes a user command: a label, an optional long label, a type and a priority. These are set
 * once in a constructor and read through Java-style getters.
 */
namespace javax.microedition.lcdui
{
    public class Command : java.lang.ObjectJava
    {
        public string Label { get; private set; }
        public string LongLabel { get; private set; }
        public int CommandType { get; private set; }
        public int Priority { get; private set; }

        public Command(string label, string longLabel, int commandType, int priority)
        {
            Label = label;
            LongLabel = longLabel;
            CommandType = commandType;
            Priority = priority;
        }

        /// <summary>
        /// LongLabel stays null with this constructor.
        /// </summary>
        public Command(string label, int commandType, int priority)
        {
            Label = label;
            CommandType = commandType;
            Priority = priority;
        }

        public virtual int getPriority()
        {
            return Priority;
        }

        public virtual string getLabel()
        {
            return Label;
        }

        public virtual string getLongLabel()
        {
            return LongLabel;
        }

        public virtual int getCommandType()
        {
            return CommandType;
        }

        /// <summary>
        /// Type codes passed as commandType. They are static fields, not constants, so they cannot
        /// be used as switch case labels.
        /// </summary>
        public static int SCREEN = 1;
        public static int BACK = 2;
        public static int CANCEL = 3;
        public static int OK = 4;
        public static int HELP = 5;
        public static int STOP = 6;
        public static int EXIT = 7;
        public static int ITEM = 8;
    }
}
