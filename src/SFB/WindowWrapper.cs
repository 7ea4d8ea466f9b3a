using System.Windows.Forms;

namespace SFB
{
    /// <summary>
    /// Simple IWin32Window wrapper that wraps an IntPtr Handle.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Store the window handle.
        /// </summary>
        private System.IntPtr _hwnd;

        /// <summary>
        /// Create the wrapper.
        /// </summary>
        /// <param name="handle">Required window handle parameter.</param>
        public WindowWrapper(System.IntPtr handle)
        {
            // The handle is stored as given, with no check for zero.
            _hwnd = handle;
        }

        /// <summary>
        /// Retrieve the required window handle.
        /// </summary>
        public System.IntPtr Handle
        {
            // Only the constructor assigns the handle, so it never changes afterwards.
            get
            {
                return _hwnd;
            }
        }
    }
}
