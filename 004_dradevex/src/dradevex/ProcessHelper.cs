using System;
using System.Diagnostics;

namespace dradevex
{
    public class ProcessHelper
    {
        /// <summary>
        /// Opens a file, folder or URL with the system's program for it. Mono opens none by itself
        /// on Linux (Process.Start of a URL or folder throws there): xdg-open does it.
        /// </summary>
        public static Process open(string fileOrUrl)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                return Process.Start("xdg-open", "\"" + fileOrUrl + "\"");
            return Process.Start(fileOrUrl);
        }

        public static bool FindAndKillProcess(string processName)
        {
            string name = processName.ToLower();
            // 获得进程对象，以用来操作
            Process[] arrayProcess = Process.GetProcesses();
            foreach (Process p in arrayProcess)
            {
                // 判断此进程是否是要查找的进程
                string pname;
                try { pname = p.ProcessName; } catch (InvalidOperationException) { continue; } // ended meanwhile
                if (pname.ToLower().StartsWith(name))
                {
                    p.Kill(); // 结束进程
                    return true;
                }
            }
            return false;
        }
    }
}
