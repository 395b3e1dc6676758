/*
 * Handles the main window's events. Load sets up the device grid, wear-time validation, device
 * commands, colours, the vault handler and the menu hooks. Shown starts device checking and the
 * timer, then waits for the licence check. Closing stops the timer and the device loop, and Closed
 * saves the metrics and the settings. The testing items throw on purpose, and their menus stay
 * hidden until Ctrl+Shift+T is pressed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>
    /// The event handlers the designer parts wire.
    /// </summary>
    public partial class Main : Form
    {

        private void argumentExceptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Thrown on purpose so the program's handling of unhandled exceptions can be tried
            // from the testing menu.
            throw new ArgumentException("Exception testing: an argument exception.");
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var text = new System.Text.StringBuilder();
            for (int r = 0; r < gridDevices.RowsCount; r++)
            {
                // Columns 1 to ColumnsInDeviceGrid-2 are copied, which leaves out the check-box
                // column and the last column. Empty cells become "", and each row becomes one
                // tab-separated line, ready to paste into a spreadsheet.
                var values = Enumerable.Range(1, ColumnsInDeviceGrid - 2).Select(c => gridDevices[r, c] == null ? "" : gridDevices[r, c].DisplayText);
                text.AppendLine(string.Join("\t", values));
            }
            Clipboard.SetText(text.ToString());
        }

        private void deviceExceptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A unit with no open handles: the HID layer throws its IOException.
            new HIDXpress.HIDXpressDevice().HIDWrite(HIDXpress.NeoParameters.LED_TEST, true);
        }

        private void epochToEpochToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void generalExceptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("Exception testing: a general exception.");
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Metrics is saved only when one exists; the settings are saved on every close.
            if (World.Metrics != null)
                World.Metrics.Save();
            Properties.Settings.Default.Save();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first, so no tick can call CheckDevices while the device loop
            // is shutting down.
            tmrCheckDevices.Stop();
            if (_deviceDetection != null)
                _deviceDetection.StopDeviceLoop();
        }

        private void Main_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+T shows the hidden testing menus.
            if (e.Control && e.Shift && e.KeyCode == Keys.T)
                exceptionTestingToolStripMenuItem.Visible = metaDataTestingToolStripMenuItem.Visible = true;
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // The title is kept before anything else can change it.
            _titleOnLoad = Text;
            InitializeDeviceGrid();
            InitializeWearTimeValidation();
            InitializeDeviceCommands();
            // Mono paints a transparent tool strip black and a transparent menu bar light: each takes the colour behind it.
            toolStripDevices.BackColor = tabDevices.BackColor;
            menuStrip1.BackColor = BackColor;
            // The vault's notifications can come before its tab is first shown: its handle is made here, on
            // the window's thread, so that they are marshalled to it (on a worker thread the tree would never paint).
            IntPtr vaultTabHandle = vaultTabControl1.Handle;
            _vaultHandler = new DataVault.DataVaultHandler(vaultTabControl1.Model);
            // Each colour button starts with a colour of its own: the charts draw their series and lines with it.
            Button[] colourButtons = { axis1Color, axis2Color, axis3Color, vmColor, StepsColor, HRColor, LuxColor, InclinometerColor, CutPointColor,
                ActivityColorSleep, LuxColorSleeping, SleepPeriodColor, SleepScoreColor, nhanesDataColor, subjectDataColor, incOffColor, incStandingColor, incSittingColor, incLyingColor };
            Color[] colours = { Color.RoyalBlue, Color.ForestGreen, Color.DarkOrange, Color.Crimson, Color.Purple, Color.DeepPink, Color.Gold, Color.Teal, Color.Black,
                Color.SteelBlue, Color.Goldenrod, Color.LightSkyBlue, Color.MediumSeaGreen, Color.Gray, Color.OrangeRed, Color.LightGray, Color.LimeGreen, Color.Orange, Color.SlateBlue };
            // Buttons and colours are paired by index, 19 of each. Adding a button needs a colour
            // at the same position, or the loop throws IndexOutOfRangeException.
            for (int i = 0; i < colourButtons.Length; i++)
                colourButtons[i].BackColor = colours[i];
            foreach (ToolStripMenuItem menu in menuStrip1.Items.OfType<ToolStripMenuItem>())
            {
                // Every top-level menu gets the open and close handlers, so the drop-down state is
                // tracked for each of them.
                menu.DropDownOpened += MenuDropDownOpened;
                menu.DropDownClosed += MenuDropDownClosed;
            }
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            gridDevices.Columns.StretchToFit();
            gridWearTimeValidation.Columns.StretchToFit();
        }

        private void Main_Shown(object sender, EventArgs e)
        {
            // Device checking starts only once the window is shown, and the licence wait comes
            // after it.
            StartDeviceChecker();
            tmrCheckDevices.Start();
            WaitForLicenceCheck();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Row 0 is the header check box. Of the other rows, only those whose editor allows
            // editing get checked, so rows that are locked stay unchecked.
            checkAllDevices = true;
            gridDevices[0, 0].Value = true;
            for (int r = 1; r < gridDevices.RowsCount; r++)
                if (gridDevices[r, 0].Editor.EnableEdit)
                    gridDevices[r, 0].Value = true;
            // The grid is repainted and the tool items are updated to match the new checked set.
            gridDevices.Invalidate();
            CheckChangedSetDeviceToolItems();
        }

        private void threadingExceptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new ThreadStateException("Exception testing: a threading exception.");
        }

        private void tmrCheckDevices_Tick(object sender, EventArgs e)
        {
            CheckDevices();
        }

        private void toolStripIdentify_Click(object sender, EventArgs e)
        {
            // Identify acts only on checked units, Refresh below does the same, and Refresh All
            // acts on every unit.
            foreach (Device d in CheckedDevices())
                _deviceDetection.Identify(d);
        }

        private void toolStripRefresh_Click(object sender, EventArgs e)
        {
            foreach (Device d in CheckedDevices())
                _deviceDetection.Refresh(d);
        }

        private void toolStripRefreshAll_Click(object sender, EventArgs e)
        {
            foreach (Device d in AllDevices())
                _deviceDetection.Refresh(d);
        }

    }
}
