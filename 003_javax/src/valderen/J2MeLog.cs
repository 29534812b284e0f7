/*
 * Static logging relay: setup stores four callbacks, and each log method forwards to its own
 * callback only when one is set. Any exception a callback throws is swallowed, so logging never
 * disturbs the caller. Calls made before setup do nothing.
 */
using System;

namespace valderen
{
    public class J2MeLog
    {
        /// <summary>
        /// Shared across the process. A later setup replaces all four callbacks, and passing null
        /// for one silences that channel.
        /// </summary>
        private static Action<string> LogInfo;
        private static Action<string> LogErrorNoUi;
        private static Action<string, Exception> LogError;
        private static Action<string> LogInfoIfNmea;

        public static void setup(Action<string> logInfo, Action<string> logErrorNoUi, Action<string, Exception> logError, Action<string> logInfoNmea)
        {
            LogInfo = logInfo;
            LogErrorNoUi = logErrorNoUi;
            LogError = logError;
            LogInfoIfNmea = logInfoNmea;
        }

        public static void logInfo(string str)
        {
            try
            {
                if (LogInfo != null)
                {
                    LogInfo(str);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void logError(string str, Exception e)
        {
            try
            {
                // A null exception is replaced with a new one carrying a fixed message, so the
                // error callback always receives a non-null exception.
                if (e == null)
                {
                    e = new Exception("Leer!");
                }
                if (LogError != null)
                {
                    LogError(str, e);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void logErrorNoUi(string str)
        {
            try
            {
                if (LogErrorNoUi != null)
                {
                    LogErrorNoUi(str);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void logInfoIfNmea(string str)
        {
            try
            {
                if (LogInfoIfNmea != null)
                {
                    LogInfoIfNmea(str);
                }
            }
            catch (Exception)
            {
            }
        }

        public J2MeLog()
        {
        }
    }
}
