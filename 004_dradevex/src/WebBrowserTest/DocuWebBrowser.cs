using System;
using System.IO;
using System.Windows.Forms;

namespace WebBrowserTest
{
    /// <summary>
    /// Shows the numbered documentation pages of a mode, &lt;Server&gt;/&lt;Mode&gt;/1.html, 2.html, ...
    /// (Server: a folder; null: the folder "docu" beside the program), with the phone's vendor
    /// and name in the query. Next and Previous step through them.
    /// </summary>
    public class DocuWebBrowser : WebBrowser
    {
        private string mMode;
        private int mPage;

        public string Server { get; set; }

        public string Phone { get; set; }

        public string Vendor { get; set; }

        public string Mode
        {
            get { return mMode; }
            set { mMode = value; mPage = 0; Next(); }
        }

        /// <summary>
        /// Shows the next page of the mode; false when there is none.
        /// </summary>
        public bool Next()
        {
            return show(mPage + 1);
        }

        /// <summary>
        /// Shows the previous page of the mode; false when there is none.
        /// </summary>
        public bool Previous()
        {
            return show(mPage - 1);
        }

        private bool show(int page)
        {
            string file = Path.Combine(Server ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "docu"), mMode ?? "", page + ".html");
            if (page < 1 || mMode == null || !File.Exists(file))
            {
                return false;
            }
            mPage = page;
            Navigate(new Uri(file).AbsoluteUri + "?vendor=" + Uri.EscapeDataString(Vendor ?? "") + "&phone=" + Uri.EscapeDataString(Phone ?? ""));
            return true;
        }
    }
}
