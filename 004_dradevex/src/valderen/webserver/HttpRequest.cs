/*
 * Reads one HTTP request from a text reader into a header object and, for POST requests, a body
 * string. readHeader must run first, because readBody relies on the parsed header to decide
 * whether there is a body, whether it is chunked and how long it is. Body stays null whenever no
 * body was read.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Threading;

namespace valderen.webserver
{
    public class HttpRequest
    {
        public HttpRequestHeader Header { get; private set; }
        public StringBuilder Body { get; private set; }

        public HttpRequest()
        {
            this.Header = new HttpRequestHeader();
        }

        /// <summary>
        /// Copies the stream to dstFile in 1024-byte blocks until Read returns zero or less.
        /// </summary>
        internal void dbgReadToFile(Stream str,string dstFile)
        {
            using(var fs = File.Create(dstFile))
            {
                byte[] buffer = new byte[1024];

                while (true)
                {

                    int read = str.Read(buffer, 0, buffer.Length);

                    if (read <= 0)
                        break;

                    fs.Write(buffer, 0, read);

                }
            }
        }

        internal void readHeader(StreamReader rd)
        {
            // Each header line is echoed to the console, tagged with the current thread's hash
            // code.
            Console.WriteLine(" *** Begin-ReadHeader *** "+ Thread.CurrentThread.GetHashCode());
            while (true)
            {
                string line = rd.ReadLine();
                Console.WriteLine("   "+Thread.CurrentThread.GetHashCode() + " line: " + line);

                // The header ends at the first blank or whitespace-only line, or at the end of the
                // stream.
                if (line == null || line.Trim().Length == 0)
                    break;

                this.Header.addLine(line);
            }
            Console.WriteLine(" *** End-ReadHeader *** " + Thread.CurrentThread.GetHashCode());
        }

        internal void readBody(StreamReader rd)
        {
            if (Header.IsPost==false)
            {
                // Es werden nur POST-requests ausgewertet keine GET-requests!
                return;
            }


            // A chunked body is a series of hex length lines, each followed by its data and a line
            // break, and it ends with a zero-length chunk.
            if (Header.IsChunkedData)
            {
                this.Body = new StringBuilder();

                char[] buffer = new char[2 * 1024];
                while (true)
                {
                    // Chunklänge wird in HEX angegeben!
                    String line = rd.ReadLine();
                    // The length is parsed as base 16, so "1A" gives 26. A null line at the end of
                    // the stream converts to 0 and ends the body. "FFFFFFFF" converts to -1 and is
                    // rejected below.
                    int chunkLength = Convert.ToInt32(line, 16);

                    // chunklength = 0 => ENDE?!
                    if (chunkLength == 0)
                        return;

                    if (chunkLength < 0)
                    {
                        throw new Exception("Invalid chunk length: " + line);
                    }

                    int remaining = chunkLength;
                    while (remaining > 0)
                    {
                        // Reads at most the buffer size or what is left of the chunk. Running out
                        // of data mid-chunk throws with the amount received.
                        int read = rd.ReadBlock(buffer, 0, Math.Min(buffer.Length, remaining));

                        if (read <= 0)
                        {
                            throw new Exception("Could not read complete chunk data, actual: " + (chunkLength - remaining) + " expected: " + chunkLength);
                        }

                        this.Body.Append(buffer, 0, read);
                        remaining -= read;
                    }
                    rd.ReadLine(); // chunk beginnt mit CRLF und 2 bytes werden skipped. => also brauchen wir ein readline!
                }
            }
            else
            {
                // A plain body is read up to Content-Length, counted in characters decoded by the
                // reader, in blocks of at most 2048. An early end of stream just stops with a
                // shorter body. A length of zero or less leaves Body null.
                int content_length = Header.getContentLength();

                if (content_length > 0)
                {
                    char[] buffer = new char[Math.Min(content_length, 2 * 1024)];
                    this.Body = new StringBuilder();
                    int remaining = content_length;
                    while (remaining > 0)
                    {
                        int read = rd.ReadBlock(buffer, 0, Math.Min(buffer.Length, remaining));

                        if (read <= 0)
                            break;

                        this.Body.Append(buffer, 0, read);
                        remaining -= read;
                    }
                }
            }

        }
    }
}
