/*
 * Runs wear-time validation on a list of .agd files and shows one result row per file. Files come
 * from the file dialog, a folder pick or drag and drop, all pass through AddWTVFiles, which checks
 * each one and re-saves the list to settings, and each is keyed by its filename both in the row
 * Tag and in wtvResults. A run validates the checked files with either the non-wear rule or the
 * day-screening rule, as WTVNonWearRule selects, writes the wear periods into each file and fills
 * its row. Those results then feed the details window, the CSV export and the hand-over to Data
 * Scoring. The criteria controls round-trip through a "name=value" string kept in settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shawshank;
using SourceGrid;

namespace ShawshankLibrary
{
    /// <summary>
    /// The Wear Time Validation tab: its file list, the two criteria sets and their defaults, the
    /// runs and their report, and the hand-over of validated files to Data Scoring.
    /// </summary>
    public partial class Main
    {
        /// <summary>
        /// Results of the last run per filename; cleared whenever the grid layout is rebuilt and
        /// trimmed as rows are removed, and only files present here are exported or scored.
        /// </summary>
        private readonly Dictionary<string, WearTimeResult> wtvResults = new Dictionary<string, WearTimeResult>();
        /// <summary>
        /// Criteria as the designer left them, with the combo boxes on their first item, captured
        /// before saved settings are applied; restoring defaults uses it as the base layer.
        /// </summary>
        private string wtvDesignerCriteria;

        /// <summary>
        /// Both layouts share the first three columns (check box, file name, details link); the
        /// remaining titles must match in count and order the values NonWearColumns (11) and
        /// DayColumns (9) return.
        /// </summary>
        private static readonly string[] WTVNonWearTitles = { "", "Dataset", "", "Wear Periods", "Non-Wear Periods", "Total Length", "Wear Time", "Non-Wear Time",
            "Avg Wear Period", "Avg Non-Wear Period", "Wear %", "Non-Wear %", "Avg Wear Time / Day", "Avg Non-Wear Time / Day" };
        private static readonly string[] WTVDayTitles = { "", "Dataset", "", "Total Days", "Valid Days", "Invalid Days", "Weekdays", "Valid Weekdays",
            "Invalid Weekdays", "Weekend Days", "Valid Weekend Days", "Invalid Weekend Days" };

        /// <summary>True while the non-wear rule (groupNew1) is the criteria set in use.</summary>
        private bool WTVNonWearRule = true;

        private void ShowWTVCriteriaSet()
        {
            groupNew1.Visible = WTVNonWearRule;
            groupBoxWearTimeCriteria.Visible = !WTVNonWearRule;
        }

        /// <summary>Sets the tab up at start: the criteria layout, the saved defaults and the saved file list.</summary>
        private void InitializeWearTimeValidation()
        {
            // Puts every combo box on its first item so the captured designer criteria hold a
            // defined index for each.
            foreach (ComboBox box in new[] { comboBoxWTVNonWearAfter, comboBoxWTVTolerance, comboBoxWTVActivityFloor, comboBoxWTVFlagEntireDay, comboBoxWTVIgnoreWearPeriods })
                box.SelectedIndex = 0;
            // Must come before SetWTVCriteria, which overwrites the controls with the saved
            // values.
            wtvDesignerCriteria = WTVCriteria();
            SetWTVCriteria(Properties.Settings.Default.WearTimeValidationCriteria);
            gridWearTimeValidation.AllowDrop = true;
            // Runs after SetWTVCriteria so the header matches the rule just loaded.
            ResetWTVGrid();
            // The saved list is newline-separated; files that no longer exist are dropped
            // silently, and since AddWTVFiles re-saves the list they also vanish from settings;
            // false suppresses the refusal message at start.
            AddWTVFiles((Properties.Settings.Default.WearTimeValidationFiles ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(File.Exists), false);
        }

        /// <summary>The header row of the current criteria set's layout.</summary>
        private void ResetWTVGrid()
        {
            string[] titles = WTVNonWearRule ? WTVNonWearTitles : WTVDayTitles;
            gridWearTimeValidation.ColumnsCount = titles.Length;
            // Creates the header row on the first call only; on later calls the file rows are
            // kept.
            if (gridWearTimeValidation.RowsCount == 0)
                gridWearTimeValidation.RowsCount = 1;
            for (int c = 0; c < titles.Length; c++)
                gridWearTimeValidation[0, c] = new SourceGrid.Cells.ColumnHeader(titles[c]);
            // Only the result columns are rebuilt, so each row's check box, name and link survive
            // a layout switch, while old values, which belong to the other layout, are blanked.
            for (int r = 1; r < gridWearTimeValidation.RowsCount; r++)
                for (int c = (int)WTVColumnName.wearPeriods; c < titles.Length; c++)
                    gridWearTimeValidation[r, c] = new SourceGrid.Cells.Cell("");
            wtvResults.Clear();
            cmdSaveWearTimeValidationToCSV.Enabled = false;
            gridWearTimeValidation.AutoSizeCells();
            gridWearTimeValidation.Columns.StretchToFit();
        }

        /// <summary>Adds a row for the file unless it is listed already.</summary>
        private void AddFileToGrid(Grid grid, List<string> filenames, AGDdata agd)
        {
            // List.Contains compares exact strings, so the same file reached by a differently
            // spelled path gets a second row.
            if (filenames.Contains(agd.Filename))
                return;
            filenames.Add(agd.Filename);
            int row = grid.RowsCount;
            grid.RowsCount = row + 1;
            // The filename in Tag is the key that ties a row to wtvResults and to the saved file
            // list.
            grid.Rows[row].Tag = agd.Filename;
            grid[row, (int)WTVColumnName.use] = new SourceGrid.Cells.CheckBox(null, true);
            grid[row, (int)WTVColumnName.dataSet] = new SourceGrid.Cells.Cell(agd.Filename);
            grid[row, (int)WTVColumnName.details] = new SourceGrid.Cells.Link("Details...");
            var details = new SourceGrid.Cells.Controllers.CustomEvents();
            // The row is read from the clicked cell's position at click time rather than captured,
            // so the link still finds its file after rows above it are removed.
            details.Click += (sender, e) => ShowWTVDetails((string)grid.Rows[((CellContext)sender).Position.Row].Tag);
            grid[row, (int)WTVColumnName.details].AddController(details);
            for (int c = (int)WTVColumnName.wearPeriods; c < grid.ColumnsCount; c++)
                grid[row, c] = new SourceGrid.Cells.Cell("");
        }

        private void SaveWTVFilesToSettings()
        {
            // Newline separator, the same one InitializeWearTimeValidation splits on when reading
            // the list back.
            Properties.Settings.Default.WearTimeValidationFiles = string.Join("\n", wearTimeValidationFilenames);
            Properties.Settings.Default.Save();
        }

        /// <summary>Adds .agd files; invalid ones, or ones whose epochs are not 1-240 s, get a message.</summary>
        private void AddWTVFiles(IEnumerable<string> filenames, bool tell)
        {
            var refused = new List<string>();
            foreach (string filename in filenames)
            {
                var agd = new AGDdata(filename);
                // An epoch length must be above 0 and at most 240 seconds: a 60 s file is added, a
                // 0 s or 300 s file is refused along with unreadable ones.
                if (agd.ValidFile && agd.EpochLengthInSeconds > 0 && agd.EpochLengthInSeconds <= 240)
                    AddFileToGrid(gridWearTimeValidation, wearTimeValidationFilenames, agd);
                else
                    refused.Add(Path.GetFileName(filename));
            }
            // Saved even when nothing was added, which is how files missing at start are pruned
            // from settings.
            SaveWTVFilesToSettings();
            gridWearTimeValidation.AutoSizeCells();
            gridWearTimeValidation.Columns.StretchToFit();
            cmdWearTimeValidationResults.Enabled = panelWearTimeButtons.Enabled = wearTimeValidationFilenames.Count > 0;
            // tell is false only for the start-up load, so refused files are reported just for
            // user actions.
            if (tell && refused.Count > 0)
                MessageBoxActiLife.Show("These files are not valid .agd files with epochs of 1 to 240 seconds:\r\n" + string.Join("\r\n", refused), "Invalid File", this);
        }

        /// <summary>Files, and the .agd files of folders.</summary>
        private static IEnumerable<string> AGDFilesIn(IEnumerable<string> paths)
        {
            // A folder is searched at its top level only and sorted by path, so rows appear in
            // name order; any other path passes through unchecked and AddWTVFiles refuses it if it
            // is not a valid .agd.
            return paths.SelectMany(p => Directory.Exists(p) ? Directory.GetFiles(p, "*.agd").OrderBy(f => f).ToArray() : new[] { p });
        }

        private void cmdAddDataSetToWearTimeValidation_Click(object sender, EventArgs e)
        {
            contextMenuStripAddWTV.Show(cmdAddDataSetToWearTimeValidation, 0, cmdAddDataSetToWearTimeValidation.Height);
        }

        private void addFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "AGD files (*.agd)|*.agd", Multiselect = true, InitialDirectory = Properties.Settings.Default.LastDataDirectory })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the file dialog updates the remembered folder; the folder dialog reads
                    // it but never changes it.
                    Properties.Settings.Default.LastDataDirectory = Path.GetDirectoryName(dialog.FileName);
                    AddWTVFiles(dialog.FileNames, true);
                }
        }

        private void addDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = Properties.Settings.Default.LastDataDirectory })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddWTVFiles(AGDFilesIn(new[] { dialog.SelectedPath }), true);
        }

        private void cmdAddDirectoryToWearTimeValidation_Click(object sender, EventArgs e)
        {
            addDirectoryToolStripMenuItem_Click(sender, e);
        }

        private void gridWearTimeValidation_DragEnter(object sender, DragEventArgs e)
        {
            // Offers a copy only for file drops; anything else shows the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void gridWearTimeValidation_DragDrop(object sender, DragEventArgs e)
        {
            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null)
                AddWTVFiles(AGDFilesIn(paths), true);
        }

        private IEnumerable<int> CheckedWTVRows()
        {
            // ToList fixes the row indices before callers change the grid; the "is bool" test
            // skips cells without a bool value.
            return Enumerable.Range(1, gridWearTimeValidation.RowsCount - 1)
                .Where(r => gridWearTimeValidation[r, (int)WTVColumnName.use].Value is bool && (bool)gridWearTimeValidation[r, (int)WTVColumnName.use].Value).ToList();
        }

        private void cmdRemoveDatasetFromWearTimeValidation_Click(object sender, EventArgs e)
        {
            // Removing from the bottom up keeps the remaining indices valid: with rows 2 and 4
            // checked, row 4 goes first, so row 2 is still row 2.
            foreach (int row in CheckedWTVRows().Reverse())
            {
                string filename = (string)gridWearTimeValidation.Rows[row].Tag;
                wearTimeValidationFilenames.Remove(filename);
                wtvResults.Remove(filename);
                gridWearTimeValidation.Rows.Remove(row);
            }
            SaveWTVFilesToSettings();
            cmdWearTimeValidationResults.Enabled = wearTimeValidationFilenames.Count > 0;
        }

        /// <summary>Validates one file with the visible criteria and keeps its wear windows in the file.</summary>
        private WearTimeResult ValidateWearTime(string filename)
        {
            // The file is read from disk again on every run, so it picks up the wear periods
            // written by an earlier run.
            var agd = new AGDdata(filename);
            List<AGDEpoch> epochs = agd.ReadEpochs();
            double epoch = agd.EpochLengthInSeconds;
            WearTimeResult result;
            // Epochs turns each length into an epoch count, the combo's first item passing true;
            // the activity threshold is scaled by epoch/60 on the first item, so 100 with 10 s
            // epochs becomes about 16.7, and an unchecked option passes 0.
            if (WTVNonWearRule)
                result = WearTimeValidation.NonWearRule(agd, epochs,
                    WearTimeValidation.Epochs(txtFloatMinutes.Value, comboBoxWTVNonWearAfter.SelectedIndex == 0, epoch),
                    WearTimeValidation.Epochs(txtFloatDropTime.Value, comboBoxWTVTolerance.SelectedIndex == 0, epoch),
                    chkWTVUseActivityThreshold.Checked ? (double)txtFloatMaxCount.Value * (comboBoxWTVActivityFloor.SelectedIndex == 0 ? epoch / 60 : 1) : 0,
                    chkFloatVM.Checked,
                    chkWTVIgnoreWearPeriods.Checked ? WearTimeValidation.Epochs(numericWTVIgnoreWearPeriods.Value, comboBoxWTVIgnoreWearPeriods.SelectedIndex == 0, epoch) : 0,
                    chkWTVFlagEntireDay.Checked ? WearTimeValidation.Epochs(numericWTVFlagEntireDay.Value, comboBoxWTVFlagEntireDay.SelectedIndex == 0, epoch) : 0);
            else
                result = WearTimeValidation.ScreeningRule(agd, epochs, optPercent.Checked, (int)txtPercent.Value, (int)txtMinZeros.Value, (int)txtMinCount.Value,
                    (int)txtMaxCount.Value, (int)txtMinWearTime.Value, (int)txtMinDays.Value, (int)txtWeekDay.Value, (int)txtWeekEnd.Value);
            // Every run writes the wear windows into the .agd file itself, so the file changes
            // even if the results are never exported.
            AGDWriter.WriteWearPeriods(filename, result.WearStartTicks, result.WearStopTicks);
            return result;
        }

        private void cmdWearTimeValidationResults_Click(object sender, EventArgs e)
        {
            // The loop runs on the UI thread, so the window stays busy until every checked file is
            // done.
            Cursor = Cursors.WaitCursor;
            foreach (int row in CheckedWTVRows())
            {
                string filename = (string)gridWearTimeValidation.Rows[row].Tag;
                WearTimeResult result = ValidateWearTime(filename);
                // A new run replaces the file's earlier result.
                wtvResults[filename] = result;
                // Values fill the result columns in order from the wearPeriods column, matching
                // the active layout's titles.
                string[] values = WTVNonWearRule ? NonWearColumns(result) : DayColumns(result);
                for (int c = 0; c < values.Length; c++)
                    gridWearTimeValidation[row, (int)WTVColumnName.wearPeriods + c].Value = values[c];
                // Every cell of the row, name and check box included, takes the valid or invalid
                // look.
                for (int c = 0; c < gridWearTimeValidation.ColumnsCount; c++)
                    gridWearTimeValidation[row, c].View = result.Valid ? goodView : badView;
            }
            Cursor = Cursors.Default;
            gridWearTimeValidation.AutoSizeCells();
            gridWearTimeValidation.Columns.StretchToFit();
            cmdSaveWearTimeValidationToCSV.Enabled = wtvResults.Count > 0;
        }

        private static string Minutes(TimeSpan span)
        {
            // Rounded to one decimal and formatted in the current culture: 90.04 minutes shows as
            // "90", 90.25 as "90.2" under banker's rounding.
            return Math.Round(span.TotalMinutes, 1).ToString();
        }

        private static string[] NonWearColumns(WearTimeResult result)
        {
            // Days and total minutes are floored at 1 so a file with no days or no length divides
            // safely; per-period averages fall back to zero when there are no periods. Example:
            // 2880 minutes total, 1800 worn in 3 periods over 2 days gives 600 per wear period,
            // 62.5 %, and 900 worn per day.
            int wear = result.WearStartTicks.Count, days = Math.Max(1, result.Days.Count);
            TimeSpan nonWear = result.TotalLength - result.WearLength;
            double total = Math.Max(1, result.TotalLength.TotalMinutes);
            return new[]
            {
                wear.ToString(), result.NonWearPeriods.ToString(), Minutes(result.TotalLength), Minutes(result.WearLength), Minutes(nonWear),
                Minutes(wear > 0 ? TimeSpan.FromTicks(result.WearLength.Ticks / wear) : TimeSpan.Zero),
                Minutes(result.NonWearPeriods > 0 ? TimeSpan.FromTicks(nonWear.Ticks / result.NonWearPeriods) : TimeSpan.Zero),
                Math.Round(result.WearLength.TotalMinutes * 100 / total, 1).ToString(), Math.Round(nonWear.TotalMinutes * 100 / total, 1).ToString(),
                Minutes(TimeSpan.FromTicks(result.WearLength.Ticks / days)), Minutes(TimeSpan.FromTicks(nonWear.Ticks / days))
            };
        }

        private static string[] DayColumns(WearTimeResult result)
        {
            // Each group yields total, valid and invalid counts; applied to all days, weekdays and
            // weekend days it gives nine values in the order of WTVDayTitles.
            Func<IEnumerable<WearTimeDay>, string[]> counts = days => new[] { days.Count().ToString(), days.Count(d => d.Valid).ToString(), days.Count(d => !d.Valid).ToString() };
            return counts(result.Days).Concat(counts(result.Days.Where(d => !d.Weekend))).Concat(counts(result.Days.Where(d => d.Weekend))).ToArray();
        }

        /// <summary>A file's days and wear periods from its last run.</summary>
        private void ShowWTVDetails(string filename)
        {
            WearTimeResult result;
            // Details exist only after a run, and a layout switch or criteria restore clears them
            // again.
            if (!wtvResults.TryGetValue(filename, out result))
            {
                MessageBoxActiLife.Show("Run the validation on this file first.", "No Results", this);
                return;
            }
            var days = new DataGridView { Dock = DockStyle.Top, Height = 200, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            foreach (string title in new[] { "Date", "Day", "Wear Time (minutes)", "Valid" })
                days.Columns.Add(title, title);
            foreach (WearTimeDay day in result.Days)
                days.Rows.Add(day.Date.ToShortDateString(), day.Weekend ? "Weekend" : "Weekday", Minutes(day.WearTime), day.Valid ? "Yes" : "No");
            var periods = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            foreach (string title in new[] { "Wear Start", "Wear Stop" })
                periods.Columns.Add(title, title);
            // Start and stop lists are paired by index; each tick count becomes a DateTime shown
            // in the short "g" date-and-time format.
            for (int i = 0; i < result.WearStartTicks.Count; i++)
                periods.Rows.Add(new DateTime(result.WearStartTicks[i]).ToString("g"), new DateTime(result.WearStopTicks[i]).ToString("g"));
            using (var form = new Form { Text = "Details: " + Path.GetFileName(filename), Size = new Size(520, 480), StartPosition = FormStartPosition.CenterParent })
            {
                // The Fill grid is added before the Top grid because docking lays out the
                // later-added control first, so the periods grid gets the space left below the
                // days grid.
                form.Controls.Add(periods);
                form.Controls.Add(days);
                form.ShowDialog(this);
            }
        }

        private void cmdSaveWearTimeValidationToCSV_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", InitialDirectory = Properties.Settings.Default.LastDataDirectory })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The check box and details-link columns hold no data and are left out of the
                // file.
                var columns = Enumerable.Range(0, gridWearTimeValidation.ColumnsCount).Where(c => c != (int)WTVColumnName.use && c != (int)WTVColumnName.details).ToList();
                // The header line is the column titles; the data lines below are quoted.
                var lines = new List<string> { string.Join(",", columns.Select(c => gridWearTimeValidation[0, c].Value)) };
                // Only rows with a result from the current layout are written; unvalidated files
                // are skipped.
                for (int r = 1; r < gridWearTimeValidation.RowsCount; r++)
                    if (wtvResults.ContainsKey((string)gridWearTimeValidation.Rows[r].Tag))
                        lines.Add(string.Join(",", columns.Select(c => "\"" + gridWearTimeValidation[r, c].Value + "\"")));
                // An existing file of that name is overwritten.
                File.WriteAllLines(dialog.FileName, lines);
            }
        }

        private void cmdScoreAnalyzeValid_Click(object sender, EventArgs e)
        {
            // A file is handed over only if it is checked, has a result and that result is valid.
            var files = CheckedWTVRows().Select(r => (string)gridWearTimeValidation.Rows[r].Tag)
                .Where(f => wtvResults.ContainsKey(f) && wtvResults[f].Valid).ToList();
            if (files.Count == 0)
            {
                MessageBoxActiLife.Show("Run the validation on the checked files first; only valid files are scored.", "Score Selected", this);
                return;
            }
            dataScoring1.AddFiles(files, true);
            tabMain.SelectedTab = tabDataScoring2;
        }

        private void linkChangeWTVNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Switching the rule also clears all results, since the two layouts have different
            // columns.
            WTVNonWearRule = !WTVNonWearRule;
            ShowWTVCriteriaSet();
            ResetWTVGrid();
        }

        private Control[] WTVCriteriaControls()
        {
            // This list defines what is saved and restored; a control added here must be a
            // NumericUpDown, ComboBox, CheckBox or RadioButton, because WTVCriteria treats
            // anything else as a RadioButton.
            return new Control[]
            {
                txtFloatMinutes, comboBoxWTVNonWearAfter, txtFloatDropTime, comboBoxWTVTolerance, chkWTVUseActivityThreshold, txtFloatMaxCount, comboBoxWTVActivityFloor,
                chkFloatVM, chkWTVIgnoreWearPeriods, numericWTVIgnoreWearPeriods, comboBoxWTVIgnoreWearPeriods, chkWTVFlagEntireDay, numericWTVFlagEntireDay,
                comboBoxWTVFlagEntireDay, txtMinDays, txtWeekDay, txtWeekEnd, txtMinWearTime, optPercent, optZeros, txtPercent, txtMinZeros, txtMinCount, txtMaxCount
            };
        }

        /// <summary>The criteria as "name=value" lines, the criteria set in use first.</summary>
        private string WTVCriteria()
        {
            // The control name is the key; decimals use the invariant culture, so a box at 2.5 is
            // saved as "txtFloatDropTime=2.5" even where the comma is the decimal separator.
            return "nonWearRule=" + WTVNonWearRule + "\n" + string.Join("\n", WTVCriteriaControls().Select(c => c.Name + "=" +
                (c is NumericUpDown ? ((NumericUpDown)c).Value.ToString(System.Globalization.CultureInfo.InvariantCulture)
                : c is ComboBox ? ((ComboBox)c).SelectedIndex.ToString()
                : c is CheckBox ? ((CheckBox)c).Checked.ToString()
                : ((RadioButton)c).Checked.ToString())));
        }

        private void SetWTVCriteria(string criteria)
        {
            // Only lines with exactly one "=" are kept; a null or empty string gives no values and
            // leaves every control as it is.
            var values = (criteria ?? "").Split('\n').Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            // Controls absent from the string keep their current values, which lets restore lay
            // the saved values over the designer ones.
            foreach (Control c in WTVCriteriaControls().Where(c => values.ContainsKey(c.Name)))
            {
                string value = values[c.Name];
                if (c is NumericUpDown)
                    ((NumericUpDown)c).Value = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                else if (c is ComboBox)
                    ((ComboBox)c).SelectedIndex = int.Parse(value);
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = bool.Parse(value);
                else
                    ((RadioButton)c).Checked = bool.Parse(value);
            }
            // The rule is applied after the controls and then the visible criteria set is
            // switched; the grid is not rebuilt here, so callers do that.
            if (values.ContainsKey("nonWearRule"))
                WTVNonWearRule = bool.Parse(values["nonWearRule"]);
            ShowWTVCriteriaSet();
        }

        private void btnSaveWTVSettings_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.WearTimeValidationCriteria = WTVCriteria();
            Properties.Settings.Default.Save();
        }

        private void cmdSaveSCDefault_Click(object sender, EventArgs e)
        {
            // Does the same as the other save button.
            btnSaveWTVSettings_Click(sender, e);
        }

        /// <summary>Brings back the saved defaults, or the program's own when none were saved.</summary>
        private void cmdRestoreSCDefault_Click(object sender, EventArgs e)
        {
            // Two passes: the designer values first, then the saved ones over them, so with
            // nothing saved the designer values stay.
            SetWTVCriteria(wtvDesignerCriteria);
            SetWTVCriteria(Properties.Settings.Default.WearTimeValidationCriteria);
            // The rule may have changed, so the grid is rebuilt and old results dropped.
            ResetWTVGrid();
        }

        private void chkWTVFlagEntireDay_CheckedChanged(object sender, EventArgs e)
        {
            // The count and unit boxes are usable only while their option is checked; the other
            // check boxes below follow the same pattern.
            numericWTVFlagEntireDay.Enabled = comboBoxWTVFlagEntireDay.Enabled = chkWTVFlagEntireDay.Checked;
        }

        private void chkWTVIgnoreWearPeriods_CheckedChanged(object sender, EventArgs e)
        {
            numericWTVIgnoreWearPeriods.Enabled = comboBoxWTVIgnoreWearPeriods.Enabled = chkWTVIgnoreWearPeriods.Checked;
        }

        private void chkWTVUseActivityThreshold_CheckedChanged(object sender, EventArgs e)
        {
            txtFloatMaxCount.Enabled = comboBoxWTVActivityFloor.Enabled = chkWTVUseActivityThreshold.Checked;
        }

        private void optPercent_CheckedChanged(object sender, EventArgs e)
        {
            // optPercent and optZeros form a pair, so each enables only its own value box.
            txtPercent.Enabled = optPercent.Checked;
        }

        private void optZeros_CheckedChanged(object sender, EventArgs e)
        {
            txtMinZeros.Enabled = optZeros.Checked;
        }

        /// <summary>A number box left empty shows its value again.</summary>
        private void numericUpDown_Leave(object sender, EventArgs e)
        {
            var box = (NumericUpDown)sender;
            // A cleared box keeps its Value; this only puts the number back on screen.
            if (box.Text.Trim().Length == 0)
                box.Text = box.Value.ToString();
        }

        private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBoxActiLife.Show("The defaults (a non-wear period begins after 60 minutes of consecutive zeros, with spikes of up to 2 minutes allowed) " +
                "are the rule of the 2008 national survey analysis: Troiano RP et al., Physical activity in the United States measured by accelerometer, " +
                "Med Sci Sports Exerc 2008;40(1):181-188.", "Where did we get our defaults?", this);
        }

        private void linkLabel3_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBoxActiLife.Show("Begin non-wear bout after: the length of a run of zeros that makes a non-wear period.\r\n" +
                "Activity threshold: epochs at or below it count as zeros.\r\n" +
                "Spike tolerance: non-zero epochs allowed inside a non-wear period.\r\n" +
                "Use Vector Magnitude: the zeros are read from the vector magnitude instead of axis 1.\r\n" +
                "Ignore wear periods less than: shorter wear periods count as non-wear.\r\n" +
                "Flag entire day as invalid: a day with less wear time is invalid.", "Wear Time Validation Parameters", this);
        }

        private void pictureBox3_MouseMove(object sender, MouseEventArgs e)
        {
            // Shared by both help icons; the sender decides which text is shown.
            string text = sender == pictureHelpWTV
                ? "Checked datasets are validated with the criteria shown; valid rows are plain, invalid ones red. The wear periods found are kept in each file for Data Scoring."
                : "The initialization template fills in the initialize dialog's subject names and settings.";
            // MouseMove fires repeatedly, so the tip is set only when its text differs, instead of
            // being reset on every move.
            if (tipWhatsThis.GetToolTip((Control)sender) != text)
                tipWhatsThis.SetToolTip((Control)sender, text);
        }

        private void pictureBox3_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tip as soon as the pointer leaves the icon.
            tipWhatsThis.Hide((Control)sender);
        }
    }
}
