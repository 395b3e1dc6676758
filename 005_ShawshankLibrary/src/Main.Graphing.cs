/*
 * The Graphing tab reads one .agd file into per-day arrays and shows them as one line chart per
 * calendar day. An inclinometer view shows one chosen day, and PDFs are exported from both.
 * LoadGraphFile groups the epochs by date and fills shared fields (times, axes, vector magnitude,
 * steps, heart rate, lux, dominant position and maxima). DrawGraphCharts rebuilds every chart from
 * those fields whenever an option, scale or colour changes. ShowInclinometerDay re-reads the
 * epochs for the date chosen in the calendar and fills the pie, labels and hourly charts.
 * WriteGraphPDF renders those already built controls into images, so it exports whatever the tab
 * currently shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>The Graphing tab: a line chart per calendar day, the inclinometer view of a day, notes and the PDF exports.</summary>
    public partial class Main
    {
        /// <summary>
        /// Stays null until a valid file loads; handlers test it before using the graph state.
        /// </summary>
        private AGDdata graphAGD;
        /// <summary>
        /// The hint is both the placeholder text and a marker: text equal to it is treated as empty
        /// notes.
        /// </summary>
        private const string InclinometerNotesHint = "Notes written here can be exported as part of the report or stored with the subject's file.";

        private void cmdSelectGraphDataset_Click(object sender, EventArgs e)
        {
            // Single selection, so at most one file is loaded.
            string[] file = PickFiles("AGD files (*.agd)|*.agd", false);
            if (file.Length > 0)
                LoadGraphFile(file[0]);
        }

        /// <summary>Reads the file's days into the per-day arrays ("Loading File..." meanwhile) and draws them.</summary>
        private void LoadGraphFile(string filename)
        {
            // An invalid file returns before graphAGD is replaced, so the previous graph stays as
            // it was.
            var agd = new AGDdata(filename);
            if (!agd.ValidFile)
            {
                MessageBoxActiLife.Show(Path.GetFileName(filename) + " is not a valid .agd file.", "Graphing", this);
                return;
            }
            lblGraphing.Visible = progressGraphing.Visible = true;
            progressGraphing.Style = ProgressBarStyle.Marquee;
            // Lets the label and the marquee paint before the synchronous read below blocks the UI
            // thread.
            Application.DoEvents();
            graphAGD = agd;
            // One minute expressed in days, the unit of the ToOADate x-values, i.e. 1/1440.
            minuteInDouble = 1.0 / 1440;
            // GroupBy keeps the order in which dates first appear. The calendar range below takes
            // the first and last groups as the earliest and latest days.
            var days = agd.ReadEpochs().GroupBy(e => e.Time.Date).ToList();
            GraphTimeLabels = days.Select(d => d.Select(e => e.Time).ToArray()).ToList();
            // Builds one array per day, in the same order as GraphTimeLabels, so the day index d
            // and the epoch index i match across every array.
            Func<Func<AGDEpoch, double>, double[][]> column = value => days.Select(d => d.Select(value).ToArray()).ToArray();
            graphAxis1 = column(e => e.Axis1);
            graphAxis2 = column(e => e.Axis2);
            graphAxis3 = column(e => e.Axis3);
            graphVM = column(e => e.VectorMagnitude);
            graphSteps = column(e => e.Steps);
            graphHR = column(e => e.HeartRate);
            graphLux = column(e => e.Lux);
            // The position held longest in the epoch: 0 off, 1 lying, 2 sitting, 3 standing.
            graphIncline = column(e => new[] { e.InclineOff, e.InclineLying, e.InclineSitting, e.InclineStanding }.Select((s, i) => new { s, i }).OrderByDescending(p => p.s).First().i);
            // DefaultIfEmpty keeps Max from throwing on a file with no epochs. A maximum of 0 is
            // later raised to 1 by GraphMisc.
            graphMaxSteps = graphSteps.SelectMany(d => d).DefaultIfEmpty(0).Max();
            graphMaxHR = graphHR.SelectMany(d => d).DefaultIfEmpty(0).Max();
            graphMaxLux = graphLux.SelectMany(d => d).DefaultIfEmpty(0).Max();
            // The highest position code, so the inclinometer series spans 0..3.
            graphMaxIncline = 3;
            DrawGraphCharts();
            linkGraphFile.Text = filename;
            groupGraph.Enabled = true;
            // A loaded file makes the options usable: cut-point lines, fixed scales, notes and, outside Lite mode, both PDF exports.
            CutPointColor.Enabled = chkGraphEqualAxis.Enabled = chkGraphShowCutPoints.Enabled = graphActScale.Enabled =
                chkGraphEqualAxis2.Enabled = graphMiscScale.Enabled = cmdSaveNotes.Enabled = txtInclinometerNotes.Enabled = true;
            cmdExportDailyPDF.Enabled = !MiscOperators.ActiLifeLite;
            lblGraphing.Visible = progressGraphing.Visible = false;
            // Empty stored notes show the hint instead.
            txtInclinometerNotes.Text = string.IsNullOrEmpty(agd.Notes) ? InclinometerNotesHint : agd.Notes;
            // The inclinometer view counts as present when any epoch has a nonzero position time.
            bool inclinometer = days.Any(d => d.Any(e => e.InclineOff + e.InclineLying + e.InclineSitting + e.InclineStanding > 0));
            pictureNoIncline.Visible = !inclinometer;
            inclinometerPanel.Visible = inclinometerPanel.Enabled = inclinMonthCalendar.Enabled = panelIncColors.Enabled = inclinometer;
            cmdExportInclinometerPDF.Enabled = inclinometer && !MiscOperators.ActiLifeLite;
            if (inclinometer)
            {
                // MinDate is first widened to a date long before any file's. MonthCalendar rejects
                // a MaxDate below the current MinDate, which would happen when the new file is
                // older than the last one.
                inclinMonthCalendar.MinDate = DateTime.MinValue.AddYears(1800);
                inclinMonthCalendar.MaxDate = days.Last().Key;
                inclinMonthCalendar.MinDate = days.First().Key;
                // Selects and shows the first day of the file.
                inclinMonthCalendar.SetDate(days.First().Key);
                ShowInclinometerDay(days.First().Key);
            }
            // In Lite mode the inclinometer view stays hidden behind its NotPro picture too.
            if (MiscOperators.ActiLifeLite)
                ApplyLicence();
        }

        /// <summary>The secondary series' values and running maximum (0 taken as 1), by the radio buttons; null for None.</summary>
        private double[][] GraphMisc(out double maximum)
        {
            // Steps, heart rate, lux and incline are checked in that order. None gives null values
            // with the incline maximum, which then goes unused.
            double[][] values = chkGraphSteps.Checked ? graphSteps : chkGraphHR.Checked ? graphHR : chkGraphLux.Checked ? graphLux : chkGraphIncline.Checked ? graphIncline : null;
            maximum = chkGraphSteps.Checked ? graphMaxSteps : chkGraphHR.Checked ? graphMaxHR : chkGraphLux.Checked ? graphMaxLux : graphMaxIncline;
            // A maximum of 0, e.g. a file with no steps, becomes 1 so the misc axis still has a
            // range.
            if (maximum == 0)
                maximum = 1;
            return values;
        }

        private Color GraphMiscColor()
        {
            // Any other selection falls back to the inclinometer colour.
            return chkGraphSteps.Checked ? StepsColor.BackColor : chkGraphHR.Checked ? HRColor.BackColor : chkGraphLux.Checked ? LuxColor.BackColor : InclinometerColor.BackColor;
        }

        /// <summary>One chart and date label per day in graphPanel, the previous ones removed.</summary>
        private void DrawGraphCharts()
        {
            // Every control except imgNotPro4 is removed. ToList copies them first, so the
            // collection is not changed while it is being enumerated.
            foreach (Control old in graphPanel.Controls.Cast<Control>().Where(c => c != imgNotPro4).ToList())
                graphPanel.Controls.Remove(old);
            if (graphAGD == null)
                return;
            double miscMaximum;
            double[][] misc = GraphMisc(out miscMaximum);
            MiscOperators.CutPointSet set = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex];
            graphCharts = new Chart[GraphTimeLabels.Count];
            graphLabels = new Label[GraphTimeLabels.Count];
            // Days are added from last to first, each chart before its label. With Dock Top
            // stacking, this puts the earliest day first with its label above its chart.
            for (int d = GraphTimeLabels.Count - 1; d >= 0; d--)
            {
                DateTime day = GraphTimeLabels[d][0].Date;
                var chart = new Chart { Dock = DockStyle.Top, Height = 160, Tag = day };
                foreach (string name in new[] { "act", "misc" })
                {
                    var area = new ChartArea(name);
                    // The x-axis spans exactly the calendar day, midnight to midnight, in OLE date
                    // units.
                    area.AxisX.Minimum = day.ToOADate();
                    area.AxisX.Maximum = day.AddDays(1).ToOADate();
                    area.AxisY.Minimum = 0;
                    chart.ChartAreas.Add(area);
                }
                // NaN leaves the maximum automatic until it is replaced below when equal axes are
                // off.
                chart.ChartAreas["act"].AxisY.Maximum = chkGraphEqualAxis.Checked ? (double)graphActScale.Value : double.NaN;
                // Without a fixed scale the misc maximum is the whole file's, so all days share
                // it.
                chart.ChartAreas["misc"].AxisY.Maximum = chkGraphEqualAxis2.Checked ? (double)graphMiscScale.Value : miscMaximum;
                var axes = new[] { new { Name = "Axis 1", Values = graphAxis1, On = chkGraphAxis1.Checked, Color = axis1Color.BackColor },
                                   new { Name = "Axis 2", Values = graphAxis2, On = chkGraphAxis2.Checked, Color = axis2Color.BackColor },
                                   new { Name = "Axis 3", Values = graphAxis3, On = chkGraphAxis3.Checked, Color = axis3Color.BackColor },
                                   new { Name = "VM", Values = graphVM, On = chkGraphVM.Checked, Color = vmColor.BackColor } };
                // Hidden series are still added, disabled, so ticking a box only needs a redraw.
                foreach (var axis in axes)
                    chart.Series.Add(GraphSeries(axis.Name, "act", GraphTimeLabels[d], axis.Values[d], axis.On, axis.Color));
                if (misc != null)
                    chart.Series.Add(GraphSeries("Misc", "misc", GraphTimeLabels[d], misc[d], true, GraphMiscColor()));
                if (chkGraphShowCutPoints.Checked)
                    foreach (MiscOperators.CutPoint cut in set.CutPoints.Where(c => c.Min > 0))
                    {
                        // The cut point's Min is scaled from counts per minute to counts per
                        // epoch, e.g. Min 100 with 15-second epochs gives 25.
                        double y = cut.Min * graphAGD.EpochLengthInSeconds / 60;
                        var line = new Series("Cut " + cut.Name) { ChartType = SeriesChartType.Line, ChartArea = "act", Color = CutPointColor.BackColor };
                        // The cut point's name labels the line at the start of the day.
                        line.Points.AddXY(day.ToOADate(), y).Label = cut.Name;
                        line.Points.AddXY(day.AddDays(1).ToOADate(), y);
                        chart.Series.Add(line);
                    }
                if (!chkGraphEqualAxis.Checked)
                    chart.ChartAreas["act"].AxisY.Maximum = Math.Max(1, chart.Series.Where(s => s.ChartArea == "act" && s.Enabled).SelectMany(s => s.Points).Select(p => p.YValues[0]).DefaultIfEmpty(1).Max());
                graphCharts[d] = chart;
                graphLabels[d] = new Label { Text = day.ToLongDateString(), Dock = DockStyle.Top, Height = 18 };
                graphPanel.Controls.Add(chart);
                graphPanel.Controls.Add(graphLabels[d]);
            }
            graphPanel.AutoScroll = true;
            // In Lite mode the graphs stay hidden behind their NotPro picture.
            if (MiscOperators.ActiLifeLite)
                ApplyLicence();
        }

        /// <summary>
        /// times and values come from the same day group, so they have the same length.
        /// </summary>
        private static Series GraphSeries(string name, string area, DateTime[] times, double[] values, bool enabled, Color color)
        {
            var series = new Series(name) { ChartType = SeriesChartType.Line, ChartArea = area, Enabled = enabled, Color = color };
            for (int i = 0; i < times.Length; i++)
                series.Points.AddXY(times[i].ToOADate(), values[i]);
            return series;
        }

        /// <summary>
        /// Every option, scale and checkbox handler below funnels into a full rebuild of all
        /// charts.
        /// </summary>
        private void RedrawGraphs(object sender, EventArgs e)
        {
            DrawGraphCharts();
        }

        private void chkGraphAxis1_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphAxis2_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphAxis3_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphVM_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphSteps_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphHR_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphLux_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphIncline_CheckedChanged_1(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphNone_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphEqualAxis_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphEqualAxis2_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void graphActScale_ValueChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void graphMiscScale_ValueChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }
        private void chkGraphShowCutPoints_CheckedChanged(object sender, EventArgs e) { RedrawGraphs(sender, e); }

        /// <summary>A colour button colours itself and its series or lines on every chart.</summary>
        private void PickGraphColour(Button button)
        {
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            button.BackColor = colorDialog1.Color;
            DrawGraphCharts();
            // The inclinometer charts are redrawn only when their panel is shown, so position
            // colours take effect there too.
            if (graphAGD != null && inclinometerPanel.Visible)
                ShowInclinometerDay(inclinMonthCalendar.SelectionStart.Date);
        }

        private void axis1Color_Click(object sender, EventArgs e) { PickGraphColour(axis1Color); }
        private void axis2Color_Click(object sender, EventArgs e) { PickGraphColour(axis2Color); }
        private void axis3Color_Click(object sender, EventArgs e) { PickGraphColour(axis3Color); }
        private void vmColor_Click(object sender, EventArgs e) { PickGraphColour(vmColor); }
        private void StepsColor_Click(object sender, EventArgs e) { PickGraphColour(StepsColor); }
        private void HRColor_Click(object sender, EventArgs e) { PickGraphColour(HRColor); }
        private void LuxColor_Click(object sender, EventArgs e) { PickGraphColour(LuxColor); }
        private void InclinometerColor_Click(object sender, EventArgs e) { PickGraphColour(InclinometerColor); }
        private void CutPointColor_Click(object sender, EventArgs e) { PickGraphColour(CutPointColor); }
        private void incOffColor_Click(object sender, EventArgs e) { PickGraphColour(incOffColor); }
        private void incStandingColor_Click(object sender, EventArgs e) { PickGraphColour(incStandingColor); }
        private void incLyingColor_Click(object sender, EventArgs e) { PickGraphColour(incLyingColor); }
        private void incSittingColor_Click(object sender, EventArgs e) { PickGraphColour(incSittingColor); }

        private void linkGraphFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (graphAGD != null)
                ShowFolder(Path.GetDirectoryName(graphAGD.Filename));
        }

        private void inclinMonthCalendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            if (graphAGD != null)
                ShowInclinometerDay(e.Start.Date);
        }

        /// <summary>Seconds off, standing, lying and sitting over a set of epochs.</summary>
        private static double[] Positions(IEnumerable<AGDEpoch> epochs)
        {
            // The list is made once because the four sums each enumerate it.
            var list = epochs.ToList();
            // The order here is off, standing, lying, sitting, unlike the position codes in
            // LoadGraphFile. The colour, label and swatch arrays below follow this order.
            return new double[] { list.Sum(e => e.InclineOff), list.Sum(e => e.InclineStanding), list.Sum(e => e.InclineLying), list.Sum(e => e.InclineSitting) };
        }

        private static string Duration(double seconds)
        {
            // 3725 seconds gives "01:02:05".
            return TimeSpan.FromSeconds(seconds).ToString(@"hh\:mm\:ss");
        }

        /// <summary>The day's time and percent in each position, worn and not worn, and one small chart per hour.</summary>
        private void ShowInclinometerDay(DateTime day)
        {
            // Each call re-reads the file instead of using the per-day arrays.
            List<AGDEpoch> epochs = graphAGD.ReadEpochs().Where(e => e.Time.Date == day).ToList();
            double[] seconds = Positions(epochs);
            // At least 1, so a day with no position time shows 0% instead of dividing by zero.
            double total = Math.Max(1, seconds.Sum());
            Color[] colors = { incOffColor.BackColor, incStandingColor.BackColor, incLyingColor.BackColor, incSittingColor.BackColor };
            // Writes into the first four points of the pie series the chart already holds.
            Series pie = chartInclinometerPie.Series[0];
            for (int p = 0; p < 4; p++)
            {
                pie.Points[p].YValues[0] = seconds[p];
                pie.Points[p].Color = colors[p];
            }
            chartInclinometerPie.Invalidate();
            Label[] percents = { lblOffPercent, lblStandingPercent, lblLyingPercent, lblSittingPercent }, totals = { lblIncTotalOff, lblIncTotalStanding, lblIncTotalLying, lblIncTotalSitting };
            Panel[] swatches = { panelOff, panelStanding, panelLying, panelSitting };
            for (int p = 0; p < 4; p++)
            {
                percents[p].Text = (100 * seconds[p] / total).ToString("0.0") + "%";
                totals[p].Text = Duration(seconds[p]);
                swatches[p].BackColor = colors[p];
            }
            // Worn is all time except off: off 3600 s and 10800 s in the other positions give 75%
            // worn and 25% not worn.
            labelIncWorn.Text = (100 * (total - seconds[0]) / total).ToString("0") + "%";
            labelIncNotWorn.Text = (100 * seconds[0] / total).ToString("0") + "%";
            lblWornOn.Text = "Worn On: " + day.ToLongDateString();

            // The previous day's hourly controls are removed; the arrays are null before the first
            // day is shown.
            if (inclinometerCharts != null)
                foreach (Control old in inclinometerCharts.Cast<Control>().Concat(inclinometerLabels).Concat(inclinometerHourlyData))
                    inclinometerPanel.Controls.Remove(old);
            inclinometerCharts = new Chart[24];
            inclinometerLabels = new Label[24];
            inclinometerHourlyData = new Label[24];
            // The 24 charts form a grid of 6 per row: column hour % 6 at 150 px steps, row hour /
            // 6 at 130 px steps, each 16 px below its label. Hour 13 sits at Left 160, Top top +
            // 276.
            int top = lblHourlyInclinometerGraphs.Bottom + 6;
            for (int hour = 0; hour < 24; hour++)
            {
                double[] h = Positions(epochs.Where(e => e.Time.Hour == hour));
                var chart = new Chart { Left = 10 + hour % 6 * 150, Top = top + hour / 6 * 130 + 16, Width = 80, Height = 80 };
                chart.ChartAreas.Add(new ChartArea("hour"));
                var series = new Series("Hour") { ChartType = SeriesChartType.Pie, ChartArea = "hour" };
                for (int p = 0; p < 4; p++)
                    series.Points.AddY(h[p]).Color = colors[p];
                chart.Series.Add(series);
                inclinometerCharts[hour] = chart;
                inclinometerLabels[hour] = new Label { Text = hour.ToString("00") + ":00", Left = chart.Left, Top = chart.Top - 16, Width = 140, Height = 16 };
                inclinometerHourlyData[hour] = new Label { Left = chart.Right + 2, Top = chart.Top, Width = 64, Height = 80,
                    Text = string.Join("\n", new[] { "Off", "Std", "Lie", "Sit" }.Select((n, p) => n + " " + Math.Round(h[p] / 60)) ) + "\nmin" };
                inclinometerPanel.Controls.AddRange(new Control[] { chart, inclinometerLabels[hour], inclinometerHourlyData[hour] });
            }
        }

        private void txtInclinometerNotes_Enter(object sender, EventArgs e)
        {
            // Entering the box clears the placeholder so the user types into an empty field.
            if (txtInclinometerNotes.Text == InclinometerNotesHint)
                txtInclinometerNotes.Text = "";
        }

        private void txtInclinometerNotes_Leave(object sender, EventArgs e)
        {
            // Leaving the box blank or whitespace-only puts the placeholder back.
            if (txtInclinometerNotes.Text.Trim().Length == 0)
                txtInclinometerNotes.Text = InclinometerNotesHint;
        }

        /// <summary>The notes go into the file's settings ("notes").</summary>
        private void cmdSaveNotes_Click(object sender, EventArgs e)
        {
            if (graphAGD == null)
                return;
            // The placeholder is saved as "", so it never becomes stored notes.
            AGDWriter.WriteSetting(graphAGD.Filename, "notes", txtInclinometerNotes.Text == InclinometerNotesHint ? "" : txtInclinometerNotes.Text);
        }

        private static XImage ChartImage(Control chart, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            // Undocked while drawn: a docked chart keeps its panel's width and the image would be cut off.
            DockStyle dock = chart.Dock;
            // Only Dock is restored afterwards; Width and Height stay at the requested size.
            chart.Dock = DockStyle.None;
            chart.Width = width;
            chart.Height = height;
            chart.DrawToBitmap(bitmap, new Rectangle(0, 0, width, height));
            chart.Dock = dock;
            var stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // The stream is rewound so XImage reads the PNG from its start.
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        /// <summary>The daily export (file name, each day's label and chart) or the inclinometer export (statistics, pie, hourly charts, notes).</summary>
        private void cmdExportGraphPDF_Click(object sender, EventArgs e)
        {
            if (graphAGD == null)
                return;
            using (var dialog = new SaveFileDialog { Filter = "PDF files (*.pdf)|*.pdf", FileName = Path.GetFileNameWithoutExtension(graphAGD.Filename) + ".pdf" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    WriteGraphPDF(dialog.FileName, sender != cmdExportInclinometerPDF);
        }

        private void WriteGraphPDF(string filename, bool daily)
        {
            PdfFonts.Use();
            var document = new PdfDocument();
            var font = new XFont("Sans", 10);
            PdfPage page = document.AddPage();
            XGraphics graphics = XGraphics.FromPdfPage(page);
            double y = 40;
            // Draws one text line at the current y and moves y down 16 points.
            Action<string> line = text =>
            {
                graphics.DrawString(text, font, XBrushes.Black, new XPoint(40, y));
                y += 16;
            };
            // Starts a new page when a block of the given height would reach the 30-point bottom
            // margin. On a page 842 points high, a block of 190 at y 640 moves on, since 830 ≥
            // 812.
            Action<double> room = height =>
            {
                if (y + height < page.Height.Point - 30)
                    return;
                graphics.Dispose();
                page = document.AddPage();
                graphics = XGraphics.FromPdfPage(page);
                y = 40;
            };
            line(graphAGD.Filename);
            if (daily)
                for (int d = 0; d < graphCharts.Length; d++)
                {
                    room(190);
                    line(graphLabels[d].Text);
                    // The 700×160 bitmap is drawn shrunk to 515×118, then y moves past it.
                    graphics.DrawImage(ChartImage(graphCharts[d], 700, 160), 40, y, 515, 118);
                    y += 124;
                }
            else
            {
                // The statistics come from the labels, so the export shows the day currently
                // selected in the calendar.
                line(lblWornOn.Text);
                foreach (var p in new[] { new { Name = "Off", Percent = lblOffPercent, Total = lblIncTotalOff }, new { Name = "Standing", Percent = lblStandingPercent, Total = lblIncTotalStanding },
                                          new { Name = "Lying", Percent = lblLyingPercent, Total = lblIncTotalLying }, new { Name = "Sitting", Percent = lblSittingPercent, Total = lblIncTotalSitting } })
                    line(p.Name + ": " + p.Total.Text + " (" + p.Percent.Text + ")");
                graphics.DrawImage(ChartImage(chartInclinometerPie, 220, 144), 40, y, 165, 108);
                y += 116;
                // Six hourly pies per row at 85-point steps. Room is checked at the start of each
                // row, and y moves down 72 after its sixth pie.
                for (int hour = 0; inclinometerCharts != null && hour < 24; hour++)
                {
                    if (hour % 6 == 0)
                        room(80);
                    graphics.DrawString(inclinometerLabels[hour].Text, font, XBrushes.Black, new XPoint(40 + hour % 6 * 85, y));
                    graphics.DrawImage(ChartImage(inclinometerCharts[hour], 80, 80), 40 + hour % 6 * 85, y + 4, 60, 60);
                    if (hour % 6 == 5)
                        y += 72;
                }
                room(40);
                line("Notes: " + (txtInclinometerNotes.Text == InclinometerNotesHint ? "" : txtInclinometerNotes.Text));
            }
            // The last page's graphics must be released before the document is saved.
            graphics.Dispose();
            document.Save(filename);
        }
    }
}
