/*
 * Reports whether code runs under a designer, judged by the startup path and cached after the
 * first call.
 */
using System;
using System.Windows.Forms;
namespace dradevex
{
    public class Ide
    {
        private enum DesignTime
        {
            Unkown = 0,
            Designer,
            Runtime  
        }

        static private DesignTime mDesignTime;

        public static bool IsDesignTime()
        {
            // Unkown, the static field's default value, marks the path as not yet tested.
            if (mDesignTime == DesignTime.Unkown)
            {
                mDesignTime = (Application.StartupPath.Contains("Microsoft")) ? DesignTime.Designer : DesignTime.Runtime;
            }
            return (mDesignTime == DesignTime.Designer);
        }
    }
}
