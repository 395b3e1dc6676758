using System.Windows.Forms;

namespace ShawshankLibrary.Controls
{
    public class PLMControl : UserControl
    {
    }
}
