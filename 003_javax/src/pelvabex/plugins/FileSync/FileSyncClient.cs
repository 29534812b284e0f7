/*
 * Syncs folders under a local file:// base path with a file-sync server at serverUrl + "/synchronize"
 * (ops getversion, getfilelist, getfile, putfile; names %-encoded as ISO-8859-1; answers "OK;" or
 * "ERROR;message;type"), sending the user and password (HTTP basic) with each request. Uploads what is
 * new or newer locally, downloads what is new or newer on the server, skips what has the same time.
 * A failure is reported as level 3 with its message in mLastAsyncResult.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using pelvabex.io;

namespace pelvabex.plugins.FileSync
{
	/// <summary>
	/// Holds the message of a failed sync run; the message can't change after construction.
	/// </summary>
	public class AsyncResult
	{
		private readonly string mMessage;

		public AsyncResult(string message)
		{
			mMessage = message;
		}

		public string getMessage()
		{
			return mMessage;
		}
	}

	/// <summary>
	/// Each run call performs one whole sync pass. Subclasses override the two progress hooks to
	/// show what is sent or fetched.
	/// </summary>
	public class FileSyncClient : java.lang.Runnable
	{
		/// <summary>syncFlags bit: the overlays folder</summary>
		public const int SYNC_OVERLAYS = 4;
		/// <summary>
		/// The same value limits the local listing and is sent as maxdepth, so both lists cover
		/// equally deep folders.
		/// </summary>
		private const int MaxDepth = 16;
		private static readonly Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");

		protected AsyncResult mLastAsyncResult;
		private readonly string mServerUrl;
		private readonly string mLocalBasePath;
		private readonly string mUser;
		private readonly string mPassword;
		private readonly int mSyncFlags;

		public FileSyncClient(string serverUrl, string localBasePath, string user, string password, int syncFlags)
		{
			mServerUrl = serverUrl.TrimEnd('/');
			mLocalBasePath = FileList.toPath(localBasePath);
			mUser = user;
			mPassword = password;
			mSyncFlags = syncFlags;
		}

		/// <summary>
		/// Level 1 is used for each file transfer and level 3 for a failure.
		/// progressCurrentItemFinished follows each call.
		/// </summary>
		public virtual void progressCurrentItem(int level, string item)
		{
		}

		public virtual void progressCurrentItemFinished()
		{
		}

		public void run()
		{
			try
			{
				// Cleared at the start so that after a successful pass mLastAsyncResult is null.
				mLastAsyncResult = null;
				// The reply must be exactly "1.0" as ASCII. Any other reply aborts the pass before
				// any file is touched.
				string version = Encoding.ASCII.GetString(request("getversion", "", null));
				if (version != "1.0")
				{
					throw new Exception("unbekannte Server-Version \"" + version + "\"");
				}
				if ((mSyncFlags & SYNC_OVERLAYS) != 0)
				{
					syncFolder("overlays");
				}
			}
			catch (Exception ex)
			{
				// Errors thrown by the progress hooks here are only written to the console, so
				// they don't leave run.
				try
				{
					mLastAsyncResult = new AsyncResult("FEHLER: " + ex.Message);
					progressCurrentItem(3, mLastAsyncResult.getMessage());
					progressCurrentItemFinished();
				}
				catch (Exception ex2)
				{
					Console.WriteLine("FileSyncClient: " + ex2);
				}
			}
		}

		private void syncFolder(string folder)
		{
			string localDir = Path.Combine(mLocalBasePath, folder);
			// Created up front so a missing local folder lists as empty and downloads have a place
			// to go.
			Directory.CreateDirectory(localDir);
			FileList remote = FileList.fromBytes(request("getfilelist", "&folder=" + encode(folder) + "&maxdepth=" + MaxDepth, null));
			FileList local = new FileList(MaxDepth, new string[] { "file://" + localDir });
			foreach (FileList.Entry l in local.mEntries)
			{
				FileList.Entry r = remote.find(l.mName);
				// Uploads when the server lacks the file or the local time is strictly later; for
				// example, local 2000 against remote 1000 uploads. Equal times are skipped.
				if (r == null || l.mTime > r.mTime)
				{
					progressCurrentItem(1, "Schicke: " + folder + "/" + l.mName);
					byte[] data = File.ReadAllBytes(Path.Combine(localDir, l.mName));
					request("putfile", "&file=" + encode(folder + "/" + l.mName) + "&time=" + l.mTime, data);
					progressCurrentItemFinished();
				}
			}
			foreach (FileList.Entry r in remote.mEntries)
			{
				FileList.Entry l = local.find(r.mName);
				// Downloads when the file is missing locally or the server time is strictly later.
				// Names containing ".." are never fetched.
				if ((l == null || r.mTime > l.mTime) && !r.mName.Contains(".."))
				{
					progressCurrentItem(1, "Hole: " + folder + "/" + r.mName);
					byte[] data = request("getfile", "&file=" + encode(folder + "/" + r.mName), null);
					string file = Path.Combine(localDir, r.mName);
					// A name like "a/b.gpx" needs its subfolder created before the write.
					Directory.CreateDirectory(Path.GetDirectoryName(file));
					File.WriteAllBytes(file, data);
					// Giving the file the server's time makes the next pass see equal times and
					// skip it in both directions.
					File.SetLastWriteTimeUtc(file, FileList.toDateTime(r.mTime));
					progressCurrentItemFinished();
				}
			}
		}

		private byte[] request(string op, string query, byte[] body)
		{
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(mServerUrl + "/synchronize?op=" + op + query);
			req.Method = "POST";
			req.KeepAlive = false;
			// Sends the body at once instead of waiting for a 100 Continue reply.
			req.ServicePoint.Expect100Continue = false;
			// Basic authentication is built by hand: the Base64 text of the UTF-8 bytes of
			// user:password.
			req.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(mUser + ":" + mPassword));
			// A null body becomes empty, so the request is still a POST with ContentLength 0.
			body = body ?? new byte[0];
			req.ContentLength = body.Length;
			using (Stream s = req.GetRequestStream())
			{
				s.Write(body, 0, body.Length);
			}
			MemoryStream ms = new MemoryStream();
			using (WebResponse resp = req.GetResponse())
			using (Stream rs = resp.GetResponseStream())
			{
				rs.CopyTo(ms);
			}
			byte[] data = ms.ToArray();
			// Only the first six bytes are checked as ASCII, so a shorter reply can never count as
			// an error.
			string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 6));
			if (head == "ERROR;")
			{
				// For "ERROR;msg;type" the part after the first ';' becomes the exception message,
				// which run reports.
				string[] parts = iso88591.GetString(data).Split(';');
				throw new Exception(parts[1]);
			}
			return data;
		}

		/// <summary>%-encodes a name as ISO-8859-1, keeping letters, digits and -_.~/</summary>
		private static string encode(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in name)
			{
				// Kept characters stay as they are. Others become %XX per ISO-8859-1 byte; for
				// example, a space gives "%20" and 'ä' gives "%E4".
				if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') || "-_.~/".IndexOf(ch) >= 0)
				{
					sb.Append(ch);
				}
				else
				{
					foreach (byte b in iso88591.GetBytes(ch.ToString()))
					{
						sb.Append('%').Append(b.ToString("X2"));
					}
				}
			}
			return sb.ToString();
		}
	}
}
