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
                    if (ostream!=null){
                        ostream.close();
                    }
                    try
                    {
                        _response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException e) when (e.Response is HttpWebResponse)
                    {
                        _response = (HttpWebResponse)e.Response;
                    }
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
            return "http";
        }
        public int getPort() {
            return uri.Port;
        }
        #endregion
        #region HttpConnection
        public void setRequestProperty(System.String p0,System.String p1) {
            if (p0 == "Content-Length")
            {
                request.ContentLength = Convert.ToInt64(p1);
                return;
            }
            if (p0 == "Content-Type")
            {
                request.ContentType = p1;
                return;
            }
            if (p0 == "User-Agent")
            {
                request.UserAgent = p1;
                return;
            }
            request.Headers.Add(p0, p1);
        }
        public int getResponseCode() { 
            int rc = (int)response.StatusCode;
            return rc;
        }
        public void setRequestMethod(System.String p0) { request.Method = p0; }
        public long getDate(){
            return (long)((DateTime.Now - java.util.Date.JavaEpoch).TotalMilliseconds);
        }
        public string getHeaderField(int p0) {
            return p0 < response.Headers.Count ? response.Headers.Get(p0) : null;
        }
        public string getHeaderField(string p0) { return response.Headers[p0]; }
        public string getHeaderFieldKey(int p0) { return p0 < response.Headers.Count ? response.Headers.GetKey(p0) : null; }
        public int getHeaderFieldInt(string p0, int p1)
        {
            int v;
            return int.TryParse(getHeaderField(p0), out v) ? v : p1;
        }
        public long getHeaderFieldDate(string p0, long p1)
        {
            DateTime d;
            return DateTime.TryParse(getHeaderField(p0), out d) ? (long)((d.ToUniversalTime() - java.util.Date.JavaEpoch).TotalMilliseconds) : p1;
        }
        public long getLastModified() { return getHeaderFieldDate("Last-Modified", 0); }
        public long getExpiration() { return getHeaderFieldDate("Expires", 0); }
        public string getFile() { return uri.AbsolutePath; }
        public string getRef() { return uri.Fragment.Length > 0 ? uri.Fragment.Substring(1) : null; }
        public string getRequestMethod() { return request.Method; }
        public string getRequestProperty(string p0) { return request.Headers[p0]; }
        public string getResponseMessage() { return response.StatusDescription; }
        #endregion
        #region StreamConnection
        #endregion
        #region ContentConnection
        public string getType() { return getHeaderField("Content-Type"); }
        public string getEncoding() { return getHeaderField("Content-Encoding"); }
        public long getLength()
        {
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
            if (_response != null)
            {
                _response.Close();
            }
        }
        #endregion
        #region OutputConnection
        public java.io.OutputStream openOutputStream()
        {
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
