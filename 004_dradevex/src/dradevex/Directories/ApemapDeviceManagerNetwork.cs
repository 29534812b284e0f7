/*
 * Finds one networked device from text the user enters. Setting PhoneUrl extracts the first dotted
 * address, reports StillTrying and queues an FTP download of /navbr.info. When that download
 * finishes and its address is still the latest one, the parsed info becomes the current device and
 * listeners receive it. On failure, a one-shot timer retries the same address after two seconds.
 * mLastAddress lets stale downloads be ignored, and mIpsInQueue keeps one attempt per address in
 * flight. stop cancels any retry and stops the queue; start restarts it and reconnects to the last
 * address.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using valderen.fileaccess;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using pelvabex.io;
using pelvabex.util;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using valderen;

namespace dradevex.Directories
{
	public class ApemapDeviceManagerNetwork : ApemapDeviceManagerBase
	{
		private QueueProcessor mQueue = new QueueProcessor(6);
		private Regex mRegex = new Regex(@"([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3})");//regex for an ip address
		/// <summary>
		/// Holds the addresses that currently have a download in progress; only the keys are used,
		/// and each queued task reads and writes it under a lock on the dictionary itself.
		/// </summary>
		private Dictionary<string, bool> mIpsInQueue = new Dictionary<string, bool>();

		private string mLastAddress;

		private ApemapDeviceNetwork mDevice;

		private System.Threading.Timer mRetryTimer;

		private string phoneUrl;
		public string PhoneUrl
		{
			get { return phoneUrl; }
			set
			{
				phoneUrl = value;
				connectToIpAddress(value);
			}
		}


		private void connectToIpAddress(string address)
		{
			// A pending retry is cancelled first; otherwise it would call back with an older
			// address and make that address the latest again.
			if (mRetryTimer != null)
			{
				mRetryTimer.Dispose();
				mRetryTimer = null;
			}
			Match m = mRegex.Match(address);
			if (m.Success)
			{
				string ip = m.Groups[1].ToString();

				if (DevicesChanged != null)
				{
					DevicesChanged(DevicChangedState.StillTrying, new List<IApemapDevice>());

				}
				// Clearing the device and recording the new address before queuing makes
				// getCurrentDevice throw until this attempt succeeds, and it marks results from
				// older downloads as stale.
				mDevice = null;
				mLastAddress = ip;
				mQueue.Add(() =>
				{
					string localIp = ip;
					lock (mIpsInQueue)
					{
						// A second request for an address that is already being fetched is
						// dropped. Because this return happens before the try, the finally block
						// below does not remove the other attempt's entry.
						if (mIpsInQueue.ContainsKey(localIp))
							return;
						else
							mIpsInQueue.Add(localIp, true);
					}
					try
					{
						using (FtpFileAccess f = new FtpFileAccess("ftp://" + localIp))
						{
							var tmpfile = f.downloadFileToTempfile("/navbr.info");
							// A download that finishes after the user has entered a different
							// address is discarded.
							if (mLastAddress == localIp)
							{
								var info = ApemapInfo.createFromFile(tmpfile);
								mDevice = new ApemapDeviceNetwork(info, localIp);
								if (DevicesChanged != null)
								{
									// Ready is reported only when this is the only attempt in
									// flight; while other addresses are still queued, the state
									// stays StillTrying.
									DevicesChanged(mIpsInQueue.Count <= 1 ? DevicChangedState.Ready : DevicChangedState.StillTrying, new List<IApemapDevice>(new[] { mDevice }));
								}
							}
						}

					}
					catch (Exception e)
					{
						Log.logErrorNoUi(e.ToString());
						// Only the latest address is retried, once, after 2000 ms (a period of 0
						// means no repeat). The retry goes through connectToIpAddress again, which
						// disposes this timer first.
						if (mLastAddress == localIp)
							mRetryTimer = new System.Threading.Timer((a) =>
							{
								Console.WriteLine("Retry....");
								connectToIpAddress(localIp);
							}, null, 2000, 0);
					}
					finally
					{
						lock (mIpsInQueue)
						{
							mIpsInQueue.Remove(localIp);
						}
					}
				});


				return;
			}
			// Text containing no address clears the device and reports Ready with an empty list.
			mDevice = null;
			if (DevicesChanged != null)
			{
				DevicesChanged(DevicChangedState.Ready, new List<IApemapDevice>());
			}
		}

		public override void start()
		{
			mQueue.Start();
			// After a restart, the address used before stop is tried again, if there was one.
			if (mLastAddress != null)
			{
				connectToIpAddress(mLastAddress);
			}

		}

		public override void stop()
		{
			if (mRetryTimer != null)
			{
				mRetryTimer.Dispose();
				mRetryTimer = null;

			}
			mQueue.Stop();
			mIpsInQueue.Clear();
		}

		public override IApemapDevice getCurrentDevice()
		{
			// With no device, an HTML-formatted German message with connection instructions is
			// thrown instead of returning null, so getDevices throws in that case too.
			if (mDevice == null)
			{
				throw new Exception("<html>Es konnte keine Verbindung zum Telefon unter der Adresse \"" + mLastAddress + "\" hergestellt werden!\nBitte prüfe folgendes:\n" +
				"<ul>\n" +
				"<li>Dein Telefon muss über über Wlan mit dem selben Netzwerk, wie dein PC verbunden sein.</li>\n" +
				"<li>Apemap auf deinem Telefon starten und dort den Menüpunkt<br><b>\"Mit PC verbinden\"</b> auswählen.</li>\n" +
				"<li>Die am Handy angezeigte URL am PC zum Verbinden eingeben.</li>"+
				"\n</ul>\n"+
				"</html>");
			}
			return mDevice;
		}

		public override List<IApemapDevice> getDevices()
		{
			return new List<IApemapDevice>(new[] { getCurrentDevice() });
		}
	}
}
