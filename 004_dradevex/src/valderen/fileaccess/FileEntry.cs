/*
 * Describes one entry of a storage listing: an immutable name, directory flag, size and change
 * timestamp, plus a full path the caller may fill in later.
 */
namespace valderen.fileaccess
{
    public class FileEntry
    {
        public string Name { get; private set; }
        public bool IsDirectory { get; private set; }
        public long FileSize { get; private set; }
        public long LastChangeTimeStamp { get; private set; }
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public string FullPathName { get; set; }

        public FileEntry(string name, bool is_directory, long filesize, long changedTimeStamp)
        {
            Name = name;
            IsDirectory = is_directory;
            FileSize = filesize;
            LastChangeTimeStamp = changedTimeStamp;
        }

        /// <summary>
        /// Directories print in brackets, for example "[maps]". Files print with their size, for
        /// example "a.txt (120)".
        /// </summary>
        public override string ToString()
        {
            if (IsDirectory)
            {
                return "[" + Name + "]";
            }
            else
            {
                return Name + " (" + FileSize + ")";
            }
        }
    }
}
