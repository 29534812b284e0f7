/*
 * Wraps a path in a FileInfo, which is only stored here.
 */
namespace java.io {
    public class File {
        private System.IO.FileInfo mFileInfo;

        public File(string fileName) {
            mFileInfo = new System.IO.FileInfo(fileName);
        }
    }
}
