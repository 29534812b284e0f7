namespace ralnoVan.sync
{
    /// <summary>
    /// Listener interface for progress and error updates
    /// </summary>
    public interface IProgressAndErrorListener
    {
        /// <summary>
        /// called when a new item gets updated
        /// </summary>
        void OnProgressCurrentItem(int level, string item);

        /// <summary>
        /// called when the current item is finished
        /// </summary>
        void OnProgressCurrentItemFinished();

        /// <summary>
        /// called when an error occurs
        /// </summary>
        void OnError(string errorInfo);

        /// <summary>
        /// called when info text occurs
        /// </summary>
        void OnInfo(string info);
    }
}
