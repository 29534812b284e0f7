/*
 * Configures the two trees of the file explorer form for moving tracks between a local disk folder
 * and a remote "tracks" root. Sort choices from each tree's order button become ordering functions
 * that the sort methods apply, after which the matching change callback fires so the form can
 * refresh. Transfers run through FileAccessHelpers with a per-file hook that can rewrite a track
 * into another format before it is copied. FileTransferStrategy reuses all of this with other
 * roots and no track file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using valderen.fileaccess;
using dradevex;


namespace dradevex.gui
{
/// <summary>
/// Use in FileExplorerForm to configure it as track transfer dialog
/// </summary>
public class TrackTransferStrategy : IFileExplorerFormUsageStrategy
{
  public Action LocalChanged { get; set; }
  public Action RemoteChanged { get; set; }

  /// <summary>
  /// Track the dialog was opened for; may be null, and then the local root comes from the last used
  /// track directory.
  /// </summary>
  string trackFile;

  /// <summary>
  /// Stay null until the user picks an ordering, so the sort methods return entries as given until
  /// then.
  /// </summary>
  Func<IEnumerable<FileEntry>, IEnumerable<FileEntry>> orderByLocal;
  Func<IEnumerable<FileEntry>, IEnumerable<FileEntry>> orderByRemote;

  public TrackTransferStrategy(string trackFile)
  {
    this.trackFile = trackFile;
  }

  public string getLocalFileToSelect()
  {
    // Only the name part is returned, e.g. "C:\t\run.gpx" gives "run.gpx"; a null track file gives
    // null.
    return Path.GetFileName(trackFile);
  }
  public virtual string getLocalRoot() {
    if (trackFile == null) {
      return ApemapDirectories.Pc.Working.LastTrackDir;
    }
    return Path.GetDirectoryName(trackFile);
  }

  public virtual string getRemoteRoot() {
    return "tracks";
  }

  public IEnumerable<FileEntry> sortEntriesLocal(IEnumerable<FileEntry> entries)
  {
    if (orderByLocal == null) {
      return entries;
    }

    return orderByLocal(entries);
  }

  public IEnumerable<FileEntry> sortEntriesRemote(IEnumerable<FileEntry> entries)
  {
    if (orderByRemote == null) {
      return entries;
    }
    return orderByRemote(entries);
  }

  public void ConfigureLocalTree(FileExplorerTree tree)
  {
    tree.ShowFiles = true; 

    // Replaces the local ordering, notifies LocalChanged and stores the mode as a string under
    // settings/last_ordering_local; that stored value is passed back in as the initial choice.
    tree.enableOrderButton(true, selectedSortMode => 
    {
      orderByLocal = convertSortingToFunction(selectedSortMode);
      if (LocalChanged != null) {
        LocalChanged();
      }
      Properties.inst().setString("settings", "last_ordering_local", selectedSortMode+"");
    }, Properties.inst().getString("settings", "last_ordering_local"), null);

    tree.enableHomeButton(true, () =>
      {
        // The remembered directory is reset before the data source is rebuilt, but getLocalRoot
        // reads it only when no track file was given; otherwise the track file's folder is used
        // again.
        ApemapDirectories.Pc.Working.LastTrackDir = 
          ApemapDirectories.Pc.Working.TrackDir;
        var dataSource = new DiskFileAccess(getLocalRoot());
        tree.DataSource = dataSource;
        // Cleared so the next folder dialog starts at getLocalRoot.
        currentLocalDirectory = null;
      }
    );
    tree.enableChangeDirectoryButton(true, () => {
      var folderDialog = new FolderBrowserDialog();
      folderDialog.SelectedPath = getCurrentLocalDirectory();
      // Only on OK does the chosen folder become the current directory, the remembered track
      // directory and the new tree source; cancel changes nothing.
      if (folderDialog.ShowDialog() == DialogResult.OK) {
        currentLocalDirectory = folderDialog.SelectedPath;
        var dataSource = new DiskFileAccess(folderDialog.SelectedPath);
        ApemapDirectories.Pc.Working.LastTrackDir = currentLocalDirectory;
        tree.DataSource = dataSource;
      }
    });
    // The selected converter is read at transfer time, not in this callback.
    tree.enableOptionsCombo(true, item => {},
      new TrackConverterToXxx(
                              "als GPX speichern"
                              , ".gpx")
      , new TrackConverterToXxx(
                                "als TRK speichern"
                                , ".trk")
    );

    // The selected option decides the conversion per file: a TrackConverterToXxx writes the file
    // in its format and that new path is transferred, while any other selection passes the file
    // through. finished runs after the transfer call returns.
    tree.FileTransferAction += (src, dst, finished) =>
      {
        FileAccessHelpers.transferFolderOrFile(
          src.FileAccess, src.FileEntry, 
          dst.FileAccess, dst.FileEntry, 
          (file) => {
            var opt = tree.SelectedOption as TrackConverterToXxx;
            if (opt != null) {
              return opt.convert(file);
            }
            return file;
          }
        );
        finished();
      };
  }

  public void ConfigureRemoteTree(FileExplorerTree tree)
  {
    tree.ShowFiles = true;

    tree.enableOrderButton(true, selectedSortMode => 
    {
      changeSortingRemote(selectedSortMode);
      Properties.inst().setString("settings", "last_ordering_remote", selectedSortMode+"");
    }, Properties.inst().getString("settings", "last_ordering_remote"), null);
    
    tree.FileTransferAction += (src, dst, finished) =>
      {
        FileAccessHelpers.transferFolderOrFile(
          src.FileAccess, src.FileEntry, 
          dst.FileAccess, dst.FileEntry,
          (file) => { 
            // Remote-side transfers always convert known track formats to .trk, regardless of the
            // selected option.
            return TrackConverterToXxx.convertToTrk(file, ".trk"); 
          }
        );
        finished();
      };
  }

  /// <summary>
  /// Any mode that matches none of the four, including null, falls back to name ascending.
  /// </summary>
  static Func<IEnumerable<FileEntry>, IEnumerable<FileEntry>> convertSortingToFunction(object sortingMode)
  {
    if (sortingMode == FileExplorerTree.SortNameAscending) {
      return FileAccessHelpers.OrderBy_NameAscending;
    } else if (sortingMode == FileExplorerTree.SortNameDescending) {
      return FileAccessHelpers.OrderBy_NameDescending;
    } else if (sortingMode == FileExplorerTree.SortDateAscending) {
      return FileAccessHelpers.OrderBy_DateAscending;
    } else if (sortingMode == FileExplorerTree.SortDateDescending) {
      return FileAccessHelpers.OrderBy_DateDescending;
    }
    return FileAccessHelpers.OrderBy_NameAscending;
  }

  void changeSortingLocal(object sortingMode)
  {
  }

  void changeSortingRemote(object sortingMode)
  {
    orderByRemote = convertSortingToFunction(sortingMode);
    if (RemoteChanged != null) {
      RemoteChanged();
    }
  }

  /// <summary>
  /// Folder chosen with the change directory button; null means use getLocalRoot.
  /// </summary>
  string currentLocalDirectory;

  string getCurrentLocalDirectory()
  {
    if (currentLocalDirectory != null) {
      return currentLocalDirectory;
    }
    return getLocalRoot();
  }


  /// <summary>
  /// Combo option item; ToString supplies the displayed Name.
  /// </summary>
  public class TrackConverterToXxx
  {
    public string Name { get; set; }
    public string DestExt { get; set; }

    public TrackConverterToXxx(string name, string ext)
    {
      Name = name;
      DestExt = ext;
    }

    public string convert(string file)
    {
      return convertToTrk(file, DestExt);
    }

    public override string ToString()
    {
      return Name;
    }

    static bool isKnownTrackFormat(string ext)
    {
      // Null or empty is never a track; a leading dot is stripped so ".gpx" and "gpx" check the
      // same listed extension.
      if (string.IsNullOrEmpty(ext)) {
        return false;
      }

      if (ext.startsWith(".")) {
        ext = ext.substring(1);
      }

      return TrackStorageFactory.getTrackExtentions().Where(f => f.Extention == ext).FirstOrDefault() != null;
    }

    /// <summary>
    /// Writes a converted copy beside the source and returns its path, or returns the input
    /// unchanged when the extension is unknown or already equals destExt. E.g. "d\run.GPX" with
    /// ".trk" lowercases to ".gpx"; if that is known, the track is loaded and saved as "d\run.trk",
    /// replacing any existing file.
    /// </summary>
    public static string convertToTrk(string filename, string destExt)
    {
      var ext = Path.GetExtension(filename).ToLower();
      if (!isKnownTrackFormat(ext)) {
        return filename;
      }

      if (ext == destExt) {
        return filename;
      }

      var t = new Track();
      t.load(filename);
      var newPath = Path.Combine(Path.GetDirectoryName(filename), 
                               Path.GetFileNameWithoutExtension(filename) + destExt);
      if (File.Exists(newPath)) {
        File.Delete(newPath);
      }
      t.save(newPath, false);
      return newPath;
    }
  }
}

/// <summary>
/// Track transfer behaviour with no track file: the local root is the working directory and the
/// remote root is null.
/// </summary>
public class FileTransferStrategy : TrackTransferStrategy
{
  public FileTransferStrategy() : base(null) {}

  public override string getLocalRoot() {
    return ApemapDirectories.Pc.Working.Dir;
  }
  public override string getRemoteRoot() {
    return null;
  }
}

}
