// Stand-in for the maker's common library: the Win32 SetFocus wrapper, here on WinForms.
using System;
using System.Windows.Forms;

namespace CZStudio.CommonLibrary.GeneralLibrary
{
    public class API
    {
        /// <summary>Focuses the WinForms control of that handle; false when there is none.</summary>
        public static bool SetFocus(IntPtr handle)
        {
            Control control = Control.FromHandle(handle);
            return control != null && control.Focus();
        }
    }
}
