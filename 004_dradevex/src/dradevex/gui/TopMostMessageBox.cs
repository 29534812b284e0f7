using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// Zeigt eine MessageBox vor allen anderen Fenstern an.
	/// </summary>
	public static class TopMostMessageBox
	{
		/// <summary>
		/// Zeigt eine topmost MessageBox an.
		/// </summary>
		/// <param name="message">Nachricht, die angezeigt werden soll.</param>
		/// <returns>DialogResult, mit dem die MessageBox geschlossen wurde. In diesem Fall OK-Button oder Abl-Crosspiece).</returns>
		public static DialogResult Show(string message)
		{
			return Show(message, string.Empty, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Zeigt eine topmost MessageBox an.
		/// </summary>
		/// <param name="message">Nachricht, die angezeigt werden soll.</param>
		/// <param name="title">Title der MessageBox.</param>
		/// <returns>DialogResult, mit dem die MessageBox geschlossen wurde. In diesem Fall OK-Button oder Abl-Crosspiece.</returns>
		public static DialogResult Show(string message, string title)
		{
			return Show(message, title, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Zeigt eine topmost MessageBox an.
		/// </summary>
		/// <param name="message">Nachricht, die angezeigt werden soll.</param>
		/// <param name="title">Title der MessageBox.</param>
		/// <param name="buttons">enum MessageBoxButtons für die Buttons, die in der MessageBox angezeigt werden sollen.</param>
		/// <returns>DialogResult, mit dem die MessageBox geschlossen wurde.</returns>
		public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
		{

			Form _topmostForm;

			//Creates the new form (the smallest possible size)
			_topmostForm = new Form();
			_topmostForm.Size = new Size(1, 1);
			_topmostForm.StartPosition = FormStartPosition.Manual;
			var virtualScreen = SystemInformation.VirtualScreen;

			_topmostForm.Location = new Point(virtualScreen.Bottom + 10, virtualScreen.Right + 10);
			// Einblendung zwingend notwendig, damit wir der Elternteil der MessageBox werden können. Wir setzen den Mittelpunkt ganz außen rechts.
			_topmostForm.Show();

			// Wir machen die topmost property unseres Form-Objekts auf true,
			// so dass alle MessageBox-Fenster, die dieses Form-Fenster als Parent-Fenster haben,
			// oben bleiben.
			_topmostForm.Focus();
			_topmostForm.BringToFront();
			_topmostForm.TopMost = true;

			DialogResult ret = MessageBox.Show(_topmostForm, message, title, buttons);

			_topmostForm.Dispose();
			return ret;
		}
	}
}
