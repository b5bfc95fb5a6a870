// Stand-in for the missing cope library: written from its callers in this repository.
using System.Windows.Forms;

namespace cope.Helper
{
    /// <summary>
    /// Message boxes.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Shows text in a message box titled as an error, with the error icon.
        /// </summary>
        public static void ShowError(string text)
        {
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows text in a message box with the given title.
        /// </summary>
        public static void ShowMessage(string title, string text)
        {
            MessageBox.Show(text, title);
        }
    }
}
