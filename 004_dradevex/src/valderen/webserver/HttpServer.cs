/*
 * Runs a minimal HTTP server over TCP. start launches a background thread that listens on the port
 * and hands each accepted connection to a thread of its own. That thread parses the request header
 * and body and builds a response on the same stream. It passes both to processRequest, which by
 * default calls the OnRequest delegate, and then closes the connection. stop ends the accept loop
 * by stopping the listener.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using dradevex.Threading;

namespace valderen.webserver
{
    public class HttpServer
    {
        private int Port;
        private TcpListener Listener = null;
        private ProtectedThread WaitingForConnectionThread = null;

        /// <summary>
        /// Handler called for each valid request; when it is null, requests get only the automatic
        /// header.
        /// </summary>
        public DelOnRequest OnRequest = null;

        public delegate void DelOnRequest(HttpRequest requ, HttpResponse resp);

        public HttpServer(int port)
        {
            this.Port = port;
        }

        public virtual void start()
        {
            this.WaitingForConnectionThread = new ProtectedThread(startInternal);
            this.WaitingForConnectionThread.Start();
        }

        public virtual void stop()
        {
            // Stopping the listener makes the blocked AcceptTcpClient throw, and the catch in
            // startInternal logs it, ending the accept loop.
            this.Listener.Stop();
        }


        private void startInternal()
        {
            try
            {


                Listener = new TcpListener(Port);
                Listener.Start();

                while (true)
                {
                    // Wait for incoming connection
                    {
                        // Blocks until a client connects; client is declared inside the loop, so
                        // each thread's closure gets its own connection.
                        TcpClient client = Listener.AcceptTcpClient();
                        if (client != null)
                        {
                            new ProtectedThread(delegate { processClient(client); }).Start();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Server Stopped, " + ex);
            }

        }



        protected virtual void processClient(TcpClient client)
        {



            Console.WriteLine(" >>> Begin-Client: " + Thread.CurrentThread.GetHashCode());
            // Get a stream object for reading and writing
            Stream stream = client.GetStream();


            // ISO-8859-1 maps each byte to one character, so header bytes are read without
            // decoding errors.
            StreamReader sr = new StreamReader(stream, System.Text.Encoding.GetEncoding("iso-8859-1"));


            HttpRequest request = new HttpRequest();
            request.readHeader(sr);

            // A request whose header is invalid gets no response; the connection is just closed.
            if (request.Header.isValid())
            {


                request.readBody(sr);

                try
                {
                    HttpResponse response = new HttpResponse(stream);

                    processRequest(request, response);

                    // If the handler wrote nothing, a header is still sent so the client receives
                    // a reply.
                    if (!response.headerSent)
                    {
                        response.sendHeaderAuto();
                    }


                }
                catch (Exception ex)
                {
                    Console.WriteLine("ERROR1: " + ex);
                }
                // Closing runs even when the handler threw, since the catch above only logs the
                // exception.
                try
                {

                    stream.Close();
                    client.Close();
                }
                catch (Exception eex)
                {
                    Console.WriteLine("ERROR2: " + eex);

                }
            }
            else
            {
                try
                {
                    client.Close();
                }
                catch (Exception eex)
                {
                    Console.WriteLine("ERROR: " + eex);
                }
            }

            Console.WriteLine(" >>> End-Client: " + Thread.CurrentThread.GetHashCode());

        }


        protected virtual void processRequest(HttpRequest request, HttpResponse response)
        {
            if (OnRequest != null)
            {
                OnRequest(request, response);
            }
        }


    }
}
