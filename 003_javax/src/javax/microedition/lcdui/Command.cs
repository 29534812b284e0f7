namespace javax.microedition.lcdui
{
    public class Command : java.lang.ObjectJava
    {
        public string Label { get; private set; }
        public string LongLabel { get; private set; }
        public int CommandType { get; private set; }
        public int Priority { get; private set; }

        public Command(string p0, string p1, int p2, int p3)
        {
            Label = p0;
            LongLabel = p1;
            CommandType = p2;
            Priority = p3;
        }

        public Command(string p0, int p1, int p2)
        {
            Label = p0;
            CommandType = p1;
            Priority = p2;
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
