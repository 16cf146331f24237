/*
 * Exposes a raw window handle through the Windows Forms IWin32Window interface, for Windows Forms
 * calls that take an owner window.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace ZALLALIA
{
    public class OldWindow : System.Windows.Forms.IWin32Window
    {
        private IntPtr _handle;

        public OldWindow(IntPtr handle)
        {
            _handle = handle;
        }


        #region IWin32Window Members

        IntPtr System.Windows.Forms.IWin32Window.Handle
        {
            get { return _handle; }
        }

        #endregion
    }
}
