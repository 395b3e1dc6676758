using System.Windows.Forms;

namespace ShawshankLibrary.Controls
{
    public class VaultTabControl : UserControl
    {
    }
}
