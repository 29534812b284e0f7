/*
 * Writes an HTTP response to a caller-supplied stream. The header collects status and content
 * length and is written once, either by sendHeader or by the first getStream call. Each send
 * method fills in the header and then writes its body through getStream, so the header comes
 * before the body.
 */
using System;
using System.Net;
using System.IO;
using System.Text;

namespace valderen.webserver
{
    public class HttpResponse
    {
        public HttpResponseHeader Header { get; private set; }
        /// <summary>
        /// Set once the header is written, so sendHeader throws on a second write and getStream
        /// skips writing it again.
        /// </summary>
        internal bool headerSent = false;
        private Stream ResponseStream { get;  set; }
        public HttpResponse(Stream str)
        {
            this.Header = new HttpResponseHeader();
            this.ResponseStream = str;
        }

        public void sendHeader()
        {
            if (this.headerSent)
                throw new Exception("Header was already sent!");

            Header.Write(this.ResponseStream);
            this.headerSent = true;
        }

        public void sendHeaderAuto()
        {
            #region html wrapping
            var b = new StringBuilder();
            b.Append("<html>");
            b.Append("<body>");
            // The page names the status already in the header, because sendHeaderAuto does not
            // change it.
            b.Append("<h1>").Append(Header.Status.Code + " - " + Header.Status.Name).Append("</h1>");
            b.Append("</body>");
            b.Append("</html>");
            string msg = b.ToString();
            #endregion

            byte[] data = Encoding.ASCII.GetBytes(msg);
            
            // The length must be set before getStream, since that call writes the header.
            Header.setContentLength(data.Length);
            var s = this.getStream();
            s.Write(data, 0, data.Length);
        }

        public Stream getStream()
        {
            if(!this.headerSent)
            {
                this.sendHeader();
            }
            return this.ResponseStream;
        }

        public void sendData(byte[] data)
        {
            // If the header was already sent, this status and length never reach the stream.
            this.Header.Status = HttpStatusCode.OK;
            this.Header.setContentLength(data.Length);
            var str = this.getStream();
            str.Write(data, 0, data.Length);
        }

        public void sendString(string str)
        {
            this.sendData(Encoding.ASCII.GetBytes(str));
        }

        public void sendFile(string filename)
        {
            var f = new FileInfo(filename);

            this.Header.Status = HttpStatusCode.OK;
            // The size is taken from the file before it is opened.
            this.Header.setContentLength((int)f.Length);
            var os = this.getStream();
            byte[] buffer = new byte[4096];

            using (var fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                while (true)
                {
                    // The file is copied in 4096-byte chunks until Read returns 0 at end of file.
                    int read = fs.Read(buffer, 0, buffer.Length);
                    if (read <= 0) break;
                    os.Write(buffer, 0, read);
                }
            }
        }
    }
}
