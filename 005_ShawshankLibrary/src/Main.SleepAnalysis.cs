/*
 * Runs the Sleep Analysis tab. An AGD file becomes a SleepScoreCalculation, whose per-minute
 * dates, counts, lux and sleep flags are scored by the algorithm chosen in the combo box. The
 * sleep periods are held in sleepPeriods, and the list box mirrors that list index for index.
 * ShowSleepPeriods rebuilds the list, redraws every day chart and refreshes the statistics of the
 * selected period, so each edit ends there. A click on a chart records the time under the mouse,
 * and the sleep menu sets one edit mode that the next left click completes. Every view or colour
 * option rebuilds all charts through DrawSleepCharts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>
    /// The Sleep Analysis tab: one chart per calendar day (Normal view) or one row per day
    /// (ActoGram view), the scoring algorithm, the sleep periods and their statistics.
    /// </summary>
    public partial class Main
    {
        /// <summary>
        /// Kept sorted by in-bed time whenever periods are added. Its indices match the list box
        /// items, so SelectedIndex indexes this list.
        /// </summary>
        private readonly List<SleepTime> sleepPeriods = new List<SleepTime>();
        /// <summary>
        /// The time under the mouse at the last click on any day chart. Adding a new in-bed time
        /// reads it.
        /// </summary>
        private DateTime sleepClickTime;

        private void cmdSelectSleepScoreData_Click(object sender, EventArgs e)
        {
            string[] file = PickFiles("AGD files (*.agd)|*.agd", false);
            if (file.Length > 0)
                LoadSleepFile(file[0]);
        }

        /// <summary>Reads the file into minutes ("Loading File..." meanwhile), scores it and draws its days.</summary>
        private void LoadSleepFile(string filename)
        {
            var agd = new AGDdata(filename);
            if (!agd.ValidFile)
            {
                MessageBoxActiLife.Show(Path.GetFileName(filename) + " is not a valid .agd file.", "Sleep Analysis", this);
                return;
            }
            lblLoadingSleep.Visible = progressSleep.Visible = true;
            progressSleep.Style = ProgressBarStyle.Marquee;
            // Lets the loading label and progress bar paint before the work that blocks the window
            // thread.
            Application.DoEvents();
            sleepAGD = agd;
            sleepScoreData = new SleepScoreCalculation(agd);
            sleepPeriods.Clear();
            sleepTimesList.Items.Clear();
            // One minute as a fraction of a day, the unit of the OLE dates on the chart axes.
            minuteInDouble = 1.0 / 1440;
            // One entry per calendar day in the data, in the order the minutes come. Each day gets
            // one chart.
            sleepDateTimes = sleepScoreData.Minutes.Select(m => m.Date).Distinct().ToArray();
            linkSleepFile.Text = filename;
            // Resets the last scored algorithm, so the new file is scored even if the same
            // algorithm stays selected.
            lastSleepAlgorithmIndex = -1;
            // Fills the combo box on first use.
            if (cmbSleepScoreFormula.Items.Count == 0)
                cmbSleepScoreFormula_DropDown(cmbSleepScoreFormula, EventArgs.Empty);
            // Setting the first index raises SelectedIndexChanged, which scores the file. An
            // existing selection raises no event, so the handler is called directly.
            if (cmbSleepScoreFormula.SelectedIndex < 0)
                cmbSleepScoreFormula.SelectedIndex = 0;
            else
                cmbSleepScoreFormula_SelectedIndexChanged(cmbSleepScoreFormula, EventArgs.Empty);
            lblLoadingSleep.Visible = progressSleep.Visible = false;
            // A loaded file makes the tab's tools usable, and shows its charts and statistics.
            dualPanel.Visible = sleepGroupBox.Visible = true;
            panelSleepAlgorithm.Enabled = optActoGramView.Enabled = optNormalView.Enabled = cmdSleepEachEpoch.Enabled = LuxScale.Enabled = ActivityScale.Enabled =
                cmdSaveSleepReport.Enabled = sleepGroupBox.Enabled = ActivityColorSleep.Enabled = LuxColorSleeping.Enabled = cmdSleepRemoveBed.Enabled = cmdSleepAddBed.Enabled = cmdAutoScoreSleep.Enabled =
                lblActScale.Enabled = chkSleepShowLux.Enabled = lblTxtScale.Enabled = lblSleepLux.Enabled = pictureLuxInfo.Enabled = true;
            ShowSleepPeriods();
        }

        /// <summary>Sadeh and Cole-Kripke; the custom form only outside Lite mode.</summary>
        private void cmbSleepScoreFormula_DropDown(object sender, EventArgs e)
        {
            // Lite mode offers the first two algorithms; otherwise the first three, the third
            // being the custom one.
            int count = MiscOperators.ActiLifeLite ? 2 : 3;
            // Skips the rebuild when the list already has the right length, so the selection is
            // untouched.
            if (cmbSleepScoreFormula.Items.Count == count)
                return;
            int selected = cmbSleepScoreFormula.SelectedIndex;
            cmbSleepScoreFormula.Items.Clear();
            cmbSleepScoreFormula.Items.AddRange(SleepScoreCalculation.Algorithms.Take(count).ToArray());
            // A selection outside the new range is dropped. For example, the custom algorithm
            // (index 2) left selected when Lite mode turns on leaves nothing selected.
            if (selected >= 0 && selected < count)
                cmbSleepScoreFormula.SelectedIndex = selected;
        }

        /// <summary>Rescores only when the algorithm changes.</summary>
        private void cmbSleepScoreFormula_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also skips an empty selection, which clearing the items causes, and no file loaded.
            if (sleepScoreData == null || cmbSleepScoreFormula.SelectedIndex < 0 || cmbSleepScoreFormula.SelectedIndex == lastSleepAlgorithmIndex)
                return;
            lastSleepAlgorithmIndex = cmbSleepScoreFormula.SelectedIndex;
            sleepScoreData.Score(lastSleepAlgorithmIndex);
            DrawSleepCharts();
            ShowSleepStatistics();
        }

        private static double Ole(DateTime time)
        {
            // OLE dates count days, with the time as a fraction. The chart X axes use them, so one
            // minute is 1/1440.
            return time.ToOADate();
        }

        /// <summary>One chart per day: activity columns, the scored minutes, the lux line and the periods as strip lines.</summary>
        private Chart SleepDayChart(DateTime day, int height, bool actogram)
        {
            // The day kept in Tag lets clicks map back to the day and its index in sleepDateTimes.
            var chart = new Chart { Height = height, Dock = DockStyle.Top, Tag = day };
            if (!actogram)
                chart.Titles.Add(new Title(day.ToLongDateString()));
            var activity = new ChartArea("activity");
            var lux = new ChartArea("lux");
            foreach (ChartArea area in new[] { activity, lux })
            {
                // Both areas span exactly this day, midnight to next midnight, so their X
                // positions line up.
                area.AxisX.Minimum = Ole(day);
                area.AxisX.Maximum = Ole(day.AddDays(1));
                area.AxisY.Minimum = 0;
                chart.ChartAreas.Add(area);
            }
            activity.AxisY.Maximum = (double)ActivityScale.Value;
            lux.AxisY.Maximum = (double)LuxScale.Value;
            var counts = new Series("Activity") { ChartType = SeriesChartType.Column, ChartArea = "activity", Color = ActivityColorSleep.BackColor };
            var scored = new Series("Score") { ChartType = SeriesChartType.Column, ChartArea = "activity", Color = SleepScoreColor.BackColor, Enabled = chkShowSleepScore.Checked };
            var light = new Series("Lux") { ChartType = SeriesChartType.Line, ChartArea = "lux", Color = LuxColorSleeping.BackColor,
                Enabled = actogram ? chkLuxActoGram.Checked : chkSleepShowLux.Checked };
            // Scans every minute of the file for each day chart, keeping only this day's minutes.
            for (int i = 0; i < sleepScoreData.Minutes.Length; i++)
                if (sleepScoreData.Minutes[i].Date == day)
                {
                    double x = Ole(sleepScoreData.Minutes[i]);
                    // Counts are cut at the scale's maximum, so a tall bar stops at the top of the
                    // area.
                    counts.Points.AddXY(x, Math.Min(sleepScoreData.Counts[i], (double)ActivityScale.Value));
                    if (sleepScoreData.Sleep[i])
                        scored.Points.AddXY(x, (double)ActivityScale.Value / 20);
                    light.Points.AddXY(x, sleepScoreData.Lux[i]);
                }
            foreach (Series series in new[] { counts, scored, light })
                chart.Series.Add(series);
            // The hour lines are strip lines one minute wide. With the major grid only, hours 0,
            // 6, 12 and 18 get gray lines. The minor grid adds every other hour in light gray.
            if (actogram)
                for (int hour = 0; hour < 24; hour++)
                    if ((hour % 6 == 0 && chkShowMajorGridActoGram.Checked) || chkShowMinorGridActogram.Checked)
                        activity.AxisX.StripLines.Add(new StripLine { IntervalOffset = Ole(day.AddHours(hour)), StripWidth = minuteInDouble, BackColor = hour % 6 == 0 ? Color.Gray : Color.LightGray });
            // A period overlaps the day when it starts before the next midnight and ends after
            // this one. A period across midnight therefore marks both days, and the axis limits
            // clip it.
            foreach (SleepTime period in sleepPeriods.Where(p => p.InBedTime < day.AddDays(1) && p.OutBedTime > day))
                activity.AxisX.StripLines.Add(new StripLine { IntervalOffset = Ole(period.InBedTime), StripWidth = Ole(period.OutBedTime) - Ole(period.InBedTime),
                    BackColor = Color.FromArgb(90, SleepPeriodColor.BackColor) });
            chart.MouseUp += SleepChart_MouseUp;
            return chart;
        }

        /// <summary>The charts of the chosen view in dualPanel, the newest day at the bottom.</summary>
        private void DrawSleepCharts()
        {
            // Every redraw discards the old charts and builds them all again from the current
            // options.
            dualPanel.Controls.Clear();
            if (sleepScoreData == null)
                return;
            bool actogram = optActoGramView.Checked;
            // The bottom row holds the options of the view shown: the ActoGram's or the normal view's.
            foreach (Control option in new Control[] { chkShowMajorGridActoGram, chkShowMinorGridActogram, lblGraphPerActoGram, numberDaysInActoGram, chkLuxActoGram, cmdSaveActoGramImage })
                option.Visible = actogram;
            foreach (Control option in new Control[] { lblActScale, ActivityScale, ActivityColorSleep, chkSleepShowLux, LuxColorSleeping, lblTxtScale, LuxScale, lblSleepLux, pictureLuxInfo })
                option.Visible = !actogram;
            // ActoGram rows share the panel's height among the days chosen, but each is at least
            // 40 high, and the divisor is at least 1. A 600-high panel with 7 days gives rows of
            // 85. The normal view uses chartHeight, at least 120.
            int height = actogram ? Math.Max(40, dualPanel.ClientSize.Height / (int)Math.Max(1, numberDaysInActoGram.Value)) : Math.Max(chartHeight, 120);
            var charts = sleepDateTimes.Select(d => SleepDayChart(d, height, actogram)).ToArray();
            if (actogram)
                sleepActoGrams = charts;
            else
                sleepCharts = charts;
            // The day labels are only added in the ActoGram view, where they are 16 high.
            sleepLabels = sleepDateTimes.Select(d => new Label { Text = d.ToLongDateString(), Dock = DockStyle.Top, Height = actogram ? 16 : 0 }).ToArray();
            // Adding in reverse lets Dock.Top stack the charts with the first day at the top, each
            // label next to its chart.
            for (int i = charts.Length - 1; i >= 0; i--)
            {
                dualPanel.Controls.Add(charts[i]);
                if (actogram)
                    dualPanel.Controls.Add(sleepLabels[i]);
            }
            dualPanel.AutoScroll = true;
        }

        /// <summary>The day chart's time under the mouse.</summary>
        private DateTime SleepTimeAt(Chart chart, int x)
        {
            // The x position is taken as a share of the chart width, without 4 pixels at each
            // side, and clamped to 0..1. The divisor is at least 1 for a very narrow chart. With a
            // width of 728 and x of 364, the share is 360/720 = 0.5, which rounds to minute 720,
            // noon.
            double fraction = Math.Max(0, Math.Min(1, (x - 4.0) / Math.Max(1, chart.ClientSize.Width - 8)));
            return ((DateTime)chart.Tag).AddMinutes(Math.Round(fraction * 1440));
        }

        /// <summary>Right click: the sleep menu; left click: the time an add or adjust waits for.</summary>
        private void SleepChart_MouseUp(object sender, MouseEventArgs e)
        {
            var chart = (Chart)sender;
            // The time and day are recorded on every click, so right-click menu items act on the
            // spot and day clicked.
            sleepClickTime = SleepTimeAt(chart, e.X);
            activeSleepChartIndex = Array.IndexOf(sleepDateTimes, (DateTime)chart.Tag);
            if (e.Button == MouseButtons.Right)
            {
                menuSleep.Show(chart, e.Location);
                return;
            }
            SleepTime current = sleepTimesList.SelectedIndex >= 0 ? sleepPeriods[sleepTimesList.SelectedIndex] : null;
            // An add ends only with a click later than its in-bed anchor. An earlier click falls
            // through to selecting a period.
            if (addingSleepTime && sleepClickTime > DateTime.FromOADate(newInBedPosition))
            {
                AddSleepPeriod(DateTime.FromOADate(newInBedPosition), sleepClickTime);
                // Adding finishes after one period. The adjust modes stay on until the menu's
                // finish or cancel, so each click moves the edge again.
                addingSleepTime = false;
            }
            else if (updatingInBedTime && current != null && sleepClickTime < current.OutBedTime)
                SetSleepPeriod(current, sleepClickTime, current.OutBedTime);
            else if (updatingOutBedTime && current != null && sleepClickTime > current.InBedTime)
                SetSleepPeriod(current, current.InBedTime, sleepClickTime);
            else
            {
                // A plain click selects the first period that contains the clicked time, its edges
                // included.
                int at = sleepPeriods.FindIndex(p => p.InBedTime <= sleepClickTime && p.OutBedTime >= sleepClickTime);
                if (at >= 0)
                    sleepTimesList.SelectedIndex = at;
            }
        }

        private void AddSleepPeriod(DateTime inBed, DateTime outBed)
        {
            if (outBed <= inBed)
            {
                MessageBoxActiLife.Show("Out of bed must come after in bed.", "Sleep Analysis", this);
                return;
            }
            var added = new SleepTime { InBedTime = inBed, OutBedTime = outBed };
            sleepPeriods.Add(added);
            // Sorting keeps the list indices in time order.
            sleepPeriods.Sort((a, b) => a.InBedTime.CompareTo(b.InBedTime));
            ShowSleepPeriods();
            // The new period is selected, its statistics shown.
            sleepTimesList.SelectedIndex = sleepPeriods.IndexOf(added);
        }

        private void SetSleepPeriod(SleepTime period, DateTime inBed, DateTime outBed)
        {
            if (outBed <= inBed)
            {
                MessageBoxActiLife.Show("Out of bed must come after in bed.", "Sleep Analysis", this);
                return;
            }
            // The list is not sorted again here.
            period.InBedTime = inBed;
            period.OutBedTime = outBed;
            ShowSleepPeriods();
        }

        /// <summary>The periods list (keeping the selection) and the charts' strip lines.</summary>
        private void ShowSleepPeriods()
        {
            // Clearing the items drops the selection, so it is saved first.
            int selected = sleepTimesList.SelectedIndex;
            sleepTimesList.Items.Clear();
            foreach (SleepTime period in sleepPeriods)
                sleepTimesList.Items.Add(period.InBedTime.ToString("g") + " - " + period.OutBedTime.ToString("g"));
            if (sleepPeriods.Count > 0)
                sleepTimesList.SelectedIndex = Math.Max(0, Math.Min(selected, sleepPeriods.Count - 1));
            DrawSleepCharts();
            ShowSleepStatistics();
        }

        private SleepPeriodStatistics SelectedSleepStatistics()
        {
            // Null when no file is loaded or no period is selected. Every label below then reads
            // empty.
            return sleepScoreData != null && sleepTimesList.SelectedIndex >= 0 ? sleepScoreData.Statistics(sleepPeriods[sleepTimesList.SelectedIndex]) : null;
        }

        private void ShowSleepStatistics()
        {
            SleepPeriodStatistics s = SelectedSleepStatistics();
            Func<double, string> minutes = m => Math.Round(m) + " min";
            lblSleepOnset.Text = "Sleep Onset: " + (s == null || s.Onset == null ? "" : s.Onset.Value.ToString("g"));
            lblSleepLatency.Text = "Latency: " + (s == null ? "" : minutes(s.LatencyMinutes));
            lblSleepEfficiency.Text = "Efficiency: " + (s == null ? "" : s.Efficiency.ToString("0.##") + "%");
            lblSleepTimeAsleep.Text = "Total Sleep Time (TST): " + (s == null ? "" : minutes(s.TotalSleepMinutes));
            lblSeepTimeAwake.Text = "Wake After Sleep Onset (WASO): " + (s == null ? "" : minutes(s.WASOMinutes));
            lblSleepAwakenings.Text = "Awakenings: " + (s == null ? "" : s.Awakenings.ToString());
            lblSleepAvgAwakening.Text = "Avg Awakening: " + (s == null ? "" : minutes(s.AverageAwakeningMinutes));
            lblSleepTotalCounts.Text = "Total Counts: " + (s == null ? "" : s.TotalCounts.ToString("N0"));
            lblInBedDisplay.Text = s == null ? "" : s.InBed.ToString("g");
            lblOutBedDisplay.Text = s == null ? "" : s.OutBed.ToString("g");
            // The edit pickers follow the selected period, so editing starts from its current
            // times.
            if (s != null)
            {
                inBedDate.Value = inBedTime.Value = s.InBed;
                outBedDate.Value = outBedTime.Value = s.OutBed;
            }
        }

        private void sleepTimesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSleepStatistics();
        }

        private void cmdSleepAddBed_Click(object sender, EventArgs e)
        {
            if (sleepScoreData != null)
                AddSleepPeriod(inBedDate.Value.Date + inBedTime.Value.TimeOfDay, outBedDate.Value.Date + outBedTime.Value.TimeOfDay);
        }

        private void cmdSleepRemoveBed_Click(object sender, EventArgs e)
        {
            deleteCurrentSleepPeriod_Click(sender, e);
        }

        /// <summary>"edit..." shows that time's pickers in place of its label; the second click applies them (true) and shows the label again.</summary>
        private static bool EditBedTime(Label display, DateTimePicker date, DateTimePicker time)
        {
            // The pickers' visibility tells which click this is. The first click shows them and
            // returns false; the second hides them and returns true.
            bool apply = date.Visible;
            date.Visible = time.Visible = !apply;
            display.Visible = apply;
            return apply;
        }

        private void linkEditSleepInBed_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The new in-bed time is applied only on the second click and only when a period is
            // selected.
            if (EditBedTime(lblInBedDisplay, inBedDate, inBedTime) && sleepTimesList.SelectedIndex >= 0)
            {
                SleepTime period = sleepPeriods[sleepTimesList.SelectedIndex];
                SetSleepPeriod(period, inBedDate.Value.Date + inBedTime.Value.TimeOfDay, period.OutBedTime);
            }
        }

        private void linkEditSleepOutBed_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (EditBedTime(lblOutBedDisplay, outBedDate, outBedTime) && sleepTimesList.SelectedIndex >= 0)
            {
                SleepTime period = sleepPeriods[sleepTimesList.SelectedIndex];
                SetSleepPeriod(period, period.InBedTime, outBedDate.Value.Date + outBedTime.Value.TimeOfDay);
            }
        }

        private void cmdAutoScoreSleep_Click(object sender, EventArgs e)
        {
            if (sleepScoreData == null)
                return;
            // Auto-scored periods that overlap any existing period are skipped. The test is
            // strict, so a found period that only touches an existing one at an edge is kept.
            foreach (SleepTime found in sleepScoreData.AutoScore().Where(f => !sleepPeriods.Any(p => p.InBedTime < f.OutBedTime && p.OutBedTime > f.InBedTime)))
                sleepPeriods.Add(found);
            sleepPeriods.Sort((a, b) => a.InBedTime.CompareTo(b.InBedTime));
            ShowSleepPeriods();
        }

        // The sleep menu: one edit mode at a time.
        private void SleepMode(bool adding, bool inBed, bool outBed)
        {
            addingSleepTime = adding;
            updatingInBedTime = inBed;
            updatingOutBedTime = outBed;
        }

        private void addNewInBed_Click(object sender, EventArgs e)
        {
            // The last clicked time becomes the in-bed anchor, stored as an OLE date. The next
            // later left click sets the out-of-bed time.
            newInBedPosition = Ole(sleepClickTime);
            SleepMode(true, false, false);
        }

        private void adjustInBedTime_Click(object sender, EventArgs e)
        {
            SleepMode(false, true, false);
        }

        private void adjustOutBedTime_Click(object sender, EventArgs e)
        {
            SleepMode(false, false, true);
        }

        private void finishedEnteringBedTimes_Click(object sender, EventArgs e)
        {
            SleepMode(false, false, false);
        }

        private void cancelSleepMenu_Click(object sender, EventArgs e)
        {
            SleepMode(false, false, false);
        }

        private void deleteCurrentSleepPeriod_Click(object sender, EventArgs e)
        {
            if (sleepTimesList.SelectedIndex < 0)
                return;
            sleepPeriods.RemoveAt(sleepTimesList.SelectedIndex);
            ShowSleepPeriods();
        }

        private void deleteAllSleepPeriodsDay_Click(object sender, EventArgs e)
        {
            // The day is the one whose chart was clicked last. Before any click the index is
            // negative and nothing is deleted.
            if (activeSleepChartIndex < 0)
                return;
            SleepScoreCalculation.DeleteDay(sleepPeriods, sleepDateTimes[activeSleepChartIndex]);
            ShowSleepPeriods();
        }

        private void deleteAllSleepPeriods_Click(object sender, EventArgs e)
        {
            sleepPeriods.Clear();
            ShowSleepPeriods();
        }

        private void optNormalView_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void optActoGramView_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void numberDaysInActoGram_ValueChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void chkShowMajorGridActoGram_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void chkShowMinorGridActogram_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void chkLuxActoGram_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void chkSleepShowLux_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void chkShowSleepScore_CheckedChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void ActivityScale_ValueChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void LuxScale_ValueChanged(object sender, EventArgs e)
        {
            DrawSleepCharts();
        }

        private void dualPanel_Resize(object sender, EventArgs e)
        {
            // Only the ActoGram's row heights depend on the panel's size.
            if (optActoGramView.Checked)
                DrawSleepCharts();
        }

        private void PickSleepColour(Button button)
        {
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            button.BackColor = colorDialog1.Color;
            DrawSleepCharts();
        }

        private void ActivityColorSleep_Click(object sender, EventArgs e)
        {
            PickSleepColour(ActivityColorSleep);
        }

        private void LuxColorSleeping_Click(object sender, EventArgs e)
        {
            PickSleepColour(LuxColorSleeping);
        }

        private void SleepPeriodColor_Click(object sender, EventArgs e)
        {
            PickSleepColour(SleepPeriodColor);
        }

        private void SleepScoreColor_Click(object sender, EventArgs e)
        {
            PickSleepColour(SleepScoreColor);
        }

        /// <summary>The custom form's scale, weights (A-4 to A+2) and threshold.</summary>
        private void linkEditParameters_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sleepScoreData == null)
                return;
            using (var form = new Form { Text = "Custom sleep algorithm", Size = new Size(420, 170), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var scale = new TextBox { Text = sleepScoreData.CustomScale.ToString(CultureInfo.InvariantCulture), Left = 150, Top = 10, Width = 240 };
                // The seven weights are written as space-separated invariant-culture numbers. The
                // same format is read back below.
                var weights = new TextBox { Text = string.Join(" ", sleepScoreData.CustomWeights.Select(v => v.ToString(CultureInfo.InvariantCulture))), Left = 150, Top = 40, Width = 240 };
                var threshold = new TextBox { Text = sleepScoreData.CustomThreshold.ToString(CultureInfo.InvariantCulture), Left = 150, Top = 70, Width = 240 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 310, Top = 100, Width = 80 };
                form.Controls.AddRange(new Control[] { new Label { Text = "Scale:", Left = 10, Top = 12, Width = 130 }, scale,
                    new Label { Text = "Weights A-4 .. A+2:", Left = 10, Top = 42, Width = 130 }, weights, new Label { Text = "Wake at or above:", Left = 10, Top = 72, Width = 130 }, threshold, ok });
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                double[] w = weights.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                double s, t;
                // A wrong number of weights or an unreadable scale or threshold keeps the old
                // parameters.
                if (w.Length != 7 || !double.TryParse(scale.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || !double.TryParse(threshold.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out t))
                {
                    MessageBoxActiLife.Show("Give a scale, seven weights and a threshold.", "Custom sleep algorithm", this);
                    return;
                }
                sleepScoreData.CustomScale = s;
                sleepScoreData.CustomWeights = w;
                sleepScoreData.CustomThreshold = t;
                // A rescore happens only when the custom algorithm (index 2) is in use. Resetting
                // the last index gets past the check for an unchanged algorithm.
                if (lastSleepAlgorithmIndex == 2)
                {
                    lastSleepAlgorithmIndex = -1;
                    cmbSleepScoreFormula_SelectedIndexChanged(sender, e);
                }
            }
        }

        private void linkLabel9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBoxActiLife.Show("Sadeh A, Sharkey KM, Carskadon MA. Activity-based sleep-wake identification: an empirical test of methodological issues. Sleep 1994;17(3):201-207.\r\n\r\n" +
                "Cole RJ, Kripke DF, Gruen W, Mullaney DJ, Gillin JC. Automatic sleep/wake identification from wrist activity. Sleep 1992;15(5):461-469.", "Sleep Algorithm Information", this);
        }

        private void linkSleepFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sleepAGD != null)
                ShowFolder(Path.GetDirectoryName(sleepAGD.Filename));
        }

        private void linkSleepAwakeningsDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SleepPeriodStatistics s = SelectedSleepStatistics();
            if (s != null)
                MessageBoxActiLife.Show(s.Awakenings == 0 ? "No awakenings." : string.Join("\r\n", s.AwakeningDetails.Select(a => a.Item1.ToString("g") + "  " + a.Item2 + " min")), "Awakenings", this);
        }

        /// <summary>The period's minutes with their counts and score.</summary>
        private void cmdSleepEachEpoch_Click(object sender, EventArgs e)
        {
            if (sleepScoreData == null || sleepTimesList.SelectedIndex < 0)
                return;
            SleepTime period = sleepPeriods[sleepTimesList.SelectedIndex];
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            grid.Columns.Add("time", "Time");
            grid.Columns.Add("counts", "Counts");
            grid.Columns.Add("score", "Sleep/Wake");
            for (int i = 0; i < sleepScoreData.Minutes.Length; i++)
                if (sleepScoreData.Minutes[i] >= period.InBedTime && sleepScoreData.Minutes[i] < period.OutBedTime)
                    grid.Rows.Add(sleepScoreData.Minutes[i].ToString("g"), sleepScoreData.Counts[i], sleepScoreData.Sleep[i] ? "S" : "W");
            using (var form = new Form { Text = "Sleep Epochs", Size = new Size(420, 520), StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(grid);
                form.ShowDialog(this);
            }
        }

        /// <summary>One CSV row per period: the SleepComparisonColumnName columns, onset and total counts.</summary>
        private void cmdSaveSleepReport_Click(object sender, EventArgs e)
        {
            if (sleepScoreData == null || sleepPeriods.Count == 0)
                return;
            using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", FileName = Path.GetFileNameWithoutExtension(sleepAGD.Filename) + "_sleep.csv" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                var lines = new List<string> { "Dataset,Validated Data,In Bed,Out Bed,Onset,Latency,Efficiency,Time in Bed,Total Sleep Time,WASO,Awakenings,Average Awakening,Total Counts" };
                foreach (SleepTime period in sleepPeriods)
                {
                    SleepPeriodStatistics s = sleepScoreData.Statistics(period);
                    // The file name is quoted, because it may hold commas. The second column is
                    // true when the file has any wear-time start ticks.
                    lines.Add(string.Join(",", new object[] { "\"" + sleepAGD.Filename + "\"", sleepAGD.wtvStartTicks.Count > 0, s.InBed.ToString("g"), s.OutBed.ToString("g"),
                        s.Onset.HasValue ? s.Onset.Value.ToString("g") : "", s.LatencyMinutes, s.Efficiency.ToString("0.##", CultureInfo.InvariantCulture), s.TimeInBedMinutes,
                        s.TotalSleepMinutes, s.WASOMinutes, s.Awakenings, s.AverageAwakeningMinutes.ToString("0.##", CultureInfo.InvariantCulture), s.TotalCounts }));
                }
                File.WriteAllLines(dialog.FileName, lines);
            }
        }

        /// <summary>One PNG of every ActoGram row (each chart drawn itself: Mono's Panel.DrawToBitmap leaves out children).</summary>
        private void cmdSaveActoGramImage_Click(object sender, EventArgs e)
        {
            if (sleepScoreData == null)
                return;
            using (var dialog = new SaveFileDialog { Filter = "PNG images (*.png)|*.png", FileName = "ActoGram.png" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                bool wasActogram = optActoGramView.Checked;
                // The ActoGram view is switched on and rebuilt so that sleepActoGrams holds this
                // file's rows.
                optActoGramView.Checked = true;
                DrawSleepCharts();
                // Every row takes the first row's height and a width of at least 400. Row i is
                // drawn at a y of row times i, so the rows stack down the image.
                int width = Math.Max(400, dualPanel.ClientSize.Width), row = sleepActoGrams[0].Height;
                using (var image = new Bitmap(width, row * sleepActoGrams.Length))
                {
                    for (int i = 0; i < sleepActoGrams.Length; i++)
                    {
                        sleepActoGrams[i].Width = width;
                        sleepActoGrams[i].DrawToBitmap(image, new Rectangle(0, row * i, width, row));
                    }
                    image.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                }
                // Puts the previous view back and redraws it.
                optNormalView.Checked = !wasActogram;
                DrawSleepCharts();
            }
        }

        /// <summary>Tools > Print Sleep Diary: a diary table of the periods; a missing printer is reported.</summary>
        private void printSleepLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var document = new PrintDocument();
            document.PrintPage += (s, page) =>
            {
                var font = new Font(FontFamily.GenericSansSerif, 10);
                float y = page.MarginBounds.Top;
                page.Graphics.DrawString("Sleep Diary" + (sleepAGD != null ? ": " + sleepAGD.SubjectName : ""), new Font(font, FontStyle.Bold), Brushes.Black, page.MarginBounds.Left, y);
                y += 30;
                // With no periods, the diary prints 14 blank rows to fill in by hand.
                IEnumerable<SleepTime> rows = sleepPeriods.Count > 0 ? sleepPeriods : Enumerable.Range(0, 14).Select(d => (SleepTime)null);
                // Columns are separated by tabs, and each line sits 24 points below the last.
                foreach (string line in new[] { "Date\tIn bed\tOut bed\tNotes" }.Concat(rows.Select(p => p == null ? "____\t____\t____\t________________" :
                    p.InBedTime.ToShortDateString() + "\t" + p.InBedTime.ToShortTimeString() + "\t" + p.OutBedTime.ToShortTimeString() + "\t")))
                {
                    page.Graphics.DrawString(line, font, Brushes.Black, page.MarginBounds.Left, y, new StringFormat(StringFormat.GenericDefault) { });
                    y += 24;
                }
            };
            try
            {
                using (var dialog = new PrintDialog { Document = document })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        document.Print();
            }
            catch (Exception ex) when (ex is InvalidPrinterException || ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception)
            {
                // A missing or invalid printer is reported by its message, not raised.
                MessageBoxActiLife.Show(ex.Message, "Print Sleep Diary", this);
            }
        }

        private void ShowSleepTip(Control control, string text)
        {
            // Sets the tip only when it differs, so repeated MouseMove events do not set it again
            // each time.
            if (tipWhatsThis.GetToolTip(control) != text)
                tipWhatsThis.SetToolTip(control, text);
        }

        private const string LuxInfo = "Lux is the light level the unit measured, drawn as a line on the lux scale.";

        private void lblSleepLux_MouseMove(object sender, MouseEventArgs e)
        {
            ShowSleepTip((Control)sender, LuxInfo);
        }

        private void lblSleepLux_MouseLeave(object sender, EventArgs e)
        {
            tipWhatsThis.Hide((Control)sender);
        }

        private void pictureLuxInfo_MouseMove(object sender, MouseEventArgs e)
        {
            ShowSleepTip((Control)sender, LuxInfo);
        }

        private void pictureLuxInfo_MouseLeave(object sender, EventArgs e)
        {
            tipWhatsThis.Hide((Control)sender);
        }
    }
}
