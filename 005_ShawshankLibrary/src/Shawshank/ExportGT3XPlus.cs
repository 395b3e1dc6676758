using System.Windows.Forms;

namespace Shawshank
{
    /// <summary>The window that converts a .gt3x file.</summary>
    public class ExportGT3XPlus : Form
    {
        public ExportGT3XPlus(string filename)
        {
            Text = "Export " + System.IO.Path.GetFileName(filename);
        }
    }
}
