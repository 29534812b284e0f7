/*
 * The HTTP loop that the stand-in servers (SyncServer, GeoServer, LicenseServer) share: listens on a
 * prefix at 127.0.0.1 and hands each request to the server's handle on the thread pool.
 */
using System;
using System.Net;
using System.Threading;

namespace StandIn
{
    public abstract class HttpStandIn : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();

        /// <summary>Starts listening; called once the server's own fields are set.</summary>
        protected void listen(string prefix)
        {
            mListener.Prefixes.Add(prefix);
            mListener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private void serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = mListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => handle(ctx));
            }
        }

        protected abstract void handle(HttpListenerContext ctx);
    }
}
