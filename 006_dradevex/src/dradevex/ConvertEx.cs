using System;


using System.Windows.Forms;


namespace dradevex
{
    /// <summary>
    /// A Utility Class which Converts Numbers into Strings
    /// depending on the current decimal seperator.
    /// It is important to use these functions instead of Convert.To*,
    /// which will use the current windows language settings to convert and parse the values,
    /// so comma is used instead point in Germany.
    /// </summary>
    public class ConvertEx
    {
        static char mDecimalSeparator = ' ';

        public static char getDecimalSeparator()
        {
            if (mDecimalSeparator == ' ')
            {
                string half = Convert.ToString(0.5);
                mDecimalSeparator = half[1];                
            }

            return mDecimalSeparator;
        }

        public static double ToDouble( string str )
        {
            return Convert.ToDouble(str.Replace('.', getDecimalSeparator()));
        }


        public static string ToString(double val)
        {
            return Convert.ToString(val).Replace(getDecimalSeparator(), '.');
        }

        public static int ToInt32(string val)
        {
            if (val.Trim() == "") return 0;
            return Convert.ToInt32(val);
        }

        static long mJavaBaseTicks = 0;

        // converts java time to .net time (number of ticks since 01.01.0000)
        public static DateTime java2net( long java_ticks )
        {
            
            if (mJavaBaseTicks == 0)
            {
                DateTime dt_java = new DateTime(1970, 1, 1, 0, 0, 0);
                mJavaBaseTicks = dt_java.Ticks;
            }

            return new DateTime(mJavaBaseTicks + java_ticks * 10000);
        }



    }

}
