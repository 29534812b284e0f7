using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Gui.Wizard
{
    partial class DocuWebPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.docuWebBrowser1 = new WebBrowserTest.DocuWebBrowser();
            this.SuspendLayout();
            // 
            // docuWebBrowser1
            // 
            this.docuWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docuWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.docuWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.docuWebBrowser1.Name = "docuWebBrowser1";
            this.docuWebBrowser1.ScriptErrorsSuppressed = true;
            this.docuWebBrowser1.Server = null;
            this.docuWebBrowser1.Size = new System.Drawing.Size(480, 388);
            this.docuWebBrowser1.TabIndex = 1;
            // 
            // DocuWebPage
            // 
            this.Controls.Add(this.docuWebBrowser1);
            this.DisableLeftImage = true;
            this.Name = "DocuWebPage";
            this.ParentChanged += new System.EventHandler(this.DocuWebPage_ParentChanged);
            this.Controls.SetChildIndex(this.docuWebBrowser1, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private WebBrowserTest.DocuWebBrowser docuWebBrowser1;
    }
}
