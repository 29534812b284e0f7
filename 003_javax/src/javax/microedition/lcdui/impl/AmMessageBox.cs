/*
 * Modal Windows Forms dialog used in place of MessageBox, with German captions and up to three
 * buttons. Static Show overloads build a fresh box, set its title and message, configure the
 * buttons and show it. Each button's Tag holds either a DialogResult or a CustomButton, and
 * buttonX_Click copies that into DialogResult or SelectedButton before closing. A message starting
 * with "<" swaps the text box for a WebBrowser and is shown as HTML. ShowDialogChecked and the
 * askYesNo methods add a "don't ask again" checkbox, and the static OnShowDialog hook can answer
 * the parameterless ShowDialog without displaying anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using java.lang;
using System.Drawing;
using java.text;

namespace javax.microedition.lcdui.impl {
    public partial class AmMessageBox : System.Windows.Forms.Form {
        private const String SuppressedMessagesSection = "SuppressedMessages";
        System.Windows.Forms.WebBrowser Browser;
        private bool html;
        /// <summary>
        /// Caller-defined button: Text is the caption and Tag carries any data. The CustomButton
        /// Show overload returns the instance itself, so callers compare by reference against the
        /// instances they passed in.
        /// </summary>
        public class CustomButton
        {
            public CustomButton(String text)
            {
                Text = text;
            }
            public String Text { set; get; }
            public Object Tag { set; get; }
        }
        /// <summary>
        /// Set by Show before display as the default answer and overwritten when a CustomButton is
        /// clicked.
        /// </summary>
        internal CustomButton SelectedButton { get; set;  }

        /// <summary>
        /// Shared static instances for common choices; because Show returns the instance that was
        /// clicked, callers can test it with == against these fields.
        /// </summary>
        public static CustomButton BtnCancel = new CustomButton("Abbrechen");
        public static CustomButton BtnOverwrite = new CustomButton("Überschreiben");
        public static CustomButton BtnTransferToHandy = new CustomButton("Aufs Handy übertragen");
        public static CustomButton BtnImDateiModus = new CustomButton("Im Datei Modus speichern");
        public static CustomButton BtnImPaketModus = new CustomButton("Trotzdem im Paket Modus versuchen");
        public String Title
        {
            set
            {
                this.Text = value;
            }
            get
            {
                return this.Text;
            }
        }
        public String Message
        {
            set
            {
                String txt = value;
                // Text beginning with "<" is treated as HTML and wrapped in a page with a small
                // font style and a background matching the form. For example, an ARGB value
                // FFF0F0F0 formats as "FFF0F0F0", Substring(2) drops the alpha byte and the body
                // gets "#F0F0F0".
                if (value.StartsWith("<")) {
                    getBrowser();
                    String css = @"<style type=""text/css"">    body{
        font: 80%  verdana, arial, hevetica, sans-serif;
    } 
  </style>";
                    String backgroundColor = "#" + String.Format("{0:X}", SystemColors.Control.ToArgb()).Substring(2);
                    txt = @"<html>" + css + @"<body style='background-color:" + backgroundColor + @"'>" + txt + @"</body></html>";
                }

                // Once a browser exists, later plain text also goes to it as a document, without
                // the wrapping or the line-break conversion.
                if (Browser != null)
                {
                    Browser.DocumentText = txt;
                }
                else
                {
                    // The multiline TextBox breaks lines on CR LF, so each \n is turned into \r\n.
                    MessageTextBox.Text = txt.Replace("\n", "\r\n");
                }
            }
            get
            {
                if (Browser != null)
                {
                    return Browser.DocumentText;
                }
                else
                {
                    return MessageTextBox.Text;
                }
            }
        }

        /// <summary>
        /// Creates the browser once, places it where the text box was with the same size and
        /// anchoring, and removes the text box. There is no switch back, so MessageTextBox stays
        /// detached afterwards.
        /// </summary>
        private System.Windows.Forms.WebBrowser getBrowser()
        {
            if (Browser == null)
            {
                Browser = new System.Windows.Forms.WebBrowser();
                Browser.Location = this.MessageTextBox.Location;
                Browser.Size = this.MessageTextBox.Size;
                Browser.Anchor = this.MessageTextBox.Anchor;
                this.MessageTextBox.Parent.Controls.Add(Browser);
                this.MessageTextBox.Parent.Controls.Remove(MessageTextBox);
            }
            return Browser;
        }
        public bool Html
        {
            set {
                this.getBrowser();
                this.html = true;
            }
            get
            {
                return this.html;
            }
        }
        private Object messageId = null;
        /// <summary>
        /// A non-null id shows and enables the AskAgain checkbox; null hides it.
        /// </summary>
        public Object MessageId
        {
            set
            {
                this.messageId = value;
                enableButton(AskAgain, (messageId != null));
            }
            get
            {
                return this.messageId;
            }
        }

        public AmMessageBox()
        {
            // All three buttons and the checkbox start hidden and disabled until updateButtons or
            // MessageId turns on the ones needed. TopMost keeps the box above other windows.
            InitializeComponent();
            enableButton(button1, false);
            enableButton(button2, false);
            enableButton(button3, false);
            enableButton(AskAgain, false);
            this.TopMost = true;
        }

        private void AmMessageBox_Load(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the dialog unless the id is reported as suppressed, in which case suppressedResult
        /// comes back without display; a ticked AskAgain after display records the id. A null owner
        /// uses the hiding ShowDialog below, so only that path consults OnShowDialog.
        /// </summary>
        public DialogResult ShowDialogChecked(IWin32Window owner, Object messageId, DialogResult suppressedResult)
        {
            if (isMessageSuppressed(messageId) == false)
            {
                DialogResult result;
                if (owner != null)
                    result = ShowDialog(owner);
                else
                    result = ShowDialog();
                if (AskAgain.Checked)
                {
                    SuppressMessage(messageId);
                }
                return result;
            }
            else
            {
                return suppressedResult;
            }
        }

        /// <param name="suppressed">muss ein Array der Größe 1 sein und ist Input und Output. Wenn Wert = DialogResult.None -> Fragen</param>
        public DialogResult ShowDialogChecked(IWin32Window owner, DialogResult[] suppressed)
        {
            if (suppressed == null || suppressed.Length != 1) throw new Exception("DialogResult[] suppressed darf nicht null sein und muss genau eine Länge von 1 besitzen!");
            if (suppressed[0] == DialogResult.None)
            {
                enableButton(AskAgain, true);
                AskAgain.Text = "Für alle weiteren übernehmen";
                // ShowDialog(owner) is the Form overload, not the hiding one below, so
                // OnShowDialog does not answer it.
                DialogResult result = ShowDialog(owner);
                if (AskAgain.Checked)
                {
                    // Example: with the box ticked and Yes clicked, suppressed[0] becomes Yes, so
                    // the next call with the same array returns Yes at once. If the box is left
                    // unticked, it stays None and the next call asks again.
                    suppressed[0] = result;
                }
                return result;
            }
            else
            {
                return suppressed[0];
            }
        }

        private static bool isMessageSuppressed(Object id)
        {
            if (id == null) return false;
            return false;
        }
        private static void SuppressMessage(Object id)
        {
        }

        private String getTextOk()
        {
            return "Ok";
        }
        private String getTextCancel()
        {
            return "Abbrechen";
        }
        private String getTextRetry()
        {
            return "Wiederholen";
        }
        private String getTextIgnore()
        {
            return "Ignorieren";
        }
        private String getTextYes()
        {
            return "Ja";
        }
        private String getTextNo()
        {
            return "Nein";
        }

        /// <summary>
        /// Maps caller buttons onto the controls in order: buttons[0] goes on button1, which the
        /// designer places rightmost, then button2 and button3 to its left. More than three buttons
        /// throws.
        /// </summary>
        private void updateButtons(CustomButton[] buttons)
        {
            Button[] buttonControls = new Button[] {
                    button1, button2, button3
            };
            if (buttons.Length > buttonControls.Length) throw new Exception("Only "+ buttonControls.Length+" supported!  "+buttons.Length);
            for (int i = 0; i < buttonControls.Length; i++)
            {
                if (i < buttons.Length)
                {
                    // The CustomButton itself becomes the Tag so buttonX_Click can hand it back as
                    // SelectedButton.
                    enableButton(buttonControls[i], true, buttons[i].Text, buttons[i]);
                }
                else{
                    enableButton(button3, false);
                }
            }
        }

        /// <summary>
        /// button1, the rightmost, gets the cancel or negative choice and the affirmative sits to
        /// its left; e.g. OKCancel shows OK then Abbrechen from left to right. Any value not listed
        /// leaves every button hidden, as the constructor set them.
        /// </summary>
        private void updateButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                default:
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    // Abort is labelled with the cancel caption but still yields
                    // DialogResult.Abort.
                    enableButton(button1, true, getTextCancel(), DialogResult.Abort);
                    enableButton(button2, true, getTextRetry(), DialogResult.Retry);
                    enableButton(button3, true, getTextIgnore(), DialogResult.Ignore);
                    break;
                case MessageBoxButtons.OK:
                    enableButton(button1, true, getTextOk(), DialogResult.OK);
                    enableButton(button2, false);
                    enableButton(button3, false);
                    break;
                case MessageBoxButtons.OKCancel:
                    enableButton(button1, true, getTextCancel(), DialogResult.Cancel);
                    enableButton(button2, true, getTextOk(), DialogResult.OK);
                    enableButton(button3, false);
                    break;
                case MessageBoxButtons.RetryCancel:
                    enableButton(button1, true, getTextCancel(), DialogResult.Cancel);
                    enableButton(button2, true, getTextRetry(), DialogResult.Retry);
                    enableButton(button3, false);
                    break;
                case MessageBoxButtons.YesNo:
                    enableButton(button1, true, getTextNo(), DialogResult.No);
                    enableButton(button2, true, getTextYes(), DialogResult.Yes);
                    enableButton(button3, false);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    enableButton(button1, true, getTextCancel(), DialogResult.Cancel);
                    enableButton(button2, true, getTextNo(), DialogResult.No);
                    enableButton(button3, true, getTextYes(), DialogResult.Yes);
                    break;
            }
        }
        /// <summary>
        /// Visible and Enabled are always set together.
        /// </summary>
        private static void enableButton(Control btn, bool f)
        {
            btn.Visible = f;
            btn.Enabled = f;
        }
        /// <summary>
        /// The Tag carries the DialogResult that buttonX_Click copies into the form's DialogResult.
        /// </summary>
        private static void enableButton(Button btn, bool f, String text, DialogResult result)
        {
            enableButton(btn, f);
            btn.Text = text;
            btn.Tag = result;

        }
        /// <summary>
        /// Here the Tag is the CustomButton, which buttonX_Click stores in SelectedButton.
        /// </summary>
        private static void enableButton(Button btn, bool f, String text, CustomButton result)
        {
            enableButton(btn, f);
            btn.Text = text;
            btn.Tag = result;

        }
        
        public static DialogResult Show(String text)
        {
            return Show(null,text, "Information", MessageBoxButtons.OK);
        }
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons)
        {
            return Show(null,text, caption, buttons);
        }
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }
        public static DialogResult Show(IWin32Window wnd, String text, String caption, MessageBoxButtons buttons)
        {
            return Show(wnd,text, caption, buttons, MessageBoxIcon.Asterisk);
        }
        public static CustomButton Show(String text, String caption, CustomButton defaultBtn, params CustomButton[] buttons)
        {
            return Show(null,text, caption, defaultBtn, buttons);
        }
        /// <summary>
        /// SelectedButton is preset to defaultBtn, so closing the window without clicking a button,
        /// e.g. with the title-bar close box, returns defaultBtn. This uses the Form's
        /// ShowDialog(owner), so OnShowDialog is not consulted here.
        /// </summary>
        public static CustomButton Show(IWin32Window wnd, String text, String caption, CustomButton defaultBtn, params CustomButton[] buttons)
        {
            AmMessageBox box = new AmMessageBox();
            box.Title = caption;
            box.Message = text;
            box.updateButtons(buttons);
            box.SelectedButton = defaultBtn;
            box.ShowDialog(wnd);
            return box.SelectedButton;
        }

        public static DialogResult Show(IWin32Window wnd, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            AmMessageBox box = new AmMessageBox();
            return ShowInternal(box, wnd, text, caption, buttons, icon, DialogResult.Cancel);
        }

        /// <summary>
        /// DialogResult is preset to suppressedResult, and the method returns box.DialogResult
        /// rather than ShowDialogChecked's value, so when the dialog is skipped the preset comes
        /// back.
        /// </summary>
        private static DialogResult ShowInternal(AmMessageBox box, IWin32Window wnd, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult suppressedResult)
        {
            box.Title = caption;
            box.Message = text;
            box.updateButtons(buttons);
            box.DialogResult = suppressedResult;
            box.ShowDialogChecked(wnd, box.MessageId, suppressedResult);
            return box.DialogResult;
        }
        /// <summary>
        /// Maps the bool fallback to Yes or No for ShowInternal and returns true only for Yes; the
        /// id turns on the checkbox through MessageId.
        /// </summary>
        public static bool askYesNoChecked(Object id, String text, String caption, bool suppressedResult)
        {
            AmMessageBox box = new AmMessageBox();
            box.MessageId = id;
            return ShowInternal(box, null, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, suppressedResult ? DialogResult.Yes : DialogResult.No) == DialogResult.Yes;
        }
        /// <summary>
        /// suppress[0] is read before ShowDialogChecked validates the array, so the array must be
        /// non-null and non-empty here. Any value other than None answers at once, giving true only
        /// for Yes.
        /// </summary>
        public static bool askYesNoChecked2(IWin32Window owner, String text, String caption, DialogResult[] suppress)
        {
            AmMessageBox box = new AmMessageBox();
            if (suppress[0] == DialogResult.None)
            {
                box.Title = caption;
                box.Message = text;
                box.updateButtons(MessageBoxButtons.YesNo);
                return box.ShowDialogChecked(owner, suppress) == DialogResult.Yes;
            }
            else
            {
                return suppress[0] == DialogResult.Yes;
            }
        }

        /// <summary>
        /// Static hook shared by every box: when set, the parameterless ShowDialog calls it instead
        /// of displaying and copies its answer into the box; null restores normal display.
        /// </summary>
        public static Func<AmMessageBox,DbgReturn> OnShowDialog;

        /// <summary>
        /// Answer supplied by OnShowDialog, copied into the box's DialogResult and SelectedButton.
        /// </summary>
        public class DbgReturn {
          public DialogResult DialogResult { get; private set; } 
          public CustomButton CustomButton { get; private set; }
          public DbgReturn(DialogResult dialogResult, CustomButton customButton) {
            DialogResult = dialogResult;
            CustomButton = customButton;
          }
        }

        /// <summary>
        /// Hides Form.ShowDialog() only for calls made through an AmMessageBox reference; a call
        /// through a Form reference, or with an owner argument, reaches the base method directly.
        /// </summary>
        public new DialogResult ShowDialog()
        {
          if (OnShowDialog == null)
          {
            return base.ShowDialog();
          }
          else
          {
            DbgReturn result = OnShowDialog(this);
            SelectedButton = result.CustomButton;
            DialogResult = result.DialogResult;
            return result.DialogResult;
          }
        }

        private void buttonX_Click(object sender,EventArgs e)
        {
            Button btn = (Button)sender;
            // The Tag decides the outcome: a CustomButton goes to SelectedButton and anything else
            // is cast to DialogResult, so a visible button must carry one of the two.
            if (btn.Tag is CustomButton)
            {
                SelectedButton = (CustomButton)btn.Tag;
            }
            else
            {
                this.DialogResult = (DialogResult)btn.Tag;
            }
            // Needed for CustomButton clicks, where DialogResult is not set and so would not end
            // the modal loop.
            this.Close();
        }
    }


}
