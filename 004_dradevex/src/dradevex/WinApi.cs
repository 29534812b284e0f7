/*
 * Declares user32 and shell32 functions for mouse capture, finding and activating windows, and
 * opening files with ShellExecute, plus the show-window codes for its nShowCmd. Two helpers wrap
 * SystemParametersInfo to read and set the foreground lock timeout. That timeout is how long after
 * user input Windows keeps other programs from taking the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace dradevex
{
    class WinApi
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetCapture(IntPtr wnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr next, string sClassName, string sWindowTitle);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetForegroundWindow(IntPtr wnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        /// <summary>
        /// Win32 show-command values; several names share a number, e.g. SW_NORMAL and
        /// SW_SHOWNORMAL are both 1.
        /// </summary>
        public static int SW_HIDE = 0;
        public static int SW_SHOWNORMAL = 1;
        public static int SW_NORMAL = 1;
        public static int SW_SHOWMINIMIZED = 2;
        public static int SW_SHOWMAXIMIZED = 3;
        public static int SW_MAXIMIZE = 3;
        public static int SW_SHOWNOACTIVATE = 4;
        public static int SW_SHOW = 5;
        public static int SW_MINIMIZE = 6;
        public static int SW_SHOWMINNOACTIVE = 7;
        public static int SW_SHOWNA = 8;
        public static int SW_RESTORE = 9;
        public static int SW_SHOWDEFAULT = 10;
        public static int SW_FORCEMINIMIZE = 11;
        public static int SW_MAX = 11;

        private const int SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
        private const int SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;
        /// <summary>
        /// Together these flags write the setting to the user profile and broadcast
        /// WM_SETTINGCHANGE, so the change persists and other programs are told of it.
        /// </summary>
        private const int SPIF_UPDATEINIFILE = 0x0001;
        private const int SPIF_SENDWININICHANGE = 0x0002;

        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pParam, uint fWinIni);

        /// <summary>
        /// Overload that passes an int by reference, for get actions that write their result into
        /// pParam.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, ref int pParam, uint fWinIni);

        public static int getForegroundLockTimeout()
        {
            // Overwritten by the call on success. A return of 0 means failure and gives -1, which
            // cannot be confused with a real timeout in milliseconds.
            Int32 timeout = 1;
            int rc = SystemParametersInfo(SPI_GETFOREGROUNDLOCKTIMEOUT, 0, ref timeout, 0);
            if (rc == 0) return -1;
            return timeout;
        }

        public static bool setForegroundLockTimeout(UInt32 lock_time_out)
        {
            // For the set action the new value travels in pParam itself, cast to a pointer, not
            // through a reference.
            int ret = SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, (IntPtr)lock_time_out, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
            // SystemParametersInfo returns nonzero on success.
            return !(ret == 0);
        }

    }
}
