using System.Windows.Forms;

/// <summary>
/// Tab control whose page headers are hidden at run time, so wizard pages can only be switched from
/// code; the designer still shows tabs.
/// </summary>
public class WizardPages : TabControl
{
    /// <summary>
    /// WndProc function for custom handling
    /// </summary>
    /// <param name="m">message</param>
    protected override void WndProc(ref Message m)
    {
        // Check if it's TCM_ADJUSTRECT and cancel if designer is not active
        if (m.Msg == 0x1328 && !this.DesignMode)
        {
            // Cancel action
            m.Result = (System.IntPtr)1; // Instead of dropping message (m.Result = IntPtr.Zero)
            // Returning a nonzero result without calling the base handler skips the tab strip
            // layout.
            return;
        }
        // Call base
        base.WndProc(ref m);
    }
}
