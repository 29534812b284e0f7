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
        void rename(string p0);
        OutputStream openOutputStream(long byteOffset);
        long totalSize();
        long availableSize();
        long usedSize();
        long directorySize(bool p0);
        long fileSize();
        void setReadable(bool p0);
        void setWritable(bool p0);
        void setHidden(bool p0);
        void truncate(long p0);
        void setFileConnection(string p0);
        bool checkWriteablePath();
    }
}
