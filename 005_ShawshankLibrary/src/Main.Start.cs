/*
 * Builds the device grid's header with a select-all check box, reads device rows back as the
 * Device objects held in each row's Tag, and turns the checked rows into the enabled state of the
 * device commands. Row 0 is always the header, so every row loop starts at 1. The select-all
 * handler and a row click both end in CheckChangedSetDeviceToolItems, which recounts the checked
 * rows each time instead of keeping a count. The two cell views declared here are the row looks
 * used by the wear-time results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shawshank;
using SourceGrid;

namespace ShawshankLibrary
{
    /// <summary>
    /// The window's start and the device grid's helpers.
    /// </summary>
    public partial class Main : Form
    {
        private string _titleOnLoad;
        private readonly object _deviceLock = new object();
        private readonly List<Device> _devices = new List<Device>();
        private readonly List<Device> _devicesToAddToGrid = new List<Device>();
        private readonly List<LinkedControlValue> deviceProgressBarControl = new List<LinkedControlValue>();
        /// <summary>
        /// Last value of the select-all box, copied into every editable row when it changes.
        /// </summary>
        private bool checkAllDevices;
        /// <summary>
        /// goodView keeps the default colours; badView marks a row in red tones, and the wear-time
        /// results use it for invalid files.
        /// </summary>
        private readonly SourceGrid.Cells.Views.Cell goodView = new SourceGrid.Cells.Views.Cell();
        private readonly SourceGrid.Cells.Views.Cell badView = new SourceGrid.Cells.Views.Cell { BackColor = Color.MistyRose, ForeColor = Color.DarkRed };
        private List<string> wearTimeValidationFilenames = new List<string>();

        public Main()
        {
            InitializeComponent();
        }

        /// <summary>The header row: a select-all check box, then one title per column.</summary>
        private void InitializeDeviceGrid()
        {
            // Indexed by column number, so it needs an entry for every column below
            // ColumnsInDeviceGrid; entry 0 is never read because column 0 holds the check box.
            string[] titles = { "", "Type", "Serial Number", "Status", "Progress", "Firmware", "Battery", "Memory", "Recorded Time",
                "Sample Rate", "Subject Name", "Start", "Stop", "Filter", "Axes", "Mode", "" };
            gridDevices.ColumnsCount = ColumnsInDeviceGrid;
            gridDevices.RowsCount = 1;
            gridDevices[0, 0] = new SourceGrid.Cells.CheckBox(null, false);
            var selectAll = new SourceGrid.Cells.Controllers.CustomEvents();
            selectAll.ValueChanged += (sender, e) =>
            {
                checkAllDevices = (bool)gridDevices[0, 0].Value;
                // Rows whose check box editor is disabled keep their own value, so select-all
                // never checks them.
                for (int r = 1; r < gridDevices.RowsCount; r++)
                    if (gridDevices[r, 0].Editor.EnableEdit)
                        gridDevices[r, 0].Value = checkAllDevices;
                CheckChangedSetDeviceToolItems();
            };
            gridDevices[0, 0].AddController(selectAll);
            for (int c = 1; c < ColumnsInDeviceGrid; c++)
                gridDevices[0, c] = new SourceGrid.Cells.ColumnHeader(titles[c]);
            gridDevices.AutoSizeCells();
        }

        /// <summary>A device row's check box was clicked.</summary>
        private void ClickDevice(object sender, EventArgs e)
        {
            CheckChangedSetDeviceToolItems();
        }

        private IEnumerable<Device> AllDevices()
        {
            for (int r = 1; r < gridDevices.RowsCount; r++)
                yield return (Device)gridDevices.Rows[r].Tag;
        }

        private List<Device> CheckedDevices()
        {
            // The "is bool" test skips cells with a null or non-bool value; with only the header
            // row the range is empty and so is the list.
            return Enumerable.Range(1, gridDevices.RowsCount - 1)
                .Where(r => gridDevices[r, 0].Value is bool && (bool)gridDevices[r, 0].Value)
                .Select(r => (Device)gridDevices.Rows[r].Tag).ToList();
        }

        /// <summary>The commands on checked devices are enabled while at least one row is checked.</summary>
        private void CheckChangedSetDeviceToolItems()
        {
            bool any = CheckedDevices().Count > 0;
            toolStripInit.Enabled = toolStripDownload.Enabled = toolStripRefresh.Enabled = toolStripIdentify.Enabled = any;
            // Refresh-all depends on any device rows existing, not on any being checked.
            toolStripRefreshAll.Enabled = gridDevices.RowsCount > 1;
        }

        /// <summary>Green while a device may be used, grey when it may not.</summary>
        private void ProgressColorForDevice(ColoredProgressBar bar)
        {
            bar.BarColor = Color.ForestGreen;
        }

        /// <summary>What a mode records and shows, for the mode column's tool tip.</summary>
        private string GetModeInformation(ModeWord mode)
        {
            // Example: NumberAxis 3 with Steps and Lux set and ModeNumber 12 gives "Mode #12: 3
            // axes, steps, lux"; a single axis reads "1 axis".
            var parts = new List<string> { mode.NumberAxis + (mode.NumberAxis == 1 ? " axis" : " axes") };
            if (mode.Steps) parts.Add("steps");
            if (mode.HeartRate) parts.Add("heart rate");
            if (mode.Lux) parts.Add("lux");
            if (mode.Inclinometer) parts.Add("inclinometer");
            if (mode.DisplayEnabled) parts.Add("display on");
            if (mode.FlashWhileInActiveMode) parts.Add("LED flashes while active");
            return "Mode #" + mode.ModeNumber + ": " + string.Join(", ", parts);
        }

    }
}
