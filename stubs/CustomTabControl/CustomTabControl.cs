// Stand-in for the CustomTabControl library (not served): a TabControl with the style properties the
// main window's designer sets. Compiled into 005.
using System.Drawing;

namespace System.Windows.Forms
{
    public enum TabStyle { None, Default, VisualStudio, Rounded, Angled, Chrome, IE8, VS2010, VS2008 }

    public class TabStyleProvider
    {
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public int Radius { get; set; }
        public bool ShowTabCloser { get; set; }
        public bool TextBold { get; set; }
    }

    public class CustomTabControl : TabControl
    {
        public CustomTabControl()
        {
            DisplayStyleProvider = new TabStyleProvider();
        }

        public TabStyle DisplayStyle { get; set; }

        public TabStyleProvider DisplayStyleProvider { get; private set; }
    }
}
