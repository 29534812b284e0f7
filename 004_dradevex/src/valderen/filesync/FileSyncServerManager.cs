/*
 * Owns at most one file sync server on port 4999 together with its progress window. start first
 * stops any running server, and stop hides the window and drops both references.
 */
namespace valderen.filesync
{
    public class FileSyncServerManager
    {
        private static FileSyncServerManager mInstance;

        private FileSyncServer mServer;
        private FileSyncServerProgressWindow mServerWindow;

        /// <summary>
        /// Double-checked locking creates the shared instance once, even if several threads call it
        /// at the same time.
        /// </summary>
        public static FileSyncServerManager me()
        {
            if (mInstance == null)
            {
                lock (typeof(FileSyncServerManager))
                {
                    if (mInstance == null)
                    {
                        mInstance = new FileSyncServerManager();
                    }
                }
            }

            return mInstance;
        }
        public FileSyncServerManager()
        {
        }

        /// <summary>
        /// Stopping first keeps only one server per manager; the window is created before the
        /// server starts, tied to ctrl.
        /// </summary>
        public void start(System.Windows.Forms.Control ctrl)
        {
            stop();
            this.mServer = new FileSyncServer(4999, dradevex.Directories.NavbrDeviceManager.me());
            this.mServerWindow = new FileSyncServerProgressWindow(ctrl, null, this.mServer);
            this.mServer.start();
        }

        /// <summary>
        /// Does nothing if no server exists; otherwise it clears both fields so a later start
        /// begins fresh.
        /// </summary>
        public void stop()
        {
            if (this.mServer != null)
            {
                this.mServer.stop();
                this.mServer = null;
                this.mServerWindow.Hide();
                this.mServerWindow = null;
            }
        }

    }
}
