/*
 * Records errors by appending a timestamped line to a log file in the working directory, and can
 * also show a warning box. It also asks yes/no questions in a modal dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace dradevex
{
    public class Log
    {
        public static IWin32Window Owner = null;

        private const string mLogfile = "zaltalin.log";

        public static void logErrorUi(string str)
        {
            logErrorNoUi(str);
            MessageBox.Show(str, "ape@map - Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void logErrorNoUi(string str) 
        {
            // The file is opened in append mode on each call, so entries pile up across runs.
            StreamWriter sw = new StreamWriter(mLogfile, true);
            sw.WriteLine("ERROR: " + DateTime.Now.ToString() + " " + str);
            sw.Close();
        }
        

        public static bool askYesNo(string str)
        {
            return MessageBox.Show(str, "ape@map", MessageBoxButtons.YesNo, MessageBoxIcon.Information)
                == DialogResult.Yes;
        }
    }
}
