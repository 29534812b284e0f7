/*
 * Implements the form usage strategy with no configuration: both roots and the file to select are
 * null, both tree configuration hooks do nothing, and entry sequences come back unchanged in their
 * given order. The change callbacks are only stored.
 */
using System;
using System.Collections.Generic;
using valderen.fileaccess;

namespace dradevex.gui
{
  public class NoStrategy : IFileExplorerFormUsageStrategy 
  {
    public Action LocalChanged { get; set; }
    public Action RemoteChanged { get; set; }

    public string getLocalRoot()
    {
      return null;
    }

    public string getLocalFileToSelect()
    {
      return null;
    }

    public string getRemoteRoot()
    {
      return null;
    }
    public void ConfigureLocalTree(FileExplorerTree tree)
    {}

    public void ConfigureRemoteTree(FileExplorerTree tree)
    {}

    public IEnumerable<FileEntry> sortEntriesLocal(IEnumerable<FileEntry> entries)
    {return entries;}

    public IEnumerable<FileEntry> sortEntriesRemote(IEnumerable<FileEntry> entries)
    {return entries;}

  }

}
