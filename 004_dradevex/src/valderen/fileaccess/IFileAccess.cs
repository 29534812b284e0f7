using System;
using System.Collections.Generic;

namespace valderen.fileaccess
{
    public interface IFileAccess : IDisposable
    {
        //entferntes Root
        List<RootEntry> getRoots();

        //entferntes Root und entfernte Directory
        string RemoveRoot(string str);

        //enthaltene files im entfernten bereich
        List<FileEntry> getFiles(string path);

        //upload
        void upload(string localFile, string remoteFolder, long sizeOfexistingFile, Action<string, long, long> progress);

        //download
        void download(string remoteFile, string localFolder, Action<string, long, long> progress);

        //delete (file and folders)
        void delete(FileEntry fe, Action<string, long, long> progress);

        //erzeuge Directory
        FileEntry createDirectory(FileEntry root, string dirName);

        //renameFileEntry
        void renameEntry(FileEntry fe, string newName);

    }

}
