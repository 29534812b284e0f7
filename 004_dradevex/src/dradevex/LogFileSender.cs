/*
 * Gathers diagnostic data into one zip archive that the user can send to support. sendInfo asks
 * the user to connect the phone, then runs collectHandyInfo as a background task and waits for it.
 * collectHandyInfo builds a fresh phonesinfo staging folder under the application directory. It
 * fills that folder with a device listing, system and installation info, filtered copies of each
 * connected device's root and copies of two log files, then zips it into info/phonesinfo.zip and
 * deletes the staging folder. The zip path, or null on failure, goes back to sendInfo, which opens
 * the containing folder and tells the user which file to send.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace dradevex {
    class LogFileSender {
        static Action lg;

        public static void sendInfo() {
            // Runs before collectHandyInfo copies the log files out of the application directory.
            apemap_net.logCloseAllFiles();
            string txt="Falls du dein Handy noch nicht mit dem PC verbunden hast, verbinde es jetzt als \"Wechseldatenträger\" mit deinem PC.\n(Von allen angeschlossenen Handys werden die Fehlerdateien mitgeschickt)";

            dradevex.gui.AmMessageBox.Show( txt,
                                       "Handy mit PC verbinden",
                                       MessageBoxButtons.OK, MessageBoxIcon.Information );

            dradevex.gui.GuiTools.ExecuteBackgroundTaskWait(MapForm.me(),
                                                        "Fehlerdaten werden gesammelt, bitte um etwas Geduld, das kann etwas dauern...", delegate() {
                    // collect the phone directories:
                    string zipFile=collectHandyInfo();
                    // collectHandyInfo returns null when it threw (the error is already logged) or
                    // when no zip exists afterwards, so no folder is opened and no send prompt
                    // appears.
                    if(zipFile==null)
                        return;
                    // show directory of created zip-file:
                    WinApi.ShellExecute(IntPtr.Zero, "open", Path.GetDirectoryName(zipFile), null, null, WinApi.SW_SHOWNORMAL);
                    dradevex.gui.TopMostMessageBox.Show("Bitte sende die Datei \""+Path.GetFileName(zipFile)
                                           +"\" an support@vendor.example.\n\n"+zipFile, 
                                           "Information", 
                                           MessageBoxButtons.OK );
                } );
        }

        //----------------------------------------------
        private static void createFileListing(string dir, string dstFile) {
            // The using block flushes and closes the listing file even if the recursive walk
            // throws; the walk itself has no depth limit.
            using(var sw=new StreamWriter(dstFile)) {
                createFileListing(dir, sw);
            }
        }
        /// <summary>
        /// Depth-first listing: a directory writes its own "dir:" line, then all of its
        /// subdirectories, then its files. Any path that is not an existing directory is treated as
        /// a file. Example: root holding sub/a.txt and b.ini gives dir root, dir root/sub, file
        /// root/sub/a.txt, file root/b.ini.
        /// </summary>
        private static void createFileListing(string dir_or_file, StreamWriter sw) {
            if(Directory.Exists(dir_or_file)) {
                sw.WriteLine("dir:  "+dir_or_file);
                string[] dirs=Directory.GetDirectories(dir_or_file);
                foreach(string d in dirs)
                    createFileListing(d, sw);

                string[] files=Directory.GetFiles(dir_or_file);
                foreach(string f in files)
                    createFileListing(f, sw);
            } else {
                // Stays "ERR" if FileInfo or Length throws, for instance when the file vanished
                // between listing and reading, so one bad entry does not abort the whole listing.
                string fileInfo="ERR";
                try {
                    var fi=new FileInfo(dir_or_file);
                    fileInfo="Size: "+fi.Length+" Date: "+fi.CreationTime;
                } catch(Exception) {}

                sw.WriteLine ("file: "+dir_or_file+"("+fileInfo+")");
            }
        }

        //----------------------------------------------
        private static void writeWpdDeviceInfo(string destFile) {
            // Three error levels keep the report going. A failing file entry is skipped silently,
            // a failing root writes its exception and moves on to the next root, and a failure
            // while getting the roots writes ERROR; the closing separator line is written in every
            // case.
            using(StreamWriter sw=new StreamWriter(destFile)) {
                try {
                    sw.WriteLine("Write WPD Device Info");
                    sw.WriteLine("=====================");

                    valderen.fileaccess.WpdFileAccess fa=new valderen.fileaccess.WpdFileAccess(null);

                    fa.getRoots().ForEach(delegate(valderen.fileaccess.RootEntry r) {
                        try {
                            sw.WriteLine("["+r.Name+"]");
                            sw.WriteLine("-----------------------");
                            var files=valderen.fileaccess.FileAccessHelpers.getFileListRecursive(fa, r.Name, null, 4, null);
                            files.ForEach(delegate(valderen.fileaccess.FileEntry f) {
                                sw.WriteLine(" f: "+f.FullPathName);
                                try {
                                    // Matches the text anywhere in the full path, so any entry
                                    // whose path contains navbr.info has its content downloaded to
                                    // a temp file and embedded in the report.
                                    if(f.FullPathName.IndexOf("navbr.info")>=0) {
                                        sw.WriteLine("*** navbr.info content:");
                                        string temp_dst_addr=valderen.fileaccess.FileAccessHelpers.downloadFileToTempfile(fa, f.FullPathName);
                                        using(StreamReader sr=new StreamReader(temp_dst_addr)) {
                                            string content=sr.ReadToEnd();
                                            sw.WriteLine(" Content:\n"+content);
                                        }
                                    }

                                } catch(Exception) {}
                            });
                        } catch(Exception e) {
                            sw.WriteLine("Accessing Root \""+r+"\" "+e);
                        }
                    });

                } catch(Exception e) {
                    sw.WriteLine("ERROR: "+e);
                }
                sw.WriteLine("=====================");
            }
        }

        //----------------------------------------------
        private static string getAppDirectory() {
            return Properties.inst().getAppDirectory();
        }

        private static string getAppDirectoryDirect() {
            Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\valderen", "folder", null);
            return "";
        }

        //----------------------------------------------
        private static void LogError(string data, Exception e) {
            Log.logErrorUi("Beim Erstellen der Fehler-Informationen ist ein Fehler aufgetreten!\n", e);
        }

        //----------------------------------------------
        /// <returns>
        /// return null if no information could be collected
        /// </returns>
        private static string collectHandyInfo() {
            // Order matters: the staging folder is wiped and recreated before anything is written
            // into it, the old zip is deleted before zipping, and the staging folder is removed
            // only after the zip is built. Any exception is logged and yields null; a partly
            // filled staging folder is then left behind, and the next run deletes it first.
            try {
                string appDir=getAppDirectory();
                // Get all connected Navbrs:
                Directories.IApemapDevice[] apemapDevs=getConnectedHandies();

                // write the phone-info:
                int i=0;
                // Staging folder for everything that goes into the zip; the counter i declared
                // above numbers the per-device subfolders navbr0, navbr1 and so on, in the order
                // the devices are returned.
                string phoneInfoDir=Path.Combine(appDir, "phonesinfo");

                string outputDir=Path.Combine(appDir, "info");
                if(!Directory.Exists(outputDir))
                    Directory.CreateDirectory(outputDir);

                string zipFile=Path.Combine(outputDir, "phonesinfo.zip");

                // cleanup existing dir first:
                if(Directory.Exists(phoneInfoDir))
                    ShellLib.ShellFileOperation.delete(IntPtr.Zero, phoneInfoDir, "Lösche existierende phonesinfo");
                // Recreated empty so that files from an earlier run cannot end up in the new zip.
                Directory.CreateDirectory(phoneInfoDir);
                writeWpdDeviceInfo(Path.Combine(phoneInfoDir,"wpd.txt"));

                using(var sw=new StreamWriter(Path.Combine(phoneInfoDir,"SystemInfo.txt"))) {
                    sw.WriteLine(dradevex.Analysis.ApemapSystemInfo.GetInfo());
                    try {
                        sw.WriteLine("");
                        sw.WriteLine("Geogrid Installations: ");
                        // A null result just leaves the heading with no entries. Errors in this
                        // section are written into SystemInfo.txt instead of aborting the
                        // collection.
                        var gi=GeogridInstall.getInstalled();
                        if(gi!=null) {
                            foreach(GeogridInstallation i2 in gi) {
                                string apemapdll=Path.Combine(i2.getPath(), "apemap.dll");
                                sw.WriteLine("Installation: "+i2.getName());
                                sw.WriteLine("  dir: "+i2.getPath());
                                // File details are appended only when the installation folder
                                // actually contains apemap.dll.
                                if(File.Exists(apemapdll))
                                    sw.WriteLine("  info:"+dradevex.Analysis.ApemapSystemInfo.GetFileInfo(apemapdll));
                            }
                        }
                    } catch(Exception e) {
                        sw.WriteLine("ERROR: "+e);
                    }
                }

                foreach(Directories.IApemapDevice srcDir in apemapDevs) {
                    string dstNavbr=Path.Combine(phoneInfoDir, "navbr"+i);
                    // With depth 4, this copies the device root and three levels below it, keeping
                    // only files that match mFilePatterns. It also creates dstNavbr, which the
                    // CreationInfo.txt writer below depends on.
                    copyDirectoryWithCertainFiles(srcDir.getRootDir(), dstNavbr, 4, mFilePatterns);
                    // write the creation-info to a file:
                    using(var sw=new StreamWriter(Path.Combine(dstNavbr, "CreationInfo.txt"))) {
                        sw.WriteLine("Sourcedirectory:     "+srcDir.getRootDir());
                        sw.WriteLine("Destinationdirectory:"+dstNavbr);
                        sw.WriteLine("Date:                "+DateTime.Now);
                        sw.WriteLine("");
                        sw.WriteLine("Files:");
                        // Unlike the filtered copy, this listing covers every file under the
                        // device root at any depth.
                        createFileListing(srcDir.getRootDir(), sw);
                    }
                    i++;
                }

                // remove an existing zip file:
                if(File.Exists(zipFile)) {
                    File.Delete(zipFile);
                }

                // copy logfiles to log-info-dir:
                {
                    string logDir=Path.Combine(appDir, "zaltalin.log");
                    string logDir2=Path.Combine(appDir, "mdev.log");

                    // The copies keep their original file names inside the staging folder. An
                    // existing copy is deleted first because File.Copy without the overwrite flag
                    // throws when the destination exists.
                    string logFile=Path.Combine(phoneInfoDir, Path.GetFileName(logDir));
                    if(File.Exists(logFile))
                        File.Delete(logFile);
                    // make a copy of the log file, so everything gets sent (an existing file might be locked):
                    if(File.Exists(logDir))
                        File.Copy(logDir, logFile);

                    string logFile2=Path.Combine(phoneInfoDir, Path.GetFileName(logDir2));
                    if(File.Exists(logFile2))
                        File.Delete(logFile2);
                    // make a copy of the log file, so everything gets sent (an existing file might be locked):
                    if(File.Exists(logDir2))
                        File.Copy(logDir2, logFile2);
                }

                dradevex.net.XZip.zipDirectory(phoneInfoDir, zipFile);

                // cleanup...
                if(Directory.Exists(phoneInfoDir))
                    ShellLib.ShellFileOperation.delete(IntPtr.Zero, phoneInfoDir, "Lösche existierende phonesinfo");

                // The zip's existence is the success test; if zipping produced nothing, the method
                // falls through to return null.
                if(File.Exists(zipFile)) {
                    return zipFile;
                }
            } catch(Exception e) {
                LogError("Beim Erstellen der Fehler-Informationen ist ein Fehler aufgetreten!\n", e);
            }
            return null;           
        }

        //----------------------------------------------
        //----------------------------------------------
        //----------------------------------------------
        private static Directories.IApemapDevice[] getConnectedHandies() {
            // Loops while no device is found: Yes searches again, and No breaks out and returns
            // the empty array, so the collection goes on without any navbr folders.
            var apemapDevs=ApemapDriveManagement.getApemapDirectories(ApemapDriveManagement.SearchMode.eNavbr);
            while(apemapDevs.Length==0) { 
                string txt="Es wurden keine angeschlossenen Handys mit installiertem ape@map gefunden.\n\nNocheinmal suchen? (Wenn du \"Nein\" wählst, dann werden keine Fehlerdateien vom Telefon mitgeschickt)";
                if(MessageBox.Show(txt, "Handy mit PC verbinden", 
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
                    break;
                apemapDevs=ApemapDriveManagement.getApemapDirectories(ApemapDriveManagement.SearchMode.eNavbr);
            }
            return apemapDevs;
        }

        //----------------------------------------------
        // Some filepatterns for files in ape@map
        private static System.Text.RegularExpressions.Regex[] mFilePatterns=new System.Text.RegularExpressions.Regex[] {
          new System.Text.RegularExpressions.Regex(@".mf$"),
          new System.Text.RegularExpressions.Regex(@".info$"),
          new System.Text.RegularExpressions.Regex(@".txt$"),
          new System.Text.RegularExpressions.Regex(@".ini$"),
          new System.Text.RegularExpressions.Regex(@".lic$"),
        };

        //----------------------------------------------
        //----------------------------------------------
        //----------------------------------------------
        private static bool checkFileAgainstRegexs(string file, System.Text.RegularExpressions.Regex[] regexs) {
            // Returns true on the first pattern that matches anywhere in the name; an empty array
            // gives false.
            foreach(var regex in regexs) {
                if(regex.Match(file).Success) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>recursive.</summary>
        private static void copyDirectoryWithCertainFiles(string srcNavbr, string dstNavbr, int level, System.Text.RegularExpressions.Regex[] regexs) {
            // level counts the remaining directory levels. Called with 4, the root is level 4 and
            // its great-grandchild directories are level 1; their subdirectories get 0 and return
            // before being created.
            if(level<=0)
                return;

            // Created even when no file matches, so the copy mirrors the directory shape down to
            // the depth limit.
            if(!Directory.Exists(dstNavbr))
                Directory.CreateDirectory(dstNavbr);

            var files=Directory.GetFiles(srcNavbr);
            foreach(var file in files) {
                var f=Path.GetFileName(file);
                if(checkFileAgainstRegexs(f, regexs)) {
                    var dstFile=Path.Combine(dstNavbr, f);
                    if(File.Exists(dstFile))
                        File.Delete(dstFile);
                    // Deleting an existing destination first is needed because File.Copy without
                    // the overwrite flag throws if the target exists.
                    File.Copy(file, dstFile);
                }
            }
            var dirs=Directory.GetDirectories(srcNavbr);
            foreach(var dir in dirs) {
                var dstDir=Path.Combine(dstNavbr, Path.GetFileName(dir));
                copyDirectoryWithCertainFiles(dir, dstDir, level-1, regexs);
            }
        }
    }
}
