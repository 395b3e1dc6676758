/*
 * Converts data files picked in open dialogs into new files written beside them, and writes
 * clinical-report PDFs. Each converting handler passes the picked files, a target suffix and a
 * FileConversions method to ConvertFiles. ConvertFiles derives each target path, runs the
 * conversion, logs and collects the expected failures, then reports everything in one message box.
 * The raw-to-epoch and reintegrate handlers first ask for numbers through AskNumber, and
 * cancelling any dialog ends the chain with no message. In Lite mode the viewer and GT3X items run
 * the displayactivation handler instead of opening their forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>The File menu's conversions, the AGD File Viewer and Tools > Generate Clinical Report.</summary>
    public partial class Main
    {
        /// <summary>The files picked to convert (none when cancelled), starting in the last data folder.</summary>
        private string[] PickFiles(string filter, bool multiple)
        {
            // The dialog starts in the folder remembered from the last successful pick.
            using (var dialog = new OpenFileDialog { Filter = filter, Multiselect = multiple, InitialDirectory = Properties.Settings.Default.LastDataDirectory })
            {
                // A cancelled dialog gives an empty array, so callers' loops and ConvertFiles then
                // do nothing.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return new string[0];
                // Only the folder of the first selected file, dialog.FileName, is remembered.
                Properties.Settings.Default.LastDataDirectory = Path.GetDirectoryName(dialog.FileName);
                return dialog.FileNames;
            }
        }

        /// <summary>Converts each file to one beside it with the new extension; failures are listed.</summary>
        private void ConvertFiles(string[] files, string extension, Action<string, string> convert)
        {
            var done = new List<string>();
            var failed = new List<string>();
            Cursor = Cursors.WaitCursor;
            foreach (string file in files)
            {
                // The target keeps the source's folder and base name with the suffix appended,
                // e.g. C:\d\a.agd with "_datatable.csv" gives C:\d\a_datatable.csv.
                string target = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + extension);
                // A target equal to its source, e.g. a.agd with ".agd", becomes a_converted.agd,
                // so the source is not written over.
                if (string.Equals(target, file, StringComparison.OrdinalIgnoreCase))
                    target = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_converted" + extension);
                // Only I/O, format, invalid-data, SQLite and access errors are caught here. Each
                // is logged and listed as "name: message", and the loop goes on to the next file.
                try
                {
                    convert(file, target);
                    done.Add(target);
                }
                catch (Exception ex) when (ex is IOException || ex is FormatException || ex is InvalidDataException || ex is System.Data.SQLite.SQLiteException || ex is UnauthorizedAccessException)
                {
                    Operators.AddErrorToLogFile(ex);
                    failed.Add(Path.GetFileName(file) + ": " + ex.Message);
                }
            }
            Cursor = Cursors.Default;
            // With no files picked, e.g. after a cancel, no message appears. Otherwise the written
            // paths and the failures share one box.
            if (files.Length > 0)
                MessageBoxActiLife.Show((done.Count > 0 ? "Written:\r\n" + string.Join("\r\n", done) : "Nothing was written.") +
                                        (failed.Count > 0 ? "\r\n\r\nNot converted:\r\n" + string.Join("\r\n", failed) : ""), "Convert", this);
        }

        /// <summary>
        /// The filter is shared by every handler that reads .agd files.
        /// </summary>
        private const string AGDFilter = "AGD files (*.agd)|*.agd";

        private void importDATFilesToAGDToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // This handler serves both the CSV and the DAT menu items, told apart by sender. Both
            // go through TextToAGD.
            string filter = sender == cSVAGDToolStripMenuItem ? "CSV files (*.csv)|*.csv" : "DAT files (*.dat)|*.dat";
            ConvertFiles(PickFiles(filter, true), ".agd", FileConversions.TextToAGD);
        }

        private void aWCAGDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertFiles(PickFiles("AWC files (*.awc)|*.awc", true), ".agd", FileConversions.AWCToAGD);
        }

        private void aWFAGDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No conversion runs for this item; only the message is shown.
            MessageBoxActiLife.Show("This program cannot read .awf files: their layout is not known here.", ".AWF -> .AGD", this);
        }

        private void ExportAGDtoDATToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertFiles(PickFiles(AGDFilter, true), ".dat", FileConversions.AGDToText);
        }

        private void exportAGDFilesToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The DAT and CSV exports use the same AGDToText call and differ only in the target
            // extension.
            ConvertFiles(PickFiles(AGDFilter, true), ".csv", FileConversions.AGDToText);
        }

        private void exportAGDFilesToDataTableCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertFiles(PickFiles(AGDFilter, true), "_datatable.csv", FileConversions.AGDToDataTable);
        }

        private void aGDMatlabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertFiles(PickFiles(AGDFilter, true), ".mat", FileConversions.AGDToMatlab);
        }

        /// <summary>Asks a number (the epoch length, the axis count) under the menu item's name; null when cancelled.</summary>
        private int? AskNumber(string title, string question, int minimum, int maximum, int value)
        {
            // The small modal dialog is built in code each time and disposed when the using block
            // ends.
            using (var form = new Form { Text = title, Size = new System.Drawing.Size(340, 130), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                // NumericUpDown keeps the value inside minimum..maximum, so the result is always
                // in range.
                var number = new NumericUpDown { Minimum = minimum, Maximum = maximum, Value = value, Left = 220, Top = 12, Width = 90 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 220, Top = 50, Width = 90 };
                form.Controls.AddRange(new Control[] { new Label { Text = question, Left = 10, Top = 14, Width = 200 }, number, ok });
                // Enter presses OK. Closing the form any other way leaves DialogResult not OK,
                // which gives null.
                form.AcceptButton = ok;
                return form.ShowDialog(this) == DialogResult.OK ? (int)number.Value : (int?)null;
            }
        }

        /// <summary>
        /// Asks for the epoch length (1–240, default from settings) and then the axes (1–3, default
        /// 3). A cancel at either step stops the conversion, e.g. walk.gt3x becomes
        /// walk_epochs.agd.
        /// </summary>
        private void RawToEpoch(string filter)
        {
            string[] files = PickFiles(filter, true);
            if (files.Length == 0)
                return;
            int? epoch = AskNumber(rawToEpochToolStripMenuItem.Text, "Epoch length (seconds):", 1, 240, Properties.Settings.Default.DownloadEpochLength);
            // The axes question is skipped when the epoch question was cancelled.
            int? axes = epoch.HasValue ? AskNumber(rawToEpochToolStripMenuItem.Text, "Axes (1 or 3):", 1, 3, 3) : null;
            if (axes.HasValue)
                ConvertFiles(files, "_epochs.agd", (raw, agd) => FileConversions.RawToAGD(raw, agd, epoch.Value, axes.Value));
        }

        private void createAGDFromRawDATToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RawToEpoch("DAT files (*.dat)|*.dat");
        }

        private void createAGDFromRawCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RawToEpoch("CSV files (*.csv)|*.csv");
        }

        private void createAGDFromRawAGDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RawToEpoch(AGDFilter);
        }

        private void createAGDFromRawGT3XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RawToEpoch("GT3X files (*.gt3x)|*.gt3x");
        }

        private void reintegrateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] files = PickFiles(AGDFilter, true);
            // The question is asked only when files were picked. With 30 entered, a.agd becomes
            // a_30sec.agd.
            int? epoch = files.Length > 0 ? AskNumber(reIntegrateToolStripMenuItem.Text, "New epoch length (seconds):", 1, 3600, 60) : null;
            if (epoch.HasValue)
                ConvertFiles(files, "_" + epoch + "sec.agd", (agd, target) => FileConversions.Reintegrate(agd, target, epoch.Value));
        }

        /// <summary>The viewer and the GT3X form open only outside Lite mode, as Main.DeviceGrid.cs's own checks do.</summary>
        private void aGDPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Lite mode sends this item to the displayactivation handler instead of opening the
            // viewer.
            if (MiscOperators.ActiLifeLite)
                displayactivationToolStripMenuItem_Click(sender, e);
            else
                foreach (string file in PickFiles(AGDFilter, false))
                    MiscOperators.OpenAGDViewerByFilename(file, Top, Left);
        }

        private void gT3XCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MiscOperators.ActiLifeLite)
                displayactivationToolStripMenuItem_Click(sender, e);
            else
                foreach (string file in PickFiles("GT3X files (*.gt3x)|*.gt3x", false))
                    new ExportGT3XPlus(file).Show();
        }

        private void clinicalReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Failures are already reported inside CreateClinicalReport, so a message appears here
            // only on success.
            foreach (string file in PickFiles(AGDFilter, false))
            {
                string pdf = CreateClinicalReport(file, false);
                if (pdf.Length > 0)
                    MessageBoxActiLife.Show("Written: " + pdf, "Clinical Report", this);
            }
        }

        /// <summary>The report's PDF, or "" on failure; silent writes it beside the .agd with no dialog.</summary>
        private string CreateClinicalReport(string filename, bool silent)
        {
            // The default target sits beside the source, e.g. a.agd gives a.pdf. The silent path
            // uses it as is.
            string pdf = Path.ChangeExtension(filename, ".pdf");
            if (!silent)
                using (var dialog = new SaveFileDialog { Filter = "PDF files (*.pdf)|*.pdf", FileName = Path.GetFileName(pdf), InitialDirectory = Path.GetDirectoryName(pdf) })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return "";
                    pdf = dialog.FileName;
                }
            try
            {
                // The report uses the cut-point set chosen by the saved settings index.
                ClinicalReport.Write(filename, pdf, MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex]);
                return pdf;
            }
            catch (Exception ex) when (ex is IOException || ex is System.Data.SQLite.SQLiteException || ex is UnauthorizedAccessException)
            {
                Operators.AddErrorToLogFile(ex);
                // The error is always logged, but the message box appears only when not silent.
                // Either way "" is returned, and callers test for it by Length.
                if (!silent)
                    MessageBoxActiLife.Show(ex.Message, "Could not create the clinical report", this);
                return "";
            }
        }
    }
}
