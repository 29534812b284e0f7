/*
 * Declares the operations of a file or directory connection that is also a stream, input, output
 * and plain connection. It covers queries such as name, URL, path, existence, permissions, sizes
 * and modification time, as well as listing, creating, deleting, renaming and truncating.
 * openOutputStream writes starting at a given byte offset.
 */
using java.io;
using java.util;

namespace javax.microedition.io.file {
    public interface FileConnection : StreamConnection, InputConnection, OutputConnection, Connection {
        string getName();
        string getURL();
        Enumeration list(string pattern, bool includeHidden);
        Enumeration list();
        void delete();
        string getPath();
        bool isOpen();
        void create();
        bool canRead();
        bool canWrite();
        bool exists();
        bool isDirectory();
        bool isHidden();
        
        long lastModified();
        void mkdir();
        void rename(string newName);
        OutputStream openOutputStream(long byteOffset);
        long totalSize();
        long availableSize();
        long usedSize();
        long directorySize(bool includeSubDirs);
        long fileSize();
        void setReadable(bool readable);
        void setWritable(bool writable);
        void setHidden(bool hidden);
        void truncate(long byteOffset);
        void setFileConnection(string fileName);
        bool checkWriteablePath();
    }
}
