using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace eDocDropZone
{
    /// <summary>
    /// Represents a window to be used for attaching dialogs.
    /// </summary>
    class ForeWnd : IWin32Window
	{
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// The handle is read again on every access, so dialogs attach to whichever window is in
		/// the foreground at that moment.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				try { return GetForegroundWindow(); }
				// Where user32 is missing, a message box can only be owned by one of the program's own windows.
				catch (Exception) { return (Form.ActiveForm ?? new Form()).Handle; }
			}
		}
    }
}
