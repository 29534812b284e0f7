/*
 * Detects the current culture's decimal separator once and caches it in a shared instance created
 * on first use.
 */
namespace dradevex
{
    public class Systeminfo
    {
        public char DecimalSeparator;
    
        public Systeminfo()
        {
            // 0.5 prints as "0.5" or "0,5", so index 1 is the separator. Culture changes after the
            // first call are not seen.
            string val = 0.5.ToString();
            DecimalSeparator = val[1];
        }
        
        private static Systeminfo mInst = null;

        public static Systeminfo me()
        {
            if (mInst == null) mInst = new Systeminfo();
            return mInst;
        }
    }
}
