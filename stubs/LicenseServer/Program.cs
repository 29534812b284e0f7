/*
 * Stand-in for the licence server that the licence screens talk to (zaltalin.ServerAccess.LicenseServerClient:
 * an HTTP POST of form fields to <url>/<command>, answered by a LicenseServerRsp in XML). It issues and
 * checks no licence: every request, whatever its command and fields, is refused with Result "ERROR" and an
 * ErrorInfo that names the refused command (and the licence code, if one was sent). It listens on 127.0.0.1.
 *   mono LicenseServer.exe <port>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Specialized;
using System.Xml.Serialization;
using dradevex;

namespace LicenseServer
{
    public class LicenseServer : StandIn.HttpStandIn
    {

        /// <summary>The requests received, as "command field=value ...", in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public LicenseServer(int port)
        {
            listen("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: LicenseServer.exe <port>");
                return;
            }
            new LicenseServer(int.Parse(args[0]));
            Console.WriteLine("LicenseServer: http://127.0.0.1:" + args[0] + "/ refuses every request");
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void handle(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (var sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = sr.ReadToEnd();
                // Form fields (not System.Web's parser: loading System.Web replaces the test process's configuration system).
                var fields = new NameValueCollection();
                foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    fields[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
                }
                string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
                string command = path[path.Length - 1];
                var sb = new StringBuilder(command);
                foreach (string k in fields.AllKeys)
                    sb.Append(" " + k + "=" + fields[k]);
                lock (Requests)
                    Requests.Add(sb.ToString());
                Console.WriteLine("LicenseServer: " + sb);

                var rsp = new LicenseServerRsp<StringAsXml>
                {
                    Result = "ERROR",
                    ErrorInfo = "Der Lizenzserver lehnt \"" + command + "\" ab"
                        + (string.IsNullOrEmpty(fields["code"]) ? "" : ": der Code \"" + fields["code"] + "\" ist nicht gültig")
                        + " (dieser Server vergibt und prüft keine Lizenzen)."
                };
                var ms = new MemoryStream();
                new XmlSerializer(rsp.GetType()).Serialize(ms, rsp);
                byte[] answer = ms.ToArray();
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = answer.Length;
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("LicenseServer: " + ex);
                ctx.Response.Abort();
            }
        }
    }
}
