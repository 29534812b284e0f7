/*
 * Models devices that hold the navbr directory, together with the key/value info that identifies
 * them. ApemapInfo loads parameters from a navbr.info file, from a directory containing one, or
 * from an '@'-separated key=value string, and exposes device id, platform, map-size limits and a
 * dated summary line. RalrivelDrive is a local folder whose path is normalised to contain navbr;
 * it loads its info lazily and does nothing after a transfer. RalrivelDeviceWpd wraps a WPD device
 * addressed by url and takes its local root from NavbrDeviceManager. After a transfer it uploads
 * the requested relative paths from that root to the device, asking the user whether to retry each
 * time an upload fails.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Linq;
using dradevex.Directories;
using valderen.fileaccess;

namespace dradevex
{
	/// <summary>
	/// mRalrivelDir is set only by the file/directory constructor; the other factories leave it
	/// null.
	/// </summary>
	public class ApemapInfo
	{
		private ParameterHash mParameters;
		private string mRalrivelDir;

		/// <summary>
		/// init the values, can be used for either a navbr directory or the navbr.info file
		/// </summary>
		/// <param name="apemapdir"></param>
		private ApemapInfo(bool directory, string apemapdir)
		{
			// With directory false the argument itself is the info file path; a missing file
			// leaves the parameters empty instead of failing.
			string file = apemapdir;
			if (directory)
			{
				file = Path.Combine(apemapdir, "navbr.info");
			}

			mParameters = new ParameterHash();
			if (File.Exists(file))
			{
				mParameters.FromFile(file);
			}

			mRalrivelDir = apemapdir;
		}

		/// <summary>
		/// The factory methods using this constructor assign mParameters themselves.
		/// </summary>
		private ApemapInfo()
		{
		}

		public static ApemapInfo createEmpty()
		{
			ApemapInfo info = new ApemapInfo();
			info.mParameters = new ParameterHash();
			// Only deviceid is set, so every other property lookup finds nothing.
			info.mParameters["deviceid"] = "0000000000000000000000000000000000000000";
			return info;
		}

		public static ApemapInfo createFromSerializedString(string str)
		{
			ApemapInfo ai = new ApemapInfo();
			ai.mParameters = new ParameterHash();
			// Example: "deviceid=A@platform=X@deviceid=B" keeps deviceid=A and platform=X. A pair
			// without '=' is skipped, and "k=a=b" stores only "a".
			string[] pairs = str.Split(new char[] { '@' });
			foreach (string p in pairs)
			{
				string[] keyValue = p.Split(new char[] { '=' });
				if (keyValue.Length >= 2)
				{
					// the first wins
					if (ai.mParameters.ContainsKey(keyValue[0]) == false)
					{
						ai.mParameters[keyValue[0]] = keyValue[1];
					}
				}
			}

			return ai;
		}

		public static ApemapInfo createFromDirectory(string dir)
		{
			return new ApemapInfo(true, dir);
		}

		public static ApemapInfo createFromFile(string dir)
		{
			return new ApemapInfo(false, dir);
		}


		/// <summary>
		/// Overwrites the file with one key=value line per entry, in the hash's enumeration order.
		/// </summary>
		public void writeToFile(string filename)
		{
			using (StreamWriter sw = new StreamWriter(filename))
			{
				foreach (DictionaryEntry entry in mParameters)
				{
					sw.WriteLine(entry.Key + "=" + entry.Value);
				}
			}
		}

		public string getDeviceId()
		{
			return this.mParameters.GetStringThrow("deviceid");
		}

		public int getRestrictionMaxMapWidth()
		{
			// A missing or non-numeric value yields 0, and so does the height getter below.
			try
			{
				return Convert.ToInt32(this.mParameters.GetStringThrow("restriction_max_map_width"));
			}
			catch (Exception)
			{
			}
			return 0;
		}

		public int getRestrictionMaxMapHeight()
		{
			try
			{
				return Convert.ToInt32(this.mParameters.GetStringThrow("restriction_max_map_height"));
			}
			catch (Exception)
			{
			}
			return 0;
		}

		public string getPlatform()
		{
			return this.mParameters.GetString("microedition.platform");
		}

		public string getProperty(string name)
		{
			return this.mParameters.GetString(name);
		}


		public string ToInfoString()
		{
			StringBuilder sb = new StringBuilder();
			// Fields are space-separated: today as dd.MM.yy, ralrivel_version, device id,
			// platform.
			DateTime dt = DateTime.Now; // used to track installed ralrivel update (over: installed ralrivel in the past, this one longer latest)
			String today = dt.ToString("dd.MM.yy");
			return sb.Append(today).Append(" ").Append(getProperty("ralrivel_version")).Append(" ").Append(this.getDeviceId()).Append(" ").Append(this.getPlatform()).ToString();
		}

		public override string ToString()
		{
			StringBuilder all = new StringBuilder();
			// Pairs are joined with '/', e.g. "a=1/b=2"; createFromSerializedString would read
			// that back as the single key a="1/b".
			foreach (string k in this.mParameters.Keys)
			{
				if (all.Length > 0)
				{
					all.Append("/");
				}
				all.Append(k).Append("=").Append(this.mParameters[k].ToString());
			}
			return all.ToString();
		}
	}

	public class RalrivelDrive : IApemapDevice
	{
		private string mDir;
		private ApemapInfo mInfo;
		private string mDescription;

		/// <summary>
		/// The description is the normalised root plus the platform in parentheses. It gets "
		/// (Keine Info)" if reading the info throws, and no suffix when the platform is null.
		/// </summary>
		public RalrivelDrive(string dir)
		{
			Init(dir);

			string comment = "";
			try
			{
				var info = this.getInfo();
				if (info != null && info.getPlatform() != null)
				{
					comment = " (" + info.getPlatform() + ")";
				}
			}
			catch (Exception)
			{
				comment = " (Keine Info)";
			}
			this.mDescription = this.getRootDir() + comment;
		}

		private void Init(string dir)
		{
			// append \navbr if not present
			if (!dir.Contains("navbr"))
			{
				dir = Path.Combine(dir, "navbr");
			}
			this.mDir = dir;
		}

		public RalrivelDrive(string dir, string description)
		{
			this.Init(dir);
			this.mDescription = description;
		}

		public string getRootDir()
		{
			return this.mDir;
		}

		/// <summary>
		/// Connected simply means the normalised navbr directory exists right now.
		/// </summary>
		public bool isConnected()
		{
			return Directory.Exists(this.mDir);
		}

		public bool hasPostTransfer()
		{
			return false;
		}

		public string getMapDir()
		{
			return Path.Combine(this.mDir, ApemapDriveManagement.getApeMapMapsDirectoryName());
		}

		public string getTrackDir()
		{
			return Path.Combine(this.mDir, ApemapDriveManagement.getApeMapTracksDirectoryName());
		}

		public ApemapInfo getInfo()
		{
			// The info is read once and cached, so later edits to navbr.info are not seen by this
			// instance.
			if (this.mInfo == null)
			{
				this.mInfo = ApemapInfo.createFromDirectory(this.mDir);
			}
			return this.mInfo;
		}



		public virtual void startPostTransferAction(string[] relativFolder, Action<Exception> finishedAction, Action<string, long, long> progressAction)
		{
			if (finishedAction != null)
			{
				finishedAction(null);
			}
		}

		public override bool Equals(object obj)
		{
			RalrivelDrive ad = obj as RalrivelDrive;
			if (ad == null)
			{
				return false;
			}
			// Equality is an ordinal string compare of the normalised path, so a case difference
			// or trailing separator makes two drives unequal.
			return this.mDir == ad.mDir;
		}
		public override int GetHashCode()
		{
			return this.mDir.GetHashCode();
		}


		public override string ToString()
		{
			return this.mDescription;
		}

		/// <summary>
		/// returns a file access based on the internal root directory
		/// </summary>
		/// <param name="dir">used as search string, result is getRootDir()+"/"+dir, withud "\\" or "/" on the dir beginning</param>
		public valderen.fileaccess.IFileAccess createDirectAccess(string dir)
		{
			// A null dir gives access to the root itself. Path.Combine returns dir alone when it
			// is rooted, hence the rule against a leading separator.
			if (dir == null)
			{
				return new DiskFileAccess(this.getRootDir());
			}
			return new DiskFileAccess(Path.Combine(this.getRootDir(), dir));
		}
	}

	/// <summary>
	/// A phone or device containing the ralrivel navbr, e.g. an iPhone which can only upload the new navbr directory after all other software sync work is done
	/// </summary>
	public class RalrivelDeviceWpd : IApemapDevice
	{
		ApemapInfo info;
		WpdFileAccess wpd;
		String url;

		/// <summary>
		/// used to have more flexibility, e.g. an iPhone can upload different ralrivel versions to the remote rood directory
		/// </summary>
		public bool RootOneLevelUp { get; set; }

		public RalrivelDeviceWpd(WpdFileAccess wpd, ApemapInfo info, string url)
		{
			this.wpd = wpd;
			this.info = info;
			this.url = url;
		}

		public override bool Equals(object obj)
		{
			RalrivelDeviceWpd ad = obj as RalrivelDeviceWpd;
			if (ad == null)
			{
				return false;
			}
			// Identity is the device url alone; info and RootOneLevelUp are ignored.
			return this.url == ad.url;
		}
		public override int GetHashCode()
		{
			return this.url.GetHashCode();
		}

		public override string ToString()
		{
			return url + " (" + this.getInfo().getPlatform() + ")";
		}

		public bool isConnected()
		{
			try
			{
				// Connected means both a device refresh and a listing of url succeed; any
				// exception reports not connected.
				this.wpd.refreshDevices();
				this.wpd.getFiles(url);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public string getRootDir()
		{
			// With RootOneLevelUp the parent of the manager's directory is used, e.g. "C:\x\navbr"
			// becomes "C:\x".
			String root = NavbrDeviceManager.me().getDirectory(this.getInfo());
			if (RootOneLevelUp)
			{
				root = System.IO.Path.GetDirectoryName(root);
			}
			return root;
		}

		public ApemapInfo getInfo()
		{
			return this.info;
		}

		public bool hasPostTransfer()
		{
			return true;
		}

		public void startPostTransferAction(String[] relativFolderOrFiles, Action<Exception> finishedAction, Action<string, long, long> progressAction)
		{
			// transfer() is invoked directly below, so the caller blocks for the whole upload,
			// including any yes/no prompts.
			Action transfer = () =>
			{
				while (true) // repeat on error
				{
					try
					{
						using (IFileAccess src = this.createDirectAccess(null))
						{
							// Each relative entry becomes a local path under getRootDir() and a
							// remote path under url at the same index.
							var localFile = relativFolderOrFiles.Select(f => System.IO.Path.Combine(getRootDir(), f)).ToArray();
							var remoteFile = relativFolderOrFiles.Select(f => System.IO.Path.Combine(url, f)).ToArray();
							FileAccessHelpers.uploadFolderOrFileMulti(src, localFile, remoteFile, null, (a, b, c) => { if (progressAction != null) progressAction(a, b, c); });
						}
						if (finishedAction != null) finishedAction(null);
						break; /* done copying all dlls, no repeat needed */
					}
					catch (Exception e)
					{
						// Yes reruns the whole upload from the first entry; no passes the
						// exception to finishedAction and stops.
						if (Log.askYesNo("Fehler beim Übertragen aufgetreten, bitte prüfe die Verbindung zu deinem Telefon.\n\"(" + e.Message + "\")\n\nJetzt noch einmal probieren?"))
						{
							// repeat
						}
						else
						{
							if (finishedAction != null) finishedAction(e);
							break;
						}
					}
				}

			};
			transfer();
		}


		public IFileAccess createDirectAccess(string dir)
		{
			// Here a null dir gives a WpdFileAccess with a null path rather than one at url.
			return new valderen.fileaccess.WpdFileAccess(dir == null ? null : System.IO.Path.Combine(this.url, dir));
		}
	}
}
