/*
 * Writes timestamped log lines to a file and the console, and shows messages in dialogs. Every
 * dialog goes through ShowMessage, which uses MessageBoxHandler when one is set and
 * MessageBox.Show otherwise. The error and info helpers log first and then show. Text meant for
 * the user is shortened first, while the log keeps the full text. Until setLogfile is called,
 * lines go to a relative file name in the current directory.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace dradevex {

	public class Log {

		public delegate DialogResult DelMessageBox (string info, string title, MessageBoxButtons buttons, MessageBoxIcon icon);

		private static string mLogfile = "zaltalin.log";
		/// <summary>
		/// Cleared after the first failed write and never set again, so only that failure shows a
		/// dialog.
		/// </summary>
		private static bool mShowOnce = true;

		public static IWin32Window Owner = null;
		public static DelMessageBox MessageBoxHandler = null;

		public static void setLogfile(string logfile) {
			mLogfile = logfile;
		}

		public static DialogResult ShowMessage(string info, string title, MessageBoxButtons buttons, MessageBoxIcon icon) {
			if (MessageBoxHandler != null) {
				return MessageBoxHandler(info, title, buttons, icon);
			}
			return MessageBox.Show(info, title, buttons, icon);
		}

		public static void logErrorUi(string str) {
			logErrorNoUi(str);
			ShowMessage(replaceExceptionInfo(str), "ape@map - Error", 
				MessageBoxButtons.OK, MessageBoxIcon.Warning); 
		}


		/// <summary>
		/// e may be null, so estr stays null and errDisp becomes str + " - ". With str "Load
		/// failed" and e.Message "[x] no table", the dialog shows "Load failed -  no table", while
		/// the log gets e.ToString() with its stack trace.
		/// </summary>
		public static void logErrorUi(string str, Exception e) {
			string estr = null;
			if (e != null) {
				  // errors from sqlite are enclosed in brackets.
				  // skip this part, as it litters the visible part
				  // with pretty worthless information.
				estr = replaceStringWithinBrackets (e.Message);
			}
			string errDisp=estr;
			if (str!="") {
				errDisp=str+" - "+estr;
			}
			logErrorNoUi(str+" "+e);
			ShowMessage(replaceExceptionInfo(errDisp), "ape@map - Error", MessageBoxButtons.OK,
				MessageBoxIcon.Warning); 
		}

		public static void println(string str) {
			// ganze Klasse sperren
			lock(typeof(Log)) {
				try {
					// Opened in append mode and closed again for every line.
					StreamWriter sw = new StreamWriter(mLogfile, true);

					try {
						// If reading process or thread data throws, the line keeps this fallback
						// and an empty thread part.
						string memInfo="n.b ";
						string thrInfo="";
						try {
							// Integer division truncates to whole megabytes: 157,286,400 bytes
							// gives 150.
							long memLong=System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 /
								(1024 * 1024);
							memInfo="(mem: "+memLong.ToString()+"MB,";
							thrInfo=" th: "+Thread.CurrentThread.ManagedThreadId+"/\""+Thread.CurrentThread.Name+"\") ";
						} catch (System.Exception) {
						}
						sw.WriteLine(DateTime.Now.ToString() + " " + memInfo + thrInfo +str);
						sw.Close();

						Console.WriteLine(DateTime.Now.ToString() +" "+memInfo +thrInfo +str);
					} finally {
						if (sw != null) {
							sw.Dispose();
						}
					}
				} catch (System.Exception e) {
					if(mShowOnce) {
						ShowMessage(mLogfile + "\" " + replaceExceptionInfo(e.ToString() + "\n\n" + str),
							"ape@map - Log Error", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						mShowOnce=false;
					}
				}
			}
		}

		public static void logErrorNoUi(string str) {
			println("ERROR: " + str);
		}

		public static void logInfoUi(string str) {
			println("INFO: " + str);
			ShowMessage(replaceExceptionInfo(str), "ape@map - Information",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static bool askYesNo(string str) {
			return(ShowMessage(str, "ape@map", MessageBoxButtons.YesNo,
				MessageBoxIcon.Information) == DialogResult.Yes);
		}

		private static bool isValidChar (char ch) {
			if (ch == '_') {
				return true;
			}
			if (ch == ':') {
				return true;
			}
			if (         ch >= 'A'
				&& ch <= 'Z') {
				return true;
			}
			if (         ch >= 'a'
				&& ch <= 'z') {
				return true;
			}
			if (         ch >= '0'
				&& ch <= '9') {
				return true;
			}
			return false;
		}

		/// <summary>
		/// For "Exception in function load_map: file missing", the scan accepts "load_map:" (':'
		/// counts as valid) and stops at the space, giving " file missing". If no valid char
		/// follows the marker, endSkip stays -1 and the text comes back unchanged.
		/// </summary>
		private static string replaceExceptionInfo(string str) {
			if (str == null) {
				return null;
			}
			int loc = str.IndexOf("Exception in function ");
			if (loc >= 0) {
				int startloc = loc + "Exception in function ".Length;
				int endSkip = -1;
				for (int i = startloc; i < str.Length; i++) {
					if (!isValidChar(str[i])) {
						break;
					}
					endSkip = i;
				}
				if (endSkip > 0) {
					string pre = str.Substring(0, loc);
					string post = str.Substring(endSkip + 1);
					return (pre + post);
				}
			}
			return str;
		}

		/// <summary>
		/// Bracket characters are never copied. An unmatched ']' drives the count below zero and
		/// hides text until a '[' returns it to zero: "a]b[c" gives "ac".
		/// </summary>
		private static string replaceStringWithinBrackets(string str) {
			StringBuilder sb = new StringBuilder();
			 int bracketCount=0;
			 for (int i=0;i<str.Length;i++) {
				 char c=str[i];
				 if (c=='[') { bracketCount++; }
				 else if (c==']') { bracketCount--; }
				 else if (bracketCount==0) { sb.Append(c); }
			 }
			 return sb.ToString();
		}

	}
}
