/*
 * Stand-in for the remote file-sync service that Heli talks to (<FileSyncServerUrl>/apemap/synchronize).
 * Serves /apemap/synchronize on 127.0.0.1:<port> over <data dir>/<user>/ with the ops getversion ("1.0"),
 * getfilelist (folder, maxdepth: FileList bytes), getfile (file), getfolder (folder: tar) and putfile
 * (file, optional time in ms since 1970 UTC; body = the file). Names are %-encoded as ISO-8859-1.
 * Every op but getversion needs an account from the command line, sent as HTTP basic authorization.
 * Answers are the data, "OK;" or "ERROR;message;type".
 *   mono SyncServer.exe <port> <data dir> <user:password> [<user:password> ...]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using ICSharpCode.SharpZipLib.Tar;
using pelvabex.io;

namespace SyncServer
{
    /// <summary>
    /// Answers the sync protocol from per-user folders under the data directory. handle accepts
    /// only the exact synchronize path, reads the query and answers getversion at once. Every other
    /// op first passes login, which maps the basic-authorization account to its user folder, and
    /// then run, which serves or stores files there through fullPath. Any exception from login or
    /// run becomes an ERROR body, while a failure in writing the response aborts the connection.
    /// </summary>
    public class SyncServer : StandIn.HttpStandIn
    {
        /// <summary>
        /// Decodes query values and encodes error messages, so non-ASCII names and messages use
        /// this single-byte encoding.
        /// </summary>
        private static readonly Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");
        private readonly string mDataDir;
        /// <summary>
        /// User name to password; if a user is given twice, the later password wins.
        /// </summary>
        private readonly Dictionary<string, string> mAccounts = new Dictionary<string, string>();

        public SyncServer(int port, string dataDir, IEnumerable<string> accounts)
        {
            mDataDir = Path.GetFullPath(dataDir);
            foreach (string a in accounts)
            {
                // Splits at the first colon, so a password may contain ':'; an entry without one
                // makes Substring throw, and the server never starts listening.
                int i = a.IndexOf(':');
                mAccounts[a.Substring(0, i)] = a.Substring(i + 1);
            }
            // The listener only receives paths under /apemap/; handle then demands the exact
            // synchronize path.
            listen("http://127.0.0.1:" + port + "/apemap/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: SyncServer.exe <port> <data dir> <user:password>...");
                return;
            }
            // GetRange takes every argument after the port and the data directory as an account.
            new SyncServer(int.Parse(args[0]), args[1], new List<string>(args).GetRange(2, args.Length - 2));
            Console.WriteLine("SyncServer: http://127.0.0.1:" + args[0] + "/apemap/synchronize over " + Path.GetFullPath(args[1]));
            // The serving thread is a background thread, so the main thread must sleep forever to
            // keep the process alive.
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void handle(HttpListenerContext ctx)
        {
            HttpListenerResponse resp = ctx.Response;
            try
            {
                // Any other path under the prefix gets a 404 with an empty body.
                if (ctx.Request.Url.AbsolutePath != "/apemap/synchronize")
                {
                    resp.StatusCode = 404;
                    resp.Close();
                    return;
                }
                Dictionary<string, string> q = query(ctx.Request.RawUrl);
                string op = q.ContainsKey("op") ? q["op"] : null;
                byte[] answer;
                try
                {
                    // getversion skips login. For every other op login runs before run, so a
                    // request without valid credentials is refused even when its op is unknown or
                    // missing.
                    answer = op == "getversion" ? Encoding.ASCII.GetBytes("1.0") : run(op, q, login(ctx.Request), ctx.Request.InputStream, resp);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("SyncServer: " + op + ": " + ex.Message);
                    // The answer is sent with the default status 200; semicolons in the message
                    // become commas so the three fields stay apart, e.g. "a;b" from an IOException
                    // gives "ERROR;a,b;IOException".
                    answer = iso88591.GetBytes("ERROR;" + ex.Message.Replace(';', ',') + ";" + ex.GetType().Name);
                }
                if (answer != null)
                {
                    resp.ContentLength64 = answer.Length;
                    resp.OutputStream.Write(answer, 0, answer.Length);
                }
                resp.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("SyncServer: " + ex);
                resp.Abort();
            }
        }

        /// <summary>The user folder of the account in the basic authorization header.</summary>
        private string login(HttpListenerRequest req)
        {
            string auth = req.Headers["Authorization"];
            if (auth != null && auth.StartsWith("Basic "))
            {
                // Malformed base64 throws a FormatException, which handle turns into an ERROR
                // answer; the split at the first ':' lets passwords contain colons.
                string[] up = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new[] { ':' }, 2);
                string password;
                if (up.Length == 2 && mAccounts.TryGetValue(up[0], out password) && password == up[1])
                {
                    // The user folder is not created here; getfilelist and putfile create what
                    // they need.
                    return Path.Combine(mDataDir, up[0]);
                }
            }
            throw new UnauthorizedAccessException("Anmeldung fehlgeschlagen: Benutzer oder Passwort falsch");
        }

        private byte[] run(string op, Dictionary<string, string> q, string userDir, Stream body, HttpListenerResponse resp)
        {
            switch (op)
            {
                case "getfilelist":
                    // A missing folder or maxdepth key throws KeyNotFoundException, which is
                    // answered as ERROR.
                    string folder = fullPath(userDir, q["folder"]);
                    // Creating the folder lets a new user get an empty list instead of an error.
                    Directory.CreateDirectory(folder);
                    return new FileList(int.Parse(q["maxdepth"]), new[] { "file://" + folder }).toBytes();
                case "getfile":
                    return File.ReadAllBytes(fullPath(userDir, q["file"]));
                case "putfile":
                    string file = fullPath(userDir, q["file"]);
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    // File.Create truncates an existing file, so a failed upload can leave it
                    // partly written.
                    using (FileStream fs = File.Create(file))
                    {
                        body.CopyTo(fs);
                    }
                    if (q.ContainsKey("time"))
                    {
                        File.SetLastWriteTimeUtc(file, FileList.toDateTime(long.Parse(q["time"])));
                    }
                    Console.WriteLine("SyncServer: stored " + file);
                    return Encoding.ASCII.GetBytes("OK;");
                case "getfolder":
                    string dir = fullPath(userDir, q["folder"]);
                    if (!Directory.Exists(dir))
                    {
                        throw new DirectoryNotFoundException("Directory not found \"" + q["folder"] + "\"");
                    }
                    // Set here because headers must be set before handle writes the body.
                    resp.ContentType = "application/x-gtar";
                    MemoryStream ms = new MemoryStream();
                    // The whole archive is built in memory before anything is sent; ToArray still
                    // works after the tar stream has closed the MemoryStream.
                    using (TarOutputStream tar = new TarOutputStream(ms, 1, Encoding.UTF8))
                    {
                        // A depth of int.MaxValue takes the whole tree; each entry's name serves
                        // both as the tar name and, combined with dir, as the file to read.
                        foreach (FileList.Entry e in new FileList(int.MaxValue, new[] { "file://" + dir }).mEntries)
                        {
                            TarEntry te = TarEntry.CreateTarEntry(e.mName);
                            te.Size = e.mSize;
                            te.ModTime = FileList.toDateTime(e.mTime);
                            tar.PutNextEntry(te);
                            using (FileStream fs = File.OpenRead(Path.Combine(dir, e.mName)))
                            {
                                fs.CopyTo(tar);
                            }
                            tar.CloseEntry();
                        }
                    }
                    return ms.ToArray();
                default:
                    throw new InvalidOperationException("Unknown Command \"" + op + "\"");
            }
        }

        /// <summary>A path inside userDir; names outside it are refused.</summary>
        private static string fullPath(string userDir, string name)
        {
            // Leading separators are trimmed so that Path.Combine does not treat the name as
            // rooted. GetFullPath resolves "..": userDir /d/alice with "../bob/x" gives /d/bob/x,
            // which is refused.
            string full = Path.GetFullPath(Path.Combine(userDir, name.TrimStart('/', '\\')));
            // The appended separator rejects siblings such as /d/alice2, while an empty name or
            // "/" gives userDir itself and passes.
            if (full != userDir && !full.StartsWith(userDir + Path.DirectorySeparatorChar))
            {
                throw new UnauthorizedAccessException("Path outside base folder \"" + name + "\"");
            }
            return full;
        }

        private static Dictionary<string, string> query(string rawUrl)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            int i = rawUrl.IndexOf('?');
            // Without '?' the result is empty. Keys are lower-cased but not decoded, and a
            // repeated key keeps its last value.
            foreach (string p in i < 0 ? new string[0] : rawUrl.Substring(i + 1).Split('&'))
            {
                string[] kv = p.Split(new[] { '=' }, 2);
                q[kv[0].ToLowerInvariant()] = kv.Length == 2 ? HttpUtility.UrlDecode(kv[1], iso88591) : "";
            }
            return q;
        }
    }
}
