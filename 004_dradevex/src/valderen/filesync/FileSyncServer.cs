/*
 * Serves file synchronization over HTTP and advertises itself through a UDP inviter started and
 * stopped with it. Every request to /synchronize carries a serialized device description; it is
 * parsed into the shared current-device field, optionally checked by VerifyDevice, and then
 * dispatched by the "op" parameter. File, folder and list operations resolve client paths through
 * CreateFullPath, which confines them to the directory the device manager gives for the current
 * device. Failures are reported in the response body rather than through the HTTP status, and
 * progress is raised to listeners as percentages.
 */
using System;
using System.Text;
using dradevex;
using dradevex.Directories;
using pelvabex.io;
using pelvabex.util;
using System.IO;
using valderen.webserver;

namespace valderen.filesync
{
  public class FileSyncServer : HttpServer
  {

    /// <summary>
    /// Set per request in dispatchRequest; BaseFolder reads it to choose the device's directory.
    /// </summary>
    ApemapInfo CurrentNavbrInfo = null;

    public delegate void DelProgress(string operation, string operationDetail, double finished_percent);
    public event DelProgress Progress;

    public delegate bool DelVerifyDevice(ApemapInfo device);
    /// <summary>
    /// When left null, every device counts as verified.
    /// </summary>
    public DelVerifyDevice VerifyDevice = null;

    /// <summary>
    /// ISO-8859-1 maps each byte 0–255 to one char and back, so it carries raw bytes through
    /// strings.
    /// </summary>
    private static readonly Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");

    public NavbrDeviceManager DirectoryManager { get; private set; }

    public FileSyncServer(int port, NavbrDeviceManager directoryManager)
      : base(port)
    {
      DirectoryManager = directoryManager;
      OnRequest += dispatchRequest;
      // The inviter advertises this same port, every 5000 ms.
      FileSyncInviter = new FileSyncInviterUdp(port,TimeSpan.FromMilliseconds(5000));
    }

    protected string BaseFolder
    {
      get { return DirectoryManager.getDirectory(CurrentNavbrInfo); }
    }

    /// <summary>
    /// Slashes become the platform separator, ".." sequences are removed and leading separators are
    /// trimmed so Combine does not treat the path as rooted; for example "/maps/../x" ends up under
    /// the base as "maps\\x" after normalization. An empty base folder means the current directory.
    /// Throws if the result still lies outside the base.
    /// </summary>
    protected string CreateFullPath(string folderOrFile)
    {
      folderOrFile = folderOrFile.Replace('/', Path.DirectorySeparatorChar);
      folderOrFile = folderOrFile.Replace("..", "");
      folderOrFile = folderOrFile.TrimStart('\\', '/');
      string baseFolder = BaseFolder;
      string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
      string fullPath = Path.GetFullPath(Path.Combine(basePath, folderOrFile));
      if (!isInsideFolder(basePath, fullPath))
      {
        throw new Exception("Path outside base folder \"" + folderOrFile + "\"");
      }
      return fullPath;
    }

    /// <summary>
    /// Comparison ignores case; the base itself counts as inside, and the separator suffix keeps
    /// "C:\data2" from matching base "C:\data".
    /// </summary>
    private static bool isInsideFolder(string basePath, string fullPath)
    {
      string sep = Path.DirectorySeparatorChar.ToString();
      string baseTrimmed = basePath.TrimEnd(Path.DirectorySeparatorChar);
      if (string.Equals(fullPath.TrimEnd(Path.DirectorySeparatorChar), baseTrimmed, StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }
      return fullPath.StartsWith(baseTrimmed + sep, StringComparison.OrdinalIgnoreCase);
    }

    public FileSyncInviterUdp FileSyncInviter { get; private set; }

    #region server start/stop
    public override void start()
    {
      // The HTTP server is started before the inviter begins announcing its port.
      base.start();
      FileSyncInviter.start();
    }
    public override void stop()
    {
      base.stop();
      FileSyncInviter.stop();
    }
    #endregion
    #region incoming requests
    /// <summary>
    /// Requests to any other path are left unanswered here.
    /// </summary>
    private void dispatchRequest(HttpRequest requ, HttpResponse resp)
    {
      if (requ.Header.Uri.AbsolutePath == "/synchronize")
      {
        try
        {
          // Cleared first so a failed parse does not leave the previous device's folder in effect.
          CurrentNavbrInfo = null;
          string requParam_NavbrInfo = requ.Header.getProperty("navbr_info");
          if (requParam_NavbrInfo == null)
          {
            throw new Exception("navbr_info is missing!");
          }
          CurrentNavbrInfo = ApemapInfo.createFromSerializedString(requParam_NavbrInfo);
          bool deviceVerified = true;
          if (VerifyDevice != null)
          {
            deviceVerified = VerifyDevice(CurrentNavbrInfo);
          }

          string requParam_Op = requ.Header.Parameters["op"];
          // Version nachfordern
          if (requParam_Op == "getversion")
          {
            // Answered before the verification check, so unverified devices can still ask for the
            // version.
            opGetVersion(requ, resp);
            return;
          }
          // differenzierter  Zugriffs-schutz
          if (!deviceVerified)
          {
            throw new Exception("Zugriff verweigert!");
          }

          // Dateiliste nachfordern
          if (requParam_Op == "getfilelist")
          {
            opGetFileList(requ, resp);
          }
          // Verzeichnis nachfordern
          else if (requParam_Op == "getfolder")
          {
            opGetFolder(requ, resp);
          }
          // Datei nachfordern
          else if (requParam_Op == "getfile")
          {
            opGetFile(requ, resp);
          }
          // Datei zurücksenden
          else if (requParam_Op == "putfile")
          {
            opPutFile(requ, resp);
          }
          // unknown
          else
          {
            throw new Exception("Unkown Command \"" + requParam_Op + "\"");
          }
        }
        catch (Exception ex)
        {
          // Every exception becomes an "ERROR;message;type" body with status OK.
          writeResult(resp, false, ex.Message, ex.GetType().Name);
        }
      }
    }
    #endregion
    #region OP Calls
    private void doProgress(string name, string operationDetail, double percent)
    {
      if (Progress != null)
      {
        Progress(name, operationDetail, percent);
      }
    }
    private void opGetVersion(HttpRequest requ, HttpResponse resp)
    {
      resp.sendData(Encoding.ASCII.GetBytes("1.0"));
    }
    private void opGetFileList(HttpRequest requ, HttpResponse resp)
    {
      string folder = CreateFullPath(requ.Header.Parameters["folder"]);
      if (!Directory.Exists(folder))
      {
        throw new Exception("Directory not found \"" + folder + "\"");
      }
      // A missing maxdepth parameter converts to 0.
      int maxDepth = Convert.ToInt32(requ.Header.Parameters["maxdepth"]);
      doProgress("Lese \"" + limitText(folder) + "\"", null, 0);

      FileList list = new FileList(maxDepth, new string[] { "file:///" + folder });
      resp.sendData(list.toBytes());
      doProgress("Lese \"" + limitText(folder) + "\"", null, 100);
    }

    private void opGetFile(HttpRequest requ, HttpResponse resp)
    {
      string fileName = CreateFullPath(decodeUrl(requ.Header.Parameters["file"]));
      if (!File.Exists(fileName))
      {
        throw new Exception("File not found \"" + fileName + "\"");
      }

      doProgress("Schicke \"" + limitText(fileName) + "\"", null, 0);
      resp.sendFile(fileName);
      doProgress("Schicke \"" + limitText(fileName) + "\"", null, 100);
    }

    private void opPutFile(HttpRequest requ, HttpResponse resp)
    {
      string file = CreateFullPath(decodeUrl(requ.Header.Parameters["file"]));

      doProgress("Schreiben \"" + limitText(file) + "\"", null, 0);
      using (FileStream stream = File.Create(file))
      {
        // A null body becomes an empty string and so an empty file; File.Create overwrites any
        // existing file.
        byte[] data = iso88591.GetBytes("" + requ.Body);
        stream.Write(data, 0, data.Length);
      }
      writeResult(resp, true, "", "");
      doProgress("Schreiben \"" + limitText(file) + "\"", null, 100);
    }

    private void opGetFolder(HttpRequest requ, HttpResponse resp)
    {
      string folder = CreateFullPath(decodeUrl(requ.Header.Parameters["folder"]));

      // Headers are all set before the tar stream is written, since the body follows them.
      resp.Header.Status = HttpStatusCode.OK;
      resp.Header.setProperty("Content-Type", "application/x-gtar");
      string dateiName = Path.GetFileName(folder);
      resp.Header.setProperty("Content-Disposition", "attachment;filename=" + dateiName + ".tar");


      doProgress("Schicke \"" + limitText(folder) + "\"", null, 0);
      long fileCount = 0;
      long contentSize = 0;
      valderen.tar.TarStreamWriter.estimateContentSize(folder, ref contentSize, ref fileCount);
      // The declared length is the estimated tar size plus 1024 bytes.
      resp.Header.setContentLength((int)contentSize + 1024);
      resp.Header.setProperty("FileCount", "" + fileCount);
      int count = 0;
      using (var stream = new valderen.tar.TarStreamWriter(resp.getStream()))
      {
        stream.Progress += (pfolder, pfilename) =>
        {
          // Percent is computed before the increment, so with 4 files the callbacks report 0, 25,
          // 50 and 75, and 100 is sent once writing ends.
          double percent = count / (double)fileCount * 100.0;
          doProgress("Schicke \"" + limitText(folder) + "\"", limitText(pfilename), percent);
          ++count;
        };
        stream.writeDirectory(folder);
      }
      resp.getStream().Flush();
      doProgress("Schicke \"" + limitText(folder) + "\"", null, 100);
    }

    #endregion

    #region util

    /// <summary>
    /// Each %XX becomes one byte read as ISO-8859-1, e.g. "a%41" gives "aA"; all other characters,
    /// '+' included, are copied unchanged.
    /// </summary>
    private static string decodeUrl(string str)
    {
      byte[] b = new byte[1];
      StringBuilder sb = new StringBuilder();
      int count = str.Length;
      for (int ii = 0; ii < count; ++ii)
      {
        char ch = str[ii];
        if (ch == '%')
        {
          char ch1 = str[ii + 1];
          char ch2 = str[ii + 2];
          b[0] = (byte)(StringHelper.hex2nibble(ch1) * 16 + StringHelper.hex2nibble(ch2));
          sb.Append(iso88591.GetString(b));
          ii = ii + 2;
        }
        else
        {
          sb.Append(ch);
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// The client tells success from failure by the "OK;" or "ERROR;" prefix, not by the status.
    /// </summary>
    private static void writeResult(HttpResponse resp, bool ok, string errorMessage, string errorType)
    {
      resp.Header.Status = valderen.webserver.HttpStatusCode.OK;
      if (ok)
      {
        resp.sendString("OK;");
      }
      else
      {
        resp.sendString("ERROR;" + errorMessage + ";" + errorType);
      }
    }

    /// <summary>
    /// Drops everything before "navbr" plus separator when found past the start, then keeps the
    /// last 15 chars: "C:\x\navbr\maps\europe.map" becomes "navbr\maps\europe.map" and then
    /// "...maps\europe.map".
    /// </summary>
    private static string limitText(string text)
    {
      if (text == null) { return text; }
      var idx = text.indexOf("navbr" + Path.DirectorySeparatorChar);
      if (idx > 0)
      { text = text.substring(idx); }
      if (text.Length > 15)
      {
        text = "..." + text.substring(text.Length - 15);
      }
      return text;
    }

    #endregion
  }
}
