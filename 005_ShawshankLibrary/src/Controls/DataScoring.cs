/*
 * Lays out the Data Scoring tab by hand with fixed pixel bounds and drives scoring from it. Files
 * enter through AddFiles, from the picker or from another tab, and are checked before they are
 * listed. Calculate snapshots the controls into a DataScoringParameters, scores every listed file
 * with DataScoringData.Calculate and keeps both, so that ShowResults and Export work from the same
 * run. ShowResults rebuilds the grid whenever the result level changes, without rescoring. The
 * statistic columns and date/time filters are shared lists in MiscOperators that are edited here
 * in place, so changes reach the scorer and BoutData directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shawshank;

namespace ShawshankLibrary.Controls
{
    /// <summary>
    /// The Data Scoring tab: .agd files, what to calculate, the bout settings, the cut-point set,
    /// the date/time filters and statistic columns; Calculate shows each subject's hourly, daily
    /// or total results and Export writes BatchViewReport's workbook.
    /// </summary>
    public class DataScoring : UserControl
    {
        /// <summary>
        /// Holds full paths: these are the strings Calculate opens and the ones AddFiles compares
        /// against to skip duplicates.
        /// </summary>
        private readonly ListBox listFiles = new ListBox { SelectionMode = SelectionMode.MultiExtended, HorizontalScrollbar = true };
        private readonly CheckBox chkEE = new CheckBox { Text = "Energy Expenditure:", Checked = true };
        private readonly ComboBox cmbEE = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkMET = new CheckBox { Text = "METs:", Checked = true };
        private readonly ComboBox cmbMET = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkCutPoints = new CheckBox { Text = "Cut Points:", Checked = true };
        private readonly ComboBox cmbCutPoints = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkUseValidated = new CheckBox { Text = "Use wear time validation data" };
        private readonly CheckBox chkBouts = new CheckBox { Text = "Bout Parameters", Checked = true };
        /// <summary>
        /// Each bout number is read together with its units combo as a flag. Index 0 means minutes
        /// (or per minute) and index 1 means epochs (or per epoch), and Calculate copies the
        /// numbers without converting them.
        /// </summary>
        private readonly NumericUpDown numLength = new NumericUpDown { Maximum = 1440, Value = 10 };
        private readonly ComboBox cmbLengthUnits = Units("minutes", "epochs");
        private readonly NumericUpDown numMinCount = new NumericUpDown { Maximum = 100000, Value = 1952 };
        private readonly ComboBox cmbCountUnits = Units("per minute", "per epoch");
        private readonly NumericUpDown numMaxCount = new NumericUpDown { Maximum = 100000, Value = 99999 };
        private readonly NumericUpDown numTolerance = new NumericUpDown { Maximum = 1440, Value = 2 };
        private readonly ComboBox cmbToleranceUnits = Units("minutes", "epochs");
        private readonly CheckBox chkVM = new CheckBox { Text = "Vector magnitude?" };
        private readonly DataGridView gridFilters = new DataGridView { RowHeadersVisible = false, AllowUserToAddRows = false };
        private readonly CheckedListBox listColumns = new CheckedListBox { CheckOnClick = true };
        private readonly CheckBox chkDefinitionComments = new CheckBox { Text = "Add definition comments" };
        private readonly CheckBox chkDefinitionSheet = new CheckBox { Text = "Add definitions worksheet" };
        private readonly CheckBox chkWTVSheet = new CheckBox { Text = "Add wear time validation worksheet" };
        private readonly CheckBox chkShowNonWear = new CheckBox { Text = "Show non-wear periods" };
        /// <summary>
        /// Index 0, 1 and 2 choose total, daily and hourly rows in ShowResults; any index past 1
        /// falls to hourly.
        /// </summary>
        private readonly ComboBox cmbResultLevel = Units("Total", "Daily", "Hourly");
        private readonly DataGridView gridResults = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
        /// <summary>
        /// Both are set by Calculate and are null until then. ShowResults and Export read the
        /// calculated parts and bout settings from this snapshot rather than from the checkboxes.
        /// </summary>
        private List<DataScoringData> results;
        private DataScoringParameters parameters;

        public DataScoring()
        {
            cmbEE.Items.AddRange(new object[] { "Work Energy Theorem", "Freedson Equation", "Freedson Combination", "Vector Magnitude", "Vector Magnitude Combination" });
            // The item order must follow EEFormula's values, because this line and Calculate cast
            // between index and enum; index 2 here is Freedson Combination.
            cmbEE.SelectedIndex = (int)EEFormula.FreedsonSingleCombination;
            cmbMET.Items.AddRange(new object[] { "Freedson Equation", "Children's Equation", "Crouter Adult", "Crouter Children's" });
            // The MET items follow METFormula's order in the same way; indexes 2 and 3 are the
            // Crouter models, which need 10-second epochs.
            cmbMET.SelectedIndex = 0;
            cmbCutPoints.Items.AddRange(MiscOperators.CutPointSets.ToArray());
            // Clamps the saved index to the last set, so a setting saved against a longer list
            // still selects a set; each later change is saved back at once.
            cmbCutPoints.SelectedIndex = Math.Min(Properties.Settings.Default.CutPointSetIndex, MiscOperators.CutPointSets.Count - 1);
            cmbCutPoints.SelectedIndexChanged += (s, e) => Properties.Settings.Default.CutPointSetIndex = cmbCutPoints.SelectedIndex;
            foreach (var pair in MiscOperators.DataScoringColumns)
                listColumns.Items.Add(pair.Key, pair.Value.Show);
            // ItemCheck fires before the check changes, so the new state comes from e.NewValue;
            // the flag lives in the shared column table that ShowResults filters on.
            listColumns.ItemCheck += (s, e) => MiscOperators.DataScoringColumns[(string)listColumns.Items[e.Index]].Show = e.NewValue == CheckState.Checked;
            // Mono's grid fails when its new row is entered: a filter is added by a button, through a list that tells the grid.
            var filters = new System.ComponentModel.BindingList<MiscOperators.ScoringFilter>(MiscOperators.ScoringFilters);
            // BindingList wraps the shared MiscOperators list instead of copying it, so rows added
            // or edited here are the same filters that DataScoringParameters.ScoringFilters and
            // BoutData read.
            gridFilters.DataSource = filters;
            var addFilter = new Button { Text = "Add" };
            addFilter.Click += (s, e) => filters.Add(new MiscOperators.ScoringFilter());
            // Switching the level only rebuilds the grid from the stored results.
            cmbResultLevel.SelectedIndexChanged += (s, e) => ShowResults();

            var add = new Button { Text = "Add Files..." };
            add.Click += (s, e) => PickFiles();
            var remove = new Button { Text = "Remove" };
            remove.Click += (s, e) =>
            {
                // The selection is copied to a list first, because removing items changes
                // SelectedItems while it is being enumerated.
                foreach (object file in listFiles.SelectedItems.Cast<object>().ToList())
                    listFiles.Items.Remove(file);
            };
            var calculate = new Button { Text = "Calculate" };
            calculate.Click += (s, e) => Calculate();
            var export = new Button { Text = "Export..." };
            export.Click += (s, e) => Export();

            // The left column holds the files and formulas, the middle holds the bout group and
            // filters, the right holds the statistics and actions, and the results grid spans the
            // bottom and stretches with the control.
            Place(new Label { Text = "Data Files" }, 5, 5, 300, 18);
            Place(listFiles, 5, 25, 300, 130);
            Place(add, 5, 160, 95, 26);
            Place(remove, 105, 160, 95, 26);
            Place(chkEE, 5, 195, 145, 22);
            Place(cmbEE, 150, 193, 155, 22);
            Place(chkMET, 5, 225, 145, 22);
            Place(cmbMET, 150, 223, 155, 22);
            Place(chkCutPoints, 5, 255, 145, 22);
            Place(cmbCutPoints, 150, 253, 155, 22);
            Place(chkUseValidated, 5, 285, 300, 22);

            var bouts = new GroupBox { Text = "Bouts" };
            Place(bouts, 315, 5, 300, 185);
            Place(chkBouts, 10, 18, 280, 22, bouts);
            // Row coordinates are relative to the group box; the maximum count has no units combo.
            Row(bouts, 42, "Minimum Length:", numLength, cmbLengthUnits);
            Row(bouts, 70, "Minimum Count Value:", numMinCount, cmbCountUnits);
            Row(bouts, 98, "Maximum Count Value:", numMaxCount, null);
            Row(bouts, 126, "Drop Time:", numTolerance, cmbToleranceUnits);
            Place(chkVM, 10, 155, 280, 22, bouts);
            Place(new Label { Text = "Date/Time Filters" }, 315, 195, 220, 18);
            Place(gridFilters, 315, 215, 300, 95);
            Place(addFilter, 545, 189, 70, 26);

            Place(new Label { Text = "Statistics" }, 625, 5, 330, 18);
            Place(listColumns, 625, 25, 330, 130);
            Place(chkDefinitionComments, 625, 160, 330, 22);
            Place(chkDefinitionSheet, 625, 183, 330, 22);
            Place(chkWTVSheet, 625, 206, 330, 22);
            Place(chkShowNonWear, 625, 229, 330, 22);
            Place(cmbResultLevel, 625, 258, 120, 22);
            Place(calculate, 755, 255, 95, 28);
            Place(export, 860, 255, 95, 28);
            Place(gridResults, 5, 320, 950, 270);
            gridResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Builds a drop-down-only combo with the given items and the first one selected, so
        /// SelectedIndex is never -1 when Calculate reads it.
        /// </summary>
        static ComboBox Units(params string[] items)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }

        /// <summary>
        /// Sets the bounds and adds the control to parent, or to this control when no parent is
        /// given.
        /// </summary>
        void Place(Control control, int x, int y, int width, int height, Control parent = null)
        {
            control.SetBounds(x, y, width, height);
            (parent ?? this).Controls.Add(control);
        }

        /// <summary>
        /// Places a label, a number box and an optional units combo on one line at height y inside
        /// parent.
        /// </summary>
        void Row(Control parent, int y, string label, NumericUpDown value, ComboBox units)
        {
            Place(new Label { Text = label }, 10, y + 3, 140, 18, parent);
            Place(value, 150, y, 60, 22, parent);
            if (units != null)
                Place(units, 215, y, 80, 22, parent);
        }

        /// <summary>
        /// Adds .agd files to the list (the wear-time tab's "Score Selected" hands its validated
        /// files in with useValidatedData); invalid files are refused with a message.
        /// </summary>
        public void AddFiles(IEnumerable<string> filenames, bool useValidatedData)
        {
            var refused = new List<string>();
            foreach (string filename in filenames)
            {
                // A file that is already listed is skipped silently and is not reported as
                // refused.
                if (listFiles.Items.Contains(filename))
                    continue;
                // Each new file is opened once, only to check ValidFile; the message shows just
                // the file name, not the full path.
                if (new AGDdata(filename).ValidFile)
                    listFiles.Items.Add(filename);
                else
                    refused.Add(Path.GetFileName(filename));
            }
            // This only ever turns the box on, so a caller passing false leaves an earlier choice
            // alone.
            if (useValidatedData)
                chkUseValidated.Checked = true;
            if (refused.Count > 0)
                MessageBoxActiLife.Show("These are not valid .agd files:\r\n" + string.Join("\r\n", refused), "Invalid File", this);
        }

        void PickFiles()
        {
            using (var dialog = new OpenFileDialog { Filter = "AGD files (*.agd)|*.agd", Multiselect = true, InitialDirectory = Properties.Settings.Default.LastDataDirectory })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The folder of the first chosen file becomes the start folder of later file
                    // dialogs, including Export's.
                    Properties.Settings.Default.LastDataDirectory = Path.GetDirectoryName(dialog.FileName);
                    AddFiles(dialog.FileNames, false);
                }
        }

        void Calculate()
        {
            // Snapshots every control into parameters. The casts rely on the combos keeping enum
            // order, and index 0 of each units combo sets the matching minutes flag.
            parameters = new DataScoringParameters
            {
                eeCalculated = chkEE.Checked, eeFormula = (EEFormula)cmbEE.SelectedIndex,
                metCalculated = chkMET.Checked, metFormula = (METFormula)cmbMET.SelectedIndex,
                cutPointCalculated = chkCutPoints.Checked, useValidatedData = chkUseValidated.Checked,
                boutCalculated = chkBouts.Checked, boutLength = (int)numLength.Value, minBoutLengthInMinutes = cmbLengthUnits.SelectedIndex == 0,
                minCount = (int)numMinCount.Value, maxCount = (int)numMaxCount.Value, countsInMinutes = cmbCountUnits.SelectedIndex == 0,
                tolerance = (int)numTolerance.Value, toleranceInMinutes = cmbToleranceUnits.SelectedIndex == 0, useVM = chkVM.Checked
            };
            // Commits a filter cell that is still being edited, so the shared filter list holds
            // the typed value before any file is scored.
            gridFilters.EndEdit();
            results = new List<DataScoringData>();
            Cursor = Cursors.WaitCursor;
            // Every file is reopened and rescored from scratch. A file whose scoring throws
            // InvalidOperationException, such as the Crouter epoch check, is reported and left out
            // of results while the other files carry on.
            foreach (string filename in listFiles.Items)
            {
                var data = new DataScoringData(new AGDdata(filename));
                try
                {
                    data.Calculate(parameters, cmbCutPoints.SelectedIndex);
                    results.Add(data);
                }
                catch (InvalidOperationException e)
                {
                    MessageBoxActiLife.Show(e.Message, "Could not score " + Path.GetFileName(filename), this);
                }
            }
            Cursor = Cursors.Default;
            // Results are shown at the level currently chosen.
            ShowResults();
        }

        /// <summary>One row per subject and period (the whole file, each day or each hour).</summary>
        void ShowResults()
        {
            // Rows and columns are cleared each time, because the column set depends on the
            // parameters and on the statistics shown.
            gridResults.Rows.Clear();
            gridResults.Columns.Clear();
            if (results == null)
                return;
            // Column order here must match the order in which AddRow appends values: subject,
            // period, kCals, METs, bouts, band minutes, then statistics.
            var names = new List<string> { "Subject", "Period" };
            if (parameters.eeCalculated)
                names.Add("kCals");
            if (parameters.metCalculated)
                names.Add("METs");
            if (parameters.boutCalculated)
                names.AddRange(new[] { "Bouts", "Time in Bouts" });
            // Adds one column per band of the set currently selected in the combo.
            if (parameters.cutPointCalculated)
                names.AddRange(MiscOperators.CutPointSets[cmbCutPoints.SelectedIndex].CutPoints.Select(c => c.Name));
            // The shown statistics are fixed into a list once, so every row gets the same columns
            // in the same order.
            var statistics = MiscOperators.DataScoringColumns.Where(p => p.Value.Show).Select(p => p.Key).ToList();
            names.AddRange(statistics);
            foreach (string name in names)
                gridResults.Columns.Add(name, name);

            // Only processed files give rows.
            foreach (DataScoringData data in results.Where(d => d.Processed))
            {
                // The total row spans DateTime.MinValue to DateTime.MaxValue, so every bout of the
                // file is counted.
                if (cmbResultLevel.SelectedIndex == 0)
                    AddRow(data, data.agdFile.FirstEpoch.ToString("g") + " - " + data.agdFile.LastEpoch.ToString("g"), DateTime.MinValue, DateTime.MaxValue,
                        data.eeData.TotalkCals, data.metData.TotalMETRate, data.cutPointData.TotalBreakdown, data.agdStats, statistics);
                else if (cmbResultLevel.SelectedIndex == 1)
                {
                    // A day or hour with no scored epoch is hidden unless non-wear periods are
                    // shown. Each row's bout range runs from the start of that day or hour to the
                    // start of the next.
                    for (int d = 0; d < data.Days.Count; d++)
                        if (chkShowNonWear.Checked || data.DaysWithWearTime[d])
                            AddRow(data, data.Days[d].ToShortDateString(), data.Days[d], data.Days[d].AddDays(1),
                                data.eeData.DayTotalkCals[d], data.metData.DayMETRates[d], data.cutPointData.DayBreakdown[d], data.DayStats[d].Stats, statistics);
                }
                else
                    for (int h = 0; h < data.Hours.Count; h++)
                        if (chkShowNonWear.Checked || data.HoursWithWearTime[h])
                            AddRow(data, data.Hours[h].ToString("g"), data.Hours[h], data.Hours[h].AddHours(1),
                                data.eeData.HourTotalkCals[h], data.metData.HourMETRates[h], data.cutPointData.HourBreakdown[h], data.HourStats[h].Stats, statistics);
            }
        }

        /// <summary>
        /// Appends one grid row; values are rounded for display only.
        /// </summary>
        void AddRow(DataScoringData data, string period, DateTime from, DateTime to, double kCals, double mets, double[] cutPoints, AGDStats stats, List<string> statistics)
        {
            var row = new List<object> { data.agdFile.SubjectName, period };
            if (parameters.eeCalculated)
                row.Add(Math.Round(kCals, 1));
            if (parameters.metCalculated)
                row.Add(Math.Round(mets, 2));
            if (parameters.boutCalculated)
            {
                // Bouts are matched by start time in [from, to), so a bout that runs past a
                // boundary counts wholly, with its full length, in the period where it starts.
                var bouts = Enumerable.Range(0, data.boutData.boutStartDateTime.Count).Where(b => data.boutData.boutStartDateTime[b] >= from && data.boutData.boutStartDateTime[b] < to).ToList();
                row.Add(bouts.Count);
                row.Add(Math.Round(bouts.Sum(b => data.boutData.boutLength[b].TotalMinutes), 1));
            }
            if (parameters.cutPointCalculated)
                row.AddRange(cutPoints.Select(c => (object)TimeSpan.FromSeconds(c * data.agdFile.EpochLengthInSeconds).TotalMinutes));
            // Each chosen statistic is read by name from this period's AGDStats as a string.
            row.AddRange(statistics.Select(s => stats.GetStringFromName(s, true)));
            gridResults.Rows.Add(row.ToArray());
        }

        void Export()
        {
            // Export needs at least one scored file from the last Calculate.
            if (results == null || results.Count == 0)
            {
                MessageBoxActiLife.Show("Calculate the results before exporting them.", "Nothing to Export", this);
                return;
            }
            // The workbook gets the same results and parameter snapshot the grid shows, plus the
            // four sheet and comment options as they are set now.
            using (var dialog = new SaveFileDialog { Filter = "Excel workbook (*.xlsx)|*.xlsx", InitialDirectory = Properties.Settings.Default.LastDataDirectory })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    new BatchViewReport().CreateExcelFile(dialog.FileName, results, parameters, chkDefinitionComments.Checked, chkDefinitionSheet.Checked,
                        chkWTVSheet.Checked, chkShowNonWear.Checked);
        }
    }
}
