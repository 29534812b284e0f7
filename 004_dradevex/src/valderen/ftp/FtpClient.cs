/*
 * Each operation builds one FtpWebRequest via create, which resolves the path against a folder the
 * client keeps locally and escapes each path segment. ChangeDir only changes that local folder and
 * sends nothing to the server. GetFileList parses Unix and DOS style listing lines into FileEntry
 * values stamped in milliseconds since 1970, and MakeDir uses that listing to accept a folder that
 * already exists. Upload and Download both stream through copy, which reports cumulative byte
 * counts to an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using valderen.fileaccess;

namespace valderen.ftp
{
    /// <summary>
    /// FTP client with a current folder; each operation is one FtpWebRequest.
    /// </summary>
    public class FtpClient
    {
        private string mServer;
        private NetworkCredential mCredential;
        /// <summary>
        /// Milliseconds, used for both the request timeout and the read/write timeout.
        /// </summary>
        private int mTimeout;
        private string mCurrentDir = "/";

        // unix: "drwxr-xr-x 1 owner group 4096 Dec 18 13:00 name", dos: "12-18-25 01:00PM <DIR> name"
        private static Regex mUnixLine = new Regex(@"^([d\-l])\S*\s+\S+\s+\S+\s+\S+\s+(\d+)\s+(\w{3}\s+\d{1,2}\s+[\d:]{4,5})\s(.+)$");
        /// <summary>
        /// DOS listing: group 1 is the date and time, group 2 is "&lt;DIR&gt;" or the size, and
        /// group 3 is the name.
        /// </summary>
        private static Regex mDosLine = new Regex(@"^(\d{2}-\d{2}-\d{2,4}\s+\d{2}:\d{2}[AP]M)\s+(<DIR>|\d+)\s+(.+)$");

        public FtpClient(string server, string user, string password, int timeoutSeconds, int port)
        {
            mServer = "ftp://" + server + ":" + port;
            mCredential = new NetworkCredential(user, password);
            mTimeout = timeoutSeconds * 1000;
        }

        private string absolute(string path)
        {
            // Backslashes become slashes; a path starting with "/" is used as is, else it is
            // appended to the current folder, e.g. current "/pub/" and "a/b" give "/pub/a/b".
            path = path.Replace('\\', '/');
            return path.StartsWith("/") ? path : mCurrentDir.TrimEnd('/') + "/" + path;
        }

        private FtpWebRequest create(string path, string method)
        {
            string uri = mServer;
            // Empty segments are dropped, so doubled or trailing slashes vanish and "/" yields the
            // bare server URI; each segment is escaped on its own, so "my file" becomes
            // "my%20file" while the separating slashes stay.
            foreach (string part in absolute(path).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                uri += "/" + Uri.EscapeDataString(part);
            }
            // Only listings get a trailing slash, so the server treats the target as a folder.
            var req = (FtpWebRequest)WebRequest.Create(uri + (method == WebRequestMethods.Ftp.ListDirectoryDetails ? "/" : ""));
            req.Method = method;
            req.Credentials = mCredential;
            req.Timeout = mTimeout;
            req.ReadWriteTimeout = mTimeout;
            // Each request closes its connection when it completes, so no connection is held
            // between calls; transfers are binary and passive.
            req.KeepAlive = false;
            req.UseBinary = true;
            req.UsePassive = true;
            return req;
        }

        /// <summary>
        /// Sends the request and disposes the response at once; failures surface as WebException
        /// from GetResponse.
        /// </summary>
        private void run(string path, string method)
        {
            using (var resp = (FtpWebResponse)create(path, method).GetResponse())
            {
            }
        }

        public void ChangeDir(string dir)
        {
            mCurrentDir = absolute(dir);
        }

        public void MakeDir(string dir)
        {
            try
            {
                run(dir, WebRequestMethods.Ftp.MakeDirectory);
            }
            catch (WebException)
            {
                // an existing folder is kept
                string name = absolute(dir).TrimEnd('/');
                string parent = name.Substring(0, name.LastIndexOf('/') + 1);
                if (!GetFileList(parent).Exists(fe => fe.IsDirectory && fe.FullPathName == name))
                {
                    throw;
                }
            }
        }

        public void RemoveDir(string dir)
        {
            run(dir, WebRequestMethods.Ftp.RemoveDirectory);
        }

        public void DeleteFile(string file)
        {
            run(file, WebRequestMethods.Ftp.DeleteFile);
        }

        public List<FileEntry> GetFileList()
        {
            return GetFileList(mCurrentDir);
        }

        private List<FileEntry> GetFileList(string dir)
        {
            // Normalised to end in exactly one slash, so FullPathName = dir + name has a single
            // separator.
            dir = absolute(dir).TrimEnd('/') + "/";
            var ret = new List<FileEntry>();
            using (var resp = create(dir, WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
            using (var rd = new StreamReader(resp.GetResponseStream()))
            {
                string line;
                while ((line = rd.ReadLine()) != null)
                {
                    // Unix lines are tried first (group 1 is the type letter, 2 the size, 3 the
                    // date, 4 the name); lines matching neither pattern, such as a "total" header,
                    // are skipped.
                    Match u = mUnixLine.Match(line), d = mDosLine.Match(line);
                    string name;
                    bool isDir;
                    long size;
                    DateTime time;
                    if (u.Success)
                    {
                        name = u.Groups[4].Value;
                        // Only "d" counts as a folder; an "l" link entry is listed as a file with
                        // its size.
                        isDir = u.Groups[1].Value == "d";
                        size = long.Parse(u.Groups[2].Value);
                        // Runs of spaces are collapsed, so "Dec  8 13:00" matches "MMM d HH:mm".
                        // That format has no year and parses into the current year. A result more
                        // than a day ahead is moved back a year, e.g. "Dec 18 13:00" read in
                        // January. Unparseable dates become MinValue and later stamp 0.
                        string t = Regex.Replace(u.Groups[3].Value, @"\s+", " ");
                        if (!DateTime.TryParseExact(t, new[] { "MMM d HH:mm", "MMM d yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                        {
                            time = DateTime.MinValue;
                        }
                        else if (time > DateTime.Now.AddDays(1))
                        {
                            time = time.AddYears(-1);
                        }
                    }
                    else if (d.Success)
                    {
                        name = d.Groups[3].Value;
                        isDir = d.Groups[2].Value == "<DIR>";
                        size = isDir ? 0 : long.Parse(d.Groups[2].Value);
                        // A failed parse leaves time at DateTime.MinValue, which gives stamp 0
                        // below; dates use 12-hour time with AM/PM.
                        DateTime.TryParseExact(Regex.Replace(d.Groups[1].Value, @"\s+", " "), new[] { "MM-dd-yy hh:mmtt", "MM-dd-yyyy hh:mmtt" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
                    }
                    else
                    {
                        continue;
                    }
                    if (name == "." || name == "..")
                    {
                        continue;
                    }
                    // Milliseconds since 1970-01-01 with no time zone conversion, e.g. 1970-01-02
                    // 00:00 gives 86400000.
                    long stamp = time == DateTime.MinValue ? 0 : (long)(time - new DateTime(1970, 1, 1)).TotalMilliseconds;
                    ret.Add(new FileEntry(name, isDir, isDir ? 0 : size, stamp) { FullPathName = dir + name });
                }
            }
            return ret;
        }

        /// <summary>
        /// Uploads into the current folder; a partial remote copy of resumeOffset bytes is continued.
        /// </summary>
        public void Upload(string localFile, long resumeOffset, Action<string, long, long> progress)
        {
            // The remote file gets the local file's name inside the current folder.
            string name = Path.GetFileName(localFile);
            using (var src = File.OpenRead(localFile))
            {
                // Resuming needs 0 < offset < length. For a 1000-byte file, offset 400 appends the
                // last 600 bytes, and progress starts at 400. Offsets 0 or 1000 upload all 1000
                // bytes as a new file.
                bool resume = resumeOffset > 0 && resumeOffset < src.Length;
                var req = create(name, resume ? WebRequestMethods.Ftp.AppendFile : WebRequestMethods.Ftp.UploadFile);
                if (resume)
                {
                    src.Seek(resumeOffset, SeekOrigin.Begin);
                }
                using (var dst = req.GetRequestStream())
                {
                    // Progress counts from the stream position, so a resumed upload reports bytes
                    // already on the server too; total is the local length.
                    copy(src, dst, name, src.Position, src.Length, progress);
                }
                // Closing the request stream sends the data; the response is then read so server
                // errors appear here.
                using (req.GetResponse())
                {
                }
            }
        }

        /// <summary>
        /// Downloads a file of the current folder to localFilename (or into it, if it is a folder),
        /// from the byte resumeOffset on.
        /// </summary>
        public void Download(string remoteFile, string localFilename, long resumeOffset, Action<string, long, long> progress)
        {
            // If the local name is an existing folder, the remote file's name is appended to it.
            if (Directory.Exists(localFilename))
            {
                localFilename = Path.Combine(localFilename, Path.GetFileName(remoteFile));
            }
            long total = 0;
            // If the size query fails, total stays 0 and progress is still reported against a
            // total of 0.
            var sizeReq = create(remoteFile, WebRequestMethods.Ftp.GetFileSize);
            try
            {
                using (var resp = sizeReq.GetResponse())
                {
                    total = resp.ContentLength;
                }
            }
            catch (WebException)
            {
            }
            var req = create(remoteFile, WebRequestMethods.Ftp.DownloadFile);
            // The server is asked to start at resumeOffset. With an offset above 0 the local file
            // is opened for append, so it must already hold exactly those bytes. With 0 it is
            // created or truncated.
            req.ContentOffset = resumeOffset;
            using (var resp = req.GetResponse())
            using (var src = resp.GetResponseStream())
            using (var dst = new FileStream(localFilename, resumeOffset > 0 ? FileMode.Append : FileMode.Create))
            {
                copy(src, dst, remoteFile, resumeOffset, total, progress);
            }
        }

        /// <summary>
        /// Copies in 64 KiB chunks and reports after each write the running count, which begins at
        /// the given done value.
        /// </summary>
        private static void copy(Stream src, Stream dst, string name, long done, long total, Action<string, long, long> progress)
        {
            byte[] buffer = new byte[65536];
            int n;
            while ((n = src.Read(buffer, 0, buffer.Length)) > 0)
            {
                dst.Write(buffer, 0, n);
                done += n;
                if (progress != null)
                {
                    progress(name, done, total);
                }
            }
        }

        /// <summary>
        /// Does nothing; no connection stays open between operations.
        /// </summary>
        public void Close()
        {
        }
    }
}
