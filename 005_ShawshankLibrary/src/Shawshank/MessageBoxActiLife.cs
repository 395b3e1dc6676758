using System.Windows.Forms;

namespace Shawshank
{
    /// <summary>The program's message box.</summary>
    public static class MessageBoxActiLife
    {
        public enum MBButtons { OK, OKCancel, YesNo }

        /// <summary>Shows an error; the exception goes to the error log.</summary>
        public static bool Show(string text, string caption, System.Exception exception)
        {
            Shawshank.Operators.AddErrorToLogFile(exception);
            return Show(text, caption);
        }

        /// <summary>True when the user answered OK or Yes.</summary>
        public static bool Show(string text, string caption, IWin32Window owner = null, MBButtons buttons = MBButtons.OK)
        {
            var shown = buttons == MBButtons.OKCancel ? MessageBoxButtons.OKCancel : buttons == MBButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            DialogResult result = MessageBox.Show(owner, text, caption, shown);
            return result == DialogResult.OK || result == DialogResult.Yes;
        }
    }
}
