using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    public static class AppMessageBox
    {
        /// <summary>Shows an information message under the program's name.</summary>
        public static void DisplayMessage(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
