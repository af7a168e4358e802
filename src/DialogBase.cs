using System;
using System.Windows;
using System.Windows.Interop;

namespace EvviTia
{
    /// <summary>
    /// Base of the add-in's windows: owned by a native window of Word and centred on it.
    /// </summary>
    public class DialogBase : Window
    {
        /// <summary>
        /// With a non-zero handle the window is owned by that native window and opens centred on
        /// it; with IntPtr.Zero it has no owner and opens centred on the screen.
        /// </summary>
        public DialogBase(IntPtr ownerHandle)
        {
            if (ownerHandle != IntPtr.Zero)
            {
                // Set before the window is shown; WPF applies it when the window's handle is
                // created.
                new WindowInteropHelper(this).Owner = ownerHandle;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
