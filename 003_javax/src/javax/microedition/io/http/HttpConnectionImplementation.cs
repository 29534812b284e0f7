/*
 * Implements the MIDP HttpConnection interface on a .NET HttpWebRequest. Method, headers and body
 * must all be set before the first call that reads the response. The private response property
 * sends the request once: it closes any open request stream, fetches the response and caches it
 * for every later status, header, length and stream call. URI parts come from the parsed
 * System.Uri, not from the request. close releases the response only if one was fetched.
 */
using java.lang;
using java.util;
using System;
using System.IO;
using System.Net;

namespace javax.microedition.io.http {
    public class HttpConnectionImplementation : HttpConnection {
        HttpWebRequest request;
        System.Uri uri;
        private java.io.OutputStream ostream;
        private HttpWebResponse _response;
        public HttpConnectionImplementation(String url, bool timeouts)
        {
            uri = new System.Uri(url);
            request = (HttpWebRequest)WebRequest.Create(url);
            // Timeout is in milliseconds, so both the response wait and each stream read or write
            // are limited to 16 seconds; without the flag the HttpWebRequest defaults stay.
            if (timeouts)
            {
                // Leichte Timeouts für mehr Response:
                request.Timeout = 16 * 1000;
                request.ReadWriteTimeout = 16000;

            }
        }
        private HttpWebResponse response
        {
            get
            {
                if (_response == null)
                {
                    // Closing the request stream completes the body before GetResponse sends it,
                    // so a caller that wrote a body need not close the stream itself.
                    if (ostream!=null){
                        ostream.close();
                    }
                    try
                    {
                        _response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException e) when (e.Response is HttpWebResponse)
                    {
                        // A failing status such as 404 arrives as a WebException carrying the
                        // response; keeping that response lets getResponseCode report 404 instead
                        // of throwing. Timeouts and connection failures carry no HttpWebResponse
                        // and propagate.
                        _response = (HttpWebResponse)e.Response;
                    }
                    // The request body is finished once a response exists, so the stream reference
                    // is dropped.
                    ostream = null;
                }
                return _response;
            }
        }
        #region Connection
        #endregion
        #region ContentConnection
        public string getURL() {
            return uri.AbsoluteUri;
        }
        public string getQuery() {
          return uri.Query;
        }
        public string getHost() {
            return uri.Host;
        }
        public string getProtocol() {
            // Fixed "http", whatever the URI's scheme.
            return "http";
        }
        public int getPort() {
            return uri.Port;
        }
        #endregion
        #region HttpConnection
        public void setRequestProperty(System.String key,System.String value) {
            // These three are restricted headers that HttpWebRequest.Headers.Add rejects with an
            // ArgumentException, so they go to the matching request properties instead; the key
            // comparison is case-sensitive.
            if (key == "Content-Length")
            {
                // Convert.ToInt64 throws FormatException for a non-numeric value.
                request.ContentLength = Convert.ToInt64(value);
                return;
            }
            if (key == "Content-Type")
            {
                request.ContentType = value;
                return;
            }
            if (key == "User-Agent")
            {
                request.UserAgent = value;
                return;
            }
            request.Headers.Add(key, value);
        }
        public int getResponseCode() { 
            return (int)response.StatusCode;
        }
        public void setRequestMethod(System.String method) { request.Method = method; }
        public long getDate(){
            // Reports the current local clock in milliseconds since Date.JavaEpoch, not the
            // response's Date header, and does not send the request.
            return (long)((DateTime.Now - java.util.Date.JavaEpoch).TotalMilliseconds);
        }
        public string getHeaderField(int n) {
            // An index at or beyond the header count yields null, so callers can loop until null;
            // reading any header sends the request first.
            return n < response.Headers.Count ? response.Headers.Get(n) : null;
        }
        public string getHeaderField(string name) { return response.Headers[name]; }
        public string getHeaderFieldKey(int n) { return n < response.Headers.Count ? response.Headers.GetKey(n) : null; }
        public int getHeaderFieldInt(string name, int def)
        {
            int v;
            // A missing header passes null to TryParse, which fails, so def is returned; "abc"
            // also gives def.
            return int.TryParse(getHeaderField(name), out v) ? v : def;
        }
        public long getHeaderFieldDate(string name, long def)
        {
            DateTime d;
            // The parsed time is converted to UTC and counted in milliseconds from Date.JavaEpoch;
            // missing or unparsable headers return def, which is 0 for the two callers below.
            return DateTime.TryParse(getHeaderField(name), out d) ? (long)((d.ToUniversalTime() - java.util.Date.JavaEpoch).TotalMilliseconds) : def;
        }
        public long getLastModified() { return getHeaderFieldDate("Last-Modified", 0); }
        public long getExpiration() { return getHeaderFieldDate("Expires", 0); }
        public string getFile() { return uri.AbsolutePath; }
        /// <summary>
        /// Uri.Fragment includes the leading '#': "#top" gives "top", and no fragment gives null.
        /// </summary>
        public string getRef() { return uri.Fragment.Length > 0 ? uri.Fragment.Substring(1) : null; }
        public string getRequestMethod() { return request.Method; }
        public string getRequestProperty(string key) { return request.Headers[key]; }
        public string getResponseMessage() { return response.StatusDescription; }
        #endregion
        #region StreamConnection
        #endregion
        #region ContentConnection
        public string getType() { return getHeaderField("Content-Type"); }
        public string getEncoding() { return getHeaderField("Content-Encoding"); }
        public long getLength()
        {
            // An absent or blank header gives -1; the value is parsed as int, so one above
            // int.MaxValue throws OverflowException.
            String l = response.Headers[HttpResponseHeader.ContentLength];
            if (l != null && l.Trim().Length > 0)
            {
                return Convert.ToInt32(l);
            }
            return -1;
        }
        #endregion
        #region InputConnection
        public java.io.InputStream openInputStream()
        {
            // Sends the request through the response property if it has not been sent yet.
            return new java.io.InputStream(response.GetResponseStream());
        }

        public java.io.DataInputStream openDataInputStream()
        {
            return new java.io.DataInputStream(openInputStream());
        }

        #endregion
        #region Connection
        public  void close()
        {
            // Only a fetched response is released; if no response was read, nothing is closed.
            if (_response != null)
            {
                _response.Close();
            }
        }
        #endregion
        #region OutputConnection
        public java.io.OutputStream openOutputStream()
        {
            // GetRequestStream must come before any response read. The wrapper is kept in ostream
            // so the response property can close it, and each call replaces the stored wrapper.
            ostream = new java.io.OutputStream(request.GetRequestStream());
            return ostream;
        }
        public java.io.DataOutputStream openDataOutputStream()
        {
            return new java.io.DataOutputStream(openOutputStream());
        }
        #endregion
    }
}
