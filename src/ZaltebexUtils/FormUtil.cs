using System.Windows.Forms;

namespace ZaltebexUtils
{
    public static class FormUtil
    {
        #region Confirm
        /// <summary>
        /// A Yes/No message box; true for Yes.
        /// </summary>
        public static bool Confirm(string message)
        {
            return MessageBox.Show(message, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        #endregion

        #region ShowFolderBrowser
        /// <summary>
        /// A folder dialog starting at the box's text; OK writes the chosen folder into the box.
        /// </summary>
        public static void ShowFolderBrowser(TextBox textBox)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBox.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBox.Text = dialog.SelectedPath;
            }
        }
        #endregion
    }
}
