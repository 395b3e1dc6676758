/*
 * Compares the user's AGD subjects with a reference population on seven measures. Picked files
 * become comparisonSubjects, and the reference CSV is loaded on the first Calculate and then
 * cached. CurrentComparisonFilter reads the gender and range controls into a ComparisonFilter that
 * both groups are matched against, and each control change refreshes the two counts through
 * UpdateComparisonCounts. Calculate builds the charts once, fills each with the two group means
 * from ComparisonValues and lays out the ticked ones. It also enables export, which reuses the
 * loaded reference and the charts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>The Data Comparison tab: the user's subjects against the reference population.</summary>
    public partial class Main
    {
        /// <summary>
        /// Replaced, not appended to, each time files are picked.
        /// </summary>
        private List<ComparisonSubject> comparisonSubjects = new List<ComparisonSubject>();
        /// <summary>
        /// Null until the first successful load; after that it is reused for as long as the form
        /// lives.
        /// </summary>
        private List<ComparisonSubject> referencePopulation;
        /// <summary>
        /// The file name and reason for each picked file that produced no subject.
        /// </summary>
        private readonly List<string> insufficientData = new List<string>();
        private Chart[] comparisonCharts;
        private CheckBox[] comparisonChecks;
        /// <summary>
        /// Chart titles by index. Index 2 (gender) is drawn differently in Calculate, and
        /// comparisonChecks and ComparisonValues use the same order.
        /// </summary>
        private static readonly string[] comparisonTitles = { "Counts per minute", "Energy expenditure (kcal/day)", "Gender (%)", "Age (years)", "Weight", "Height", "BMI" };

        /// <summary>The seven charts, made once; each shows the reference (x 0) beside the user's subjects (x 1).</summary>
        private void MakeComparisonCharts()
        {
            // Repeated Calculates reuse the same charts, series and double-click handlers instead
            // of adding more.
            if (comparisonCharts != null)
                return;
            chartDataComparisonCounts = new Chart();
            comparisonCharts = new[] { chartDataComparisonCounts, chartDataComparisonEE = new Chart(), chartDataComparisonGender = new Chart(), chartDataComparisonAge = new Chart(),
                chartDataComparisonWeight = new Chart(), chartDataComparisonHeight = new Chart(), chartDataComparisonBMI = new Chart() };
            // The tick box at index i decides whether chart i is shown and exported.
            comparisonChecks = new[] { chkNHANESCountGraph, chkNHANESEEGraph, chkNHANESGenderGraph, chkNHANESAgeGraph, chkNHANESWeightGraph, chkNHANESHeightGraph, chkNHANESBMIGraph };
            for (int i = 0; i < comparisonCharts.Length; i++)
            {
                Chart chart = comparisonCharts[i];
                chart.Titles.Add(new Title(comparisonTitles[i]));
                chart.ChartAreas.Add(new ChartArea("main"));
                // Series colours start from the colour buttons' BackColor, so a colour picked
                // before the first Calculate still applies. Later code looks series up by these
                // exact names.
                chart.Series.Add(new Series("NHANES") { ChartType = SeriesChartType.Column, ChartArea = "main", Color = nhanesDataColor.BackColor });
                chart.Series.Add(new Series("Subjects") { ChartType = SeriesChartType.Column, ChartArea = "main", Color = subjectDataColor.BackColor });
                chart.DoubleClick += (s, e) => EnlargeComparisonChart((Chart)s);
                // Hidden until OrganizeComparisonCharts places the ticked ones.
                chart.Visible = false;
                panelDataComparisonGraphs.Controls.Add(chart);
            }
        }

        private void cmdNHANESEditFiles_Click(object sender, EventArgs e)
        {
            string[] files = PickFiles("AGD files (*.agd)|*.agd", true);
            // Choosing no files leaves the current subjects as they are.
            if (files.Length == 0)
                return;
            LoadComparisonSubjects(files);
        }

        /// <summary>Choosing again replaces the list; files lacking what the comparison needs are listed apart.</summary>
        private void LoadComparisonSubjects(IEnumerable<string> files)
        {
            comparisonSubjects = new List<ComparisonSubject>();
            insufficientData.Clear();
            foreach (string file in files)
            {
                string problem;
                // FromAGD gives null plus a reason when a file lacks what the comparison needs;
                // the validated-data tick box is passed through.
                ComparisonSubject subject = DataComparison.FromAGD(new AGDdata(file), chkNHANESUseValidated.Checked, out problem);
                if (subject == null)
                    insufficientData.Add(Path.GetFileName(file) + ": " + problem);
                else
                    comparisonSubjects.Add(subject);
            }
            // Counts every loaded subject, before any filter.
            userSubjects = comparisonSubjects.Count;
            lblNHANESTotalSubjects.Text = "Total Subjects: " + userSubjects;
            // Empty text when every file produced a subject.
            lblInsufficientData.Text = insufficientData.Count > 0 ? insufficientData.Count + " file(s) with insufficient data" : "";
            groupNHANESCompare.Enabled = panelDataComparisonCalc.Enabled = true;
            // Refreshes the filtered counts for the new list.
            UpdateComparisonCounts();
        }

        private void lblInsufficientData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Lists every skipped file with its reason, one per line.
            MessageBoxActiLife.Show(string.Join("\r\n", insufficientData), "Insufficient Data", this);
        }

        private static double? Number(TextBox box)
        {
            double value;
            // Empty or unparsable text and negative numbers give null, which leaves the range
            // unset. Parsing uses the current culture, so a comma decimal separator works where
            // the culture uses one.
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) && value >= 0 ? value : (double?)null;
        }

        /// <summary>A range from two boxes, converted by the factor (to kg or cm); null when ALL is chosen or a box is empty.</summary>
        private static Tuple<double, double> Range(ComboBox choice, double? min, double? max, double factor = 1)
        {
            // Index 1 of a range combo selects a custom range; any other index, or a missing
            // bound, gives null. For example, 110 to 220 in English units with the pound factor
            // give about 49.9 to 99.8 kg.
            return choice.SelectedIndex == 1 && min.HasValue && max.HasValue ? Tuple.Create(min.Value * factor, max.Value * factor) : null;
        }

        private ComparisonFilter CurrentComparisonFilter()
        {
            // When this is set, the weight and height boxes hold pounds and feet/inches, and they
            // are converted to kg and cm below.
            bool english = Properties.Settings.Default.EnglishUnits;
            // Feet are required and inches optional; 5 ft 10 in gives (5 * 12 + 10) * 2.54 = 177.8
            // cm.
            Func<TextBox, TextBox, double?> feet = (ft, inch) => Number(ft).HasValue ? (Number(ft).Value * 12 + (Number(inch) ?? 0)) * 2.54 : (double?)null;
            return new ComparisonFilter
            {
                Gender = Math.Max(0, comboNHANESGender.SelectedIndex),
                Age = Range(cmbNHANESAge, Number(txtNHANESAgeMin), Number(txtNHANESAgeMax)),
                WeightKg = Range(cmbNHANESWeight, Number(txtNHANESWeightMin), Number(txtNHANESWeightMax), english ? 1 / 2.204622622 : 1),
                HeightCm = english ? Range(cmbNHANESHeight, feet(txtNHANESHeightMinFt, txtNHANESHeightMinIn), feet(txtNHANESHeightMaxFt, txtNHANESHeightMaxIn))
                                   : Range(cmbNHANESHeight, Number(txtNHANESHeightMinCm), Number(txtNHANESHeightMaxCm)),
                BMI = Range(cmbNHANESBMI, Number(txtNHANESBMIMin), Number(txtNHANESBMIMax))
            };
        }

        private List<ComparisonSubject> FilteredSubjects(ComparisonFilter filter)
        {
            // With the filter unticked, the stored list itself is returned rather than a copy. The
            // reference population is filtered separately by each caller.
            return chkDataComparisonApplyFilter.Checked ? comparisonSubjects.Where(filter.Matches).ToList() : comparisonSubjects;
        }

        /// <summary>"Your Subjects: n" and "NHANES: m" for the current filter.</summary>
        private void UpdateComparisonCounts()
        {
            ComparisonFilter filter = CurrentComparisonFilter();
            lblDataComparisonYourSubjects.Text = "Your Subjects: " + FilteredSubjects(filter).Count;
            // Stored for the export's count line; it is 0 until the reference is loaded.
            nhanesSubjects = referencePopulation == null ? 0 : referencePopulation.Count(filter.Matches);
            lblDataComparisonNHANESSubjects.Text = "NHANES: " + (referencePopulation == null ? "(loaded on Calculate)" : nhanesSubjects.ToString());
        }

        private void ShowRange(ComboBox choice, Control range, Control otherRange = null)
        {
            bool english = Properties.Settings.Default.EnglishUnits;
            // When otherRange is given (height), the feet/inches panel shows in English units and
            // range shows in metric. Any selection other than index 1 hides both.
            range.Visible = choice.SelectedIndex == 1 && (otherRange == null || !english);
            if (otherRange != null)
                otherRange.Visible = choice.SelectedIndex == 1 && english;
            // Unit labels are reset on every call so they follow the current unit setting.
            lblNHANESWeightUnitMin.Text = lblNHANESWeightUnitMax.Text = english ? "lb" : "kg";
            lblNHANESHeightUnitMin.Text = lblNHANESHeightUnitMax.Text = "cm";
            UpdateComparisonCounts();
        }

        private void comboNHANESGender_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComparisonCounts();
        }

        private void cmbNHANESAge_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRange(cmbNHANESAge, panelNHANESAgeRange);
        }

        private void cmbNHANESWeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRange(cmbNHANESWeight, panelNHANESWeightRange);
        }

        private void cmbNHANESHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRange(cmbNHANESHeight, panelNHANESHeightInRange, panelNHANESHeightFtRange);
        }

        private void cmbNHANESBMI_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRange(cmbNHANESBMI, panelNHANESBMIRange);
        }

        /// <summary>A range box that is not a number of 0 or more is cleared.</summary>
        private void txtNHANESAgeMax_Leave(object sender, EventArgs e)
        {
            // The sender is cast, so this handler can serve any range text box.
            var box = (TextBox)sender;
            // An empty box is left alone; text that Number rejects, such as -5 or letters, is
            // cleared.
            if (box.Text.Length > 0 && !Number(box).HasValue)
                box.Text = "";
            UpdateComparisonCounts();
        }

        private void chkDataComparisonApplyFilter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateComparisonCounts();
        }

        /// <summary>The reference file named in the settings, asked for when it is not there; "Loading Data..." while it loads.</summary>
        private bool LoadReferencePopulation()
        {
            // Loaded once; later calls do not reread the file even if the setting has changed.
            if (referencePopulation != null)
                return true;
            string file = Properties.Settings.Default.ReferencePopulationFile;
            // An unset or missing path makes the user pick a CSV, which is saved to the settings
            // for later runs.
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                MessageBoxActiLife.Show("Choose the reference population file (CSV: gender, age, weight kg, height cm, counts per minute, kcal per day).", "Data Comparison", this);
                string[] picked = PickFiles("CSV files (*.csv)|*.csv", false);
                // Cancelling the picker returns false, and Calculate stops.
                if (picked.Length == 0)
                    return false;
                Properties.Settings.Default.ReferencePopulationFile = file = picked[0];
                Properties.Settings.Default.Save();
            }
            lblLoadingNHANES.Visible = progressNHANES.Visible = true;
            progressNHANES.Style = ProgressBarStyle.Marquee;
            // Lets the label and marquee paint before the synchronous load blocks the UI thread.
            Application.DoEvents();
            referencePopulation = DataComparison.LoadReference(file);
            lblLoadingNHANES.Visible = progressNHANES.Visible = false;
            return true;
        }

        /// <summary>Each chart's reference and subject values, in chart order.</summary>
        private double[][] ComparisonValues(List<ComparisonSubject> reference, List<ComparisonSubject> subjects)
        {
            bool english = Properties.Settings.Default.EnglishUnits;
            // Both helpers return 0 for an empty group instead of calling Average or dividing by
            // zero; 3 males among 4 subjects give 75.
            Func<List<ComparisonSubject>, Func<ComparisonSubject, double>, double> mean = (group, value) => group.Count > 0 ? group.Average(value) : 0;
            Func<List<ComparisonSubject>, double> male = group => group.Count > 0 ? 100.0 * group.Count(s => s.Gender == Gender.Male) / group.Count : 0;
            var values = new List<double[]>();
            // Row 0 is the reference group and row 1 the user's subjects.
            foreach (var group in new[] { reference, subjects })
                values.Add(new[]
                {
                    mean(group, s => s.CountsPerMinute), mean(group, s => s.KCalsPerDay), male(group), mean(group, s => s.Age),
                    mean(group, s => s.WeightKg) * (english ? 2.204622622 : 1), mean(group, s => s.HeightCm) / (english ? 2.54 : 1), mean(group, s => s.BMI)
                });
            // Transposes to one pair per chart: result[c][0] is the reference value and
            // result[c][1] the subjects' value.
            return Enumerable.Range(0, 7).Select(c => new[] { values[0][c], values[1][c] }).ToArray();
        }

        private void cmdDataComparisonCalculate_Click(object sender, EventArgs e)
        {
            if (!LoadReferencePopulation())
                return;
            ComparisonFilter filter = CurrentComparisonFilter();
            // Both groups use the same filter; subjects is the unfiltered list when the filter is
            // off.
            List<ComparisonSubject> reference = referencePopulation.Where(filter.Matches).ToList(), subjects = FilteredSubjects(filter);
            // Refreshes the labels, which also updates nhanesSubjects now that the reference is
            // loaded.
            UpdateComparisonCounts();
            // Stops before charting so no chart is drawn from an empty group.
            if (reference.Count == 0 || subjects.Count == 0)
            {
                MessageBoxActiLife.Show("No " + (reference.Count == 0 ? "reference participants" : "subjects of yours") + " match the filter.", "Data Comparison", this);
                return;
            }
            // Charts are built only here, so organising, recolouring and export find them null
            // before the first Calculate.
            MakeComparisonCharts();
            double[][] values = ComparisonValues(reference, subjects);
            for (int c = 0; c < comparisonCharts.Length; c++)
            {
                Chart chart = comparisonCharts[c];
                chart.Series["NHANES"].Points.Clear();
                chart.Series["Subjects"].Points.Clear();
                if (c == 2)
                {
                    // Gender: % male at 0 and 1, % female at 3 and 4.
                    chart.Series["NHANES"].Points.AddXY(0, values[c][0]).Label = "M " + values[c][0].ToString("0");
                    chart.Series["Subjects"].Points.AddXY(1, values[c][1]).Label = "M " + values[c][1].ToString("0");
                    // The female share is 100 minus the male share, so every subject not recorded
                    // as male falls in the F bar.
                    chart.Series["NHANES"].Points.AddXY(3, 100 - values[c][0]).Label = "F " + (100 - values[c][0]).ToString("0");
                    chart.Series["Subjects"].Points.AddXY(4, 100 - values[c][1]).Label = "F " + (100 - values[c][1]).ToString("0");
                    // The x range of -0.5 to 4.5 fits all four bars with an empty slot at 2
                    // between the pairs. A y maximum of 110 leaves room above a 100% bar for its
                    // label.
                    chart.ChartAreas[0].AxisX.Minimum = -0.5;
                    chart.ChartAreas[0].AxisX.Maximum = 4.5;
                    chart.ChartAreas[0].AxisY.Maximum = 110;
                }
                else
                {
                    chart.Series["NHANES"].Points.AddXY(0, values[c][0]).Label = values[c][0].ToString("0.#");
                    chart.Series["Subjects"].Points.AddXY(1, values[c][1]).Label = values[c][1].ToString("0.#");
                    chart.ChartAreas[0].AxisX.Minimum = -0.5;
                    chart.ChartAreas[0].AxisX.Maximum = 1.5;
                    // Adds 15% headroom above the taller bar for its label, and at least 1 so an
                    // all-zero chart still has a range; 300 and 420 give a maximum of 483.
                    chart.ChartAreas[0].AxisY.Maximum = Math.Max(1, values[c].Max() * 1.15);
                }
                chart.ChartAreas[0].AxisY.Minimum = 0;
                chart.Invalidate();
            }
            // From here on, the export button and the chart tick boxes can rely on the charts and
            // the loaded reference.
            panelDataComparisonGraphChecks.Enabled = cmdDataComparisonExport.Enabled = true;
            // Lays out the ticked charts, which also undoes any enlarged chart.
            OrganizeComparisonCharts(sender, e);
        }

        /// <summary>The ticked charts, laid out in a grid over the panel.</summary>
        private void OrganizeComparisonCharts(object sender, EventArgs e)
        {
            if (comparisonCharts == null)
                return;
            // Any enlarged chart is put back into the grid by the bounds set below.
            bigDataComparisonChart = false;
            var shown = Enumerable.Range(0, comparisonCharts.Length).Where(i => comparisonChecks[i].Checked).ToList();
            // Columns are ceil(sqrt(n)) and rows are ceil(n / columns). For example, 5 ticked
            // charts give 3 columns and 2 rows, and 0 give a 1 x 1 grid with nothing shown.
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(shown.Count))), rows = Math.Max(1, (int)Math.Ceiling(shown.Count / (double)columns));
            Size area = panelDataComparisonGraphs.ClientSize;
            for (int i = 0; i < comparisonCharts.Length; i++)
            {
                // The chart's position among the ticked charts, or -1 when chart i is unticked.
                int at = shown.IndexOf(i);
                // Charts stay hidden whenever MiscOperators.ActiLifeLite is set, even if ticked.
                comparisonCharts[i].Visible = at >= 0 && !MiscOperators.ActiLifeLite;
                if (at >= 0)
                    comparisonCharts[i].SetBounds(at % columns * area.Width / columns, 20 + at / columns * (area.Height - 20) / rows, area.Width / columns - 4, (area.Height - 20) / rows - 4);
            }
        }

        private void panelDataComparisonGraphs_Resize(object sender, EventArgs e)
        {
            // While a chart is enlarged, resizing leaves the layout alone.
            if (!bigDataComparisonChart)
                OrganizeComparisonCharts(sender, e);
        }

        /// <summary>A double click enlarges a chart to the panel, and another puts it back.</summary>
        private void EnlargeComparisonChart(Chart chart)
        {
            if (bigDataComparisonChart)
            {
                // Restores the saved size, then reruns the layout, which also shows the other
                // ticked charts again.
                chart.Size = new Size(oldWidth, oldHeight);
                OrganizeComparisonCharts(chart, EventArgs.Empty);
                return;
            }
            // Saves the grid size for the restore branch.
            oldWidth = chart.Width;
            oldHeight = chart.Height;
            foreach (Chart other in comparisonCharts.Where(c => c != chart))
                other.Visible = false;
            // The chart fills the panel below the same 20-pixel strip the grid uses.
            chart.SetBounds(0, 20, panelDataComparisonGraphs.ClientSize.Width, panelDataComparisonGraphs.ClientSize.Height - 20);
            bigDataComparisonChart = true;
        }

        private void RecolourComparison(Button button, string series)
        {
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            // The button's colour is also what MakeComparisonCharts reads for charts it creates
            // later.
            button.BackColor = colorDialog1.Color;
            if (comparisonCharts != null)
                foreach (Chart chart in comparisonCharts)
                {
                    chart.Series[series].Color = colorDialog1.Color;
                    chart.Invalidate();
                }
        }

        private void nhanesDataColor_Click(object sender, EventArgs e)
        {
            RecolourComparison(nhanesDataColor, "NHANES");
        }

        private void subjectDataColor_Click(object sender, EventArgs e)
        {
            RecolourComparison(subjectDataColor, "Subjects");
        }

        /// <summary>A CSV of the filter, both counts and each ticked chart's two values.</summary>
        private void cmdDataComparisonExport_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", FileName = "Data Comparison.csv" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                ComparisonFilter filter = CurrentComparisonFilter();
                // Writes an unset range as ALL, otherwise as min-max in the invariant culture,
                // always in kg and cm whatever the unit setting.
                Func<Tuple<double, double>, string> range = r => r == null ? "ALL" : r.Item1.ToString(CultureInfo.InvariantCulture) + "-" + r.Item2.ToString(CultureInfo.InvariantCulture);
                var lines = new List<string>
                {
                    "Filter,Gender " + comboNHANESGender.Text + ",Age " + range(filter.Age) + ",Weight kg " + range(filter.WeightKg) + ",Height cm " + range(filter.HeightCm) + ",BMI " + range(filter.BMI),
                    "Subjects,NHANES," + nhanesSubjects + ",Yours," + FilteredSubjects(filter).Count, "Chart,NHANES,Your Subjects"
                };
                // Recomputed from the current filter, so the values follow any filter change made
                // since the last Calculate; unlike the filter line, they are in display units.
                double[][] values = ComparisonValues(referencePopulation.Where(filter.Matches).ToList(), FilteredSubjects(filter));
                // Only ticked charts are written, in chart order.
                for (int c = 0; c < comparisonCharts.Length; c++)
                    if (comparisonChecks[c].Checked)
                        lines.Add(comparisonTitles[c] + "," + values[c][0].ToString(CultureInfo.InvariantCulture) + "," + values[c][1].ToString(CultureInfo.InvariantCulture));
                File.WriteAllLines(dialog.FileName, lines);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string file = Properties.Settings.Default.ReferencePopulationFile;
            // Shows the configured path, or says the file is chosen on the first Calculate, and
            // adds the participant count once the reference is loaded.
            MessageBoxActiLife.Show("The reference population is read from " + (string.IsNullOrEmpty(file) ? "a CSV file you choose on the first Calculate" : file) +
                ": one row per participant of a national survey with accelerometry (gender, age in years, weight kg, height cm, counts per minute, kcal per day)." +
                (referencePopulation != null ? "\r\n\r\n" + referencePopulation.Count + " participants are loaded." : ""), "About the reference data", this);
        }
    }
}
