/*
 * Base for providers that read one location per line. It owns a StreamReader over the file and
 * hands each trimmed line to the subclass's string2namedlocation. Lines that yield null are
 * skipped, and reset reopens the file from the start.
 */
using System;
using System.IO;
using System.Text;

namespace dradevex {

	public abstract class NamedLocationProviderLineBased : INamedLocationProvider,
		IDisposable {

		protected String mFileName;
		protected StreamReader mReader;

		/// <summary>
		/// Used when no encoding, or null, is passed.
		/// </summary>
		protected Encoding mEncoding=Encoding.Default;

		public NamedLocationProviderLineBased(String file, Encoding enc) {
			mFileName = file;
			if (enc!=null) {
				mEncoding=enc;
			}
			reset();
		}

		public NamedLocationProviderLineBased(String file) {
			mFileName = file;
			reset();
		}

		~NamedLocationProviderLineBased() {
			Dispose();
		}

		/// <summary>
		/// Closes any open reader first, so calling it again restarts at line one.
		/// </summary>
		public void reset() {
			Dispose();
			mReader = new StreamReader(mFileName, mEncoding);
		}

		/// <summary>
		/// Returns null at end of file; a parse exception is logged together with the line and
		/// rethrown.
		/// </summary>
		public INamedLocation moveNext() {
			String line = null;
			while (true) {
				line = mReader.ReadLine();
				if (line == null) {
					return (null);
				}
				try {
					INamedLocation loc = string2namedlocation(line.Trim());
					if (loc != null) {
						return (loc);
					}
				} catch (Exception e) {
					Log.logErrorNoUi(line + e);
					throw e;
				}
			}
		}

		public void Dispose() {
			if (mReader != null) {
				mReader.Close();
				mReader = null;
			}
		}

		public NamedLocationProviderProperties getProperties() {
			return (new NamedLocationProviderProperties());
		}

		protected abstract INamedLocation string2namedlocation(String str);

		/// <summary>
		/// E.g. " Bad-Homburg " becomes "Bad Homburg".
		/// </summary>
		public static string normalize(string str) {
			str = str.Replace("-"," ");
			str = str.Trim();
			return (str);
		}

	}

}
