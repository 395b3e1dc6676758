/*
 * Builds a modal form whose pickers and grid come from an optional template. Without one it falls
 * back to tomorrow at midnight, a 30 Hz rate and each unit's stored name. After the form closes,
 * callers read Start, Stop, SampleRate and SubjectNames, which are worked out from the controls
 * when read. The static current and changesMade fields tie the grid's cell controllers to the most
 * recently built dialog: UpdateName writes through current, and OnFormClosing checks changesMade
 * before a close that is not OK discards edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>
    /// The Initialize dialog: start date/time, optional stop date/time, sample rate and one subject
    /// name per unit, pre-filled from a template. Its name cells use InitCells.cs's controllers.
    /// </summary>
    public class InitializeDevicesNames : Form
    {
        /// <summary>Set by any edit of the names; the dialog asks before discarding them.</summary>
        public static bool changesMade;

        /// <summary>
        /// The dialog that UpdateName edits; each new dialog replaces it, so only the latest
        /// instance is reachable from the static methods.
        /// </summary>
        private static InitializeDevicesNames current;
        private readonly List<Device> devices;
        private readonly SourceGrid.Grid grid = new SourceGrid.Grid();
        private readonly DateTimePicker startDate = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker startTime = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
        private readonly CheckBox useStop = new CheckBox { Text = "Stop:" };
        private readonly DateTimePicker stopDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Enabled = false };
        private readonly DateTimePicker stopTime = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Enabled = false };
        /// <summary>
        /// Accepts 1 to 255 with 30 as the default, which stays when no template supplies a
        /// positive rate.
        /// </summary>
        private readonly NumericUpDown sampleRate = new NumericUpDown { Minimum = 1, Maximum = 255, Value = 30 };

        /// <param name="editor">The Template Editor's form of the dialog, which saves rather than initializes.</param>
        public InitializeDevicesNames(List<Device> devices, InitializeTemplate template, bool editor = false)
        {
            this.devices = devices;
            current = this;
            // Cleared for each dialog so an edit flag left by an earlier dialog cannot trigger the
            // discard prompt here.
            changesMade = false;
            Text = editor ? "Template Editor" : "Initialize";
            Size = new Size(520, 440);
            StartPosition = FormStartPosition.CenterParent;
            // DateTime.Today has no time of day, so the default start is tomorrow at 00:00.
            DateTime start = DateTime.Today.AddDays(1);
            // Both pickers get the same value; Start later takes the date from one and the time of
            // day from the other. A template start of DateTime.MinValue counts as unset.
            startDate.Value = startTime.Value = template != null && template.startDateTime > DateTime.MinValue ? template.startDateTime : start;
            if (template != null && template.stopDateTime.HasValue)
            {
                useStop.Checked = true;
                stopDate.Value = stopTime.Value = template.stopDateTime.Value;
            }
            if (template != null && template.sampleRate > 0)
                sampleRate.Value = template.sampleRate;
            // Keeps the stop pickers' Enabled state in step with the tick box when it changes.
            useStop.CheckedChanged += (s, e) => stopDate.Enabled = stopTime.Enabled = useStop.Checked;

            grid.ColumnsCount = 2;
            // Row 0 holds the headers, so device i sits at row i + 1.
            grid.RowsCount = devices.Count + 1;
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("Serial Number");
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("Subject Name");
            var popup = new PopupMenu();
            var exit = new InitCellExit();
            for (int i = 0; i < devices.Count; i++)
            {
                grid[i + 1, 0] = new SourceGrid.Cells.Cell(devices[i].SerialNumber);
                // Template names match devices by position, and a shorter list leaves the
                // remaining rows with the device's own name. For example, two template names for
                // three devices: rows 1 and 2 take the template names, and row 3 takes
                // devices[2].Name.
                string name = template != null && template.subjectNames != null && i < template.subjectNames.Count ? template.subjectNames[i] : devices[i].Name;
                // A null name becomes an empty string, and the cell is typed as string for its
                // editor.
                grid[i + 1, 1] = new SourceGrid.Cells.Cell(name ?? "", typeof(string));
                grid[i + 1, 1].Editor.EnableEdit = true;
                grid[i + 1, 1].AddController(popup);
                grid[i + 1, 1].AddController(exit);
            }
            grid.AutoSizeCells();

            // This button carries DialogResult.OK, so closing through it skips the discard prompt
            // in OnFormClosing.
            var ok = new Button { Text = editor ? "Save..." : "Initialize", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Place(new Label { Text = "Start:" }, 10, 12, 60);
            Place(startDate, 80, 10, 120);
            Place(startTime, 210, 10, 110);
            Place(useStop, 10, 42, 70);
            Place(stopDate, 80, 40, 120);
            Place(stopTime, 210, 40, 110);
            Place(new Label { Text = "Sample rate (Hz):" }, 10, 74, 120);
            Place(sampleRate, 140, 72, 70);
            Place(grid, 10, 105, 480, 240);
            Place(ok, 300, 360, 90);
            Place(cancel, 400, 360, 90);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The default height of 24 suits single-line controls; the grid passes its own height.
        /// </summary>
        private void Place(Control control, int x, int y, int width, int height = 24)
        {
            control.SetBounds(x, y, width, height);
            Controls.Add(control);
        }

        public DateTime Start
        {
            // Combines the date part of startDate with the time-of-day part of startTime.
            get { return startDate.Value.Date + startTime.Value.TimeOfDay; }
        }

        public DateTime? Stop
        {
            // Null whenever the stop box is unticked, whatever the stop pickers show.
            get { return useStop.Checked ? stopDate.Value.Date + stopTime.Value.TimeOfDay : (DateTime?)null; }
        }

        public int SampleRate
        {
            get { return (int)sampleRate.Value; }
        }

        /// <summary>The subject names, row by row.</summary>
        public List<string> SubjectNames
        {
            // Reads rows 1 to devices.Count, skipping the header; Convert.ToString turns a null
            // cell value into an empty string.
            get { return Enumerable.Range(1, devices.Count).Select(r => Convert.ToString(grid[r, 1].Value)).ToList(); }
        }

        /// <summary>Sets the name cell from the serial number (0), the unit's stored subject name (1), or clears it (2).</summary>
        public static void UpdateName(int row, int column, int source)
        {
            // Row 0 is the header, and rows past the device count have no device; these rows and a
            // missing dialog are ignored.
            if (current == null || row < 1 || row > current.devices.Count)
                return;
            Device device = current.devices[row - 1];
            // Any source other than 0 or 1 clears the cell, and every write marks the names as
            // changed.
            current.grid[row, column].Value = source == 0 ? device.SerialNumber : source == 1 ? device.Name : "";
            changesMade = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close that is not OK, with pending changes, asks the question; a false answer
            // cancels the close and keeps the dialog open.
            if (DialogResult != DialogResult.OK && changesMade &&
                !MessageBoxActiLife.Show("Discard the names you changed?", "Initialize", this, MessageBoxActiLife.MBButtons.YesNo))
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
