using System;
using System.Linq;
using System.IO;
using System.Net.NetworkInformation;

using pelvabex.io;
using pelvabex.util;

using valderen;
using valderen.fileaccess;

namespace dradevex.Directories
{
		public class ApemapDeviceNetwork :IApemapDevice
		{
			private ApemapInfo mInfo;
			public string IpAddress { get; private set; }
			public ApemapDeviceNetwork(ApemapInfo info, string ipAddress)
			{				
				mInfo = info;
				IpAddress = ipAddress;				
			}

			public bool hasPostTransfer()
			{
				return true;
			}

			public bool isConnected()
			{
				try
				{
					// The connection is probed by creating an access object; any exception means
					// the device counts as not connected.
					return createDirectAccess(null) != null;
				}
				catch (Exception)
				{
					return false;
				}
			}

			public virtual void startPostTransferAction(string[] relativFolders, Action<Exception> finishedAction, Action<string, long, long> progressAction)
			{
				// The upload runs synchronously on the caller's thread, because doTransfer is
				// invoked directly below. It loops until the upload succeeds or the user declines
				// a retry; finishedAction receives null on success, or the last exception
				// otherwise.
				Action doTransfer = () =>
				{
					while (true)
					{/*untill success*/
						try
						{

							using (IFileAccess device = createDirectAccess(null))
							{
								// Each folder is mapped from the local root to the device root;
								// for example, root C:\data with folder "maps" uploads
								// C:\data\maps to "/maps".
								string[] fromAbsForSelectedFolders = relativFolders.Select(f => Path.Combine(getRootDir(), f)).ToArray();
								string[] toRelForSelectedFolders = relativFolders.Select(f => "/" + f).ToArray();
								FileAccessHelpers.uploadFolderOrFileMulti(device, fromAbsForSelectedFolders, toRelForSelectedFolders, null, (file, current, total) =>
								{
									if (progressAction != null)
										progressAction(file, current, total);
								});
							}

							if (finishedAction != null)
								finishedAction(null);
							break;
						}
						catch (Exception e)
						{
							if (Log.askYesNo("Fehler beim Übertragen aufgetreten, bitte prüfe die Netzwerkverbindung.\n" +
							"\"(" + e.Message + "\")\n\nZur Sicherheit apemap am Handy beenden, neu starten und \"Mit PC verbinden\" wählen\n\n" +
							"Jetzt noch einmal probieren?"))
								continue;
							else
							{
								if (finishedAction != null)
									finishedAction(e);
								break;
							}

						}
					}
				};
				doTransfer();

			}

			public string getRootDir()
			{
				// The local root is looked up from the shared device manager, keyed by this
				// device's info.
				return NavbrDeviceManager.me().getDirectory(mInfo);
			}

			public ApemapInfo getInfo()
			{
				return mInfo;
			}

			public IFileAccess createDirectAccess(string dir)
			{
				if (dir == null)
					return new FtpFileAccess("ftp://" + IpAddress);
				else
					return new FtpFileAccess("ftp://" + IpAddress, dir);
			}




		}
}
