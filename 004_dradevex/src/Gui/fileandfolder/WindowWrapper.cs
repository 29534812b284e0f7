/*
 * Wraps a raw window handle so it can be passed wherever an IWin32Window owner is expected, such
 * as for dialogs.
 */
using System;
using System.Windows.Forms;

namespace Gui.fileandfolder
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
