/*
 * Builds an HTTP request header one line at a time. The first line passed to addLine must be the
 * request line, which sets the method, the URI and the query parameters; every later line is read
 * as a "name: value" header. getProperty looks in the headers first and then in the query
 * parameters, and the chunked, content-length and POST members are built on it. Only GET and POST
 * are accepted. Parameters stays null until the request line is added, so getProperty must not be
 * called before that.
 */
using System;
using System.Collections.Generic;

namespace valderen.webserver
{
    public class HttpRequestHeader
    {
        /// <summary>
        /// Every accepted line is kept in arrival order; its count tells addLine whether the next
        /// line is the request line.
        /// </summary>
        private List<string> RawLines = new List<string>();

        /// <summary>
        /// Header names are stored lower-cased, so lookups must use lower-case names.
        /// </summary>
        private Dictionary<string, string> Properties = new Dictionary<string, string>();

        public string Operation { get; private set; }    // GET, POST

        public Uri Uri { get; private set; }

        public Dictionary<string, string> Parameters { get; private set; }

        public string getProperty(string name)
        {
            string val = null;
            if (this.Properties.TryGetValue(name, out val))
            {
                return val;
            }
            else
            {
                if (this.Parameters.TryGetValue(name, out val))
                {
                    return val;
                }
            }
            return null;
        }

        public bool IsChunkedData
        {
            get
            {
                // Compared exactly, so a value such as "Chunked" or "gzip, chunked" counts as not
                // chunked.
                return getProperty("transfer-encoding") == "chunked";
            }
        }

        public int getContentLength()
        {
            string s = getProperty("content-length");
            if (s != null)
            {
                // Convert.ToInt32 throws for a non-numeric value; a missing header gives 0.
                return Convert.ToInt32(s);
            }
            else
            {
                return 0;
            }
        }

        public bool IsPost
        {
            get
            {
                return Operation == "POST";
            }
        }

        internal bool isValid()
        {
            if (Operation == "GET" || Operation == "POST")
            {
                return true;
            }
            return false;
        }

        internal void addLine(string line)
        {
            if (RawLines.Count == 0)
            {
                // Example: "GET /a?b=1 HTTP/1.1" splits into three parts; a target containing a
                // space gives more parts and is rejected.
                string[] segm = line.Split(' ');
                if (segm.Length != 3)
                {
                    throw new Exception("Invalid start of HTTP Request, 3 Segments expected \"" + line + "\"!");
                }
                else
                {
                    this.Operation = segm[0];
                    if (this.Operation != "GET" && this.Operation != "POST")
                    {
                        throw new Exception("Unkown HTTP Operation: \"" + this.Operation + "\"!");
                    }
                    // The request target is relative, so a fixed host is prepended to let Uri
                    // parse the path and query.
                    this.Uri = new Uri("http://localhost" + segm[1]);
                    this.Parameters = extractQueryParameters(this.Uri);
                }
            }
            else
            {
                int colon = line.IndexOf(':');
                if (colon >= 0)
                {
                    // Names are trimmed and lower-cased, values only trimmed. A repeated header
                    // keeps its first value, and lines without a colon are only stored raw.
                    string key = line.Substring(0, colon).Trim().ToLower();
                    string val = line.Substring(colon + 1).Trim();
                    if (!this.Properties.ContainsKey(key))
                    {
                        this.Properties[key] = val;
                    }
                }
            }


            this.RawLines.Add(line);
        }

        private static Dictionary<string, string> extractQueryParameters(Uri uri)
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            string query = uri.Query;
            if (query.StartsWith("?"))
            {
                query = query.Substring(1);
            }
            // Example: "?A=1&b&A=2" gives "a" mapped to "1" and "b" mapped to null, and the second
            // A is dropped. Keys without "=" keep their case, values are not URL-decoded, and an
            // empty query yields one key "" mapped to null.
            string[] parts = query.Split('&');
            foreach (string p in parts)
            {
                string key = null;
                string val = null;
                string[] subp = p.Split(new char[] { '=' }, 2);
                if (subp.Length == 2)
                {
                    key = subp[0].ToLower();
                    val = subp[1];
                }
                else
                {
                    key = p;
                }

                if (key != null && !ps.ContainsKey(key))
                {
                    ps[key] = val;
                }
            }
            return ps;
        }
    }
}
