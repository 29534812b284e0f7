/*
 * Configures a file explorer's local and remote sides: their roots, the local file to preselect,
 * how entries are sorted and how each tree is set up.
 */
using System;
using System.Collections.Generic;
using valderen.fileaccess;
using dradevex.Directories;


namespace dradevex.gui
{
    /// <summary>
    /// Strategie, um Local oder Remote zu ändern
    /// </summary>
    public interface IFileExplorerFormUsageStrategy
    {
        string getLocalRoot();

        string getLocalFileToSelect();
        IEnumerable<FileEntry> sortEntriesLocal(IEnumerable<FileEntry> entries);
        IEnumerable<FileEntry> sortEntriesRemote(IEnumerable<FileEntry> entries);

        /// <summary>
        /// Settable callbacks for announcing that the local or remote side changed.
        /// </summary>
        Action LocalChanged { get; set; }
        Action RemoteChanged { get; set; }
        string getRemoteRoot();

        void ConfigureLocalTree(FileExplorerTree tree);
        void ConfigureRemoteTree(FileExplorerTree tree);
    }
}
