/*
 * Runs the Devices tab's commands. Folder paths come from the settings, with a default under
 * Documents. The initialization template is loaded from the settings as JSON, and a template file
 * (.agt) is written in that same JSON shape. Initialize, download and firmware commands act only
 * on checked units that allow interaction. Each such unit gets its own job through
 * _deviceDetection.Run, and the values shared by those jobs are read once before the loop. The
 * Options dialog writes its values back into the settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Shawshank;
using SourceGrid;

namespace ShawshankLibrary
{
    /// <summary>The Devices tab's commands: initialize, download, firmware, more info, templates, options and folders.</summary>
    public partial class Main
    {
        public static string DownloadFolder
        {
            get { return Folder(Properties.Settings.Default.DownloadFolder, "Downloads"); }
        }

        public static string CSVFolder
        {
            get { return Folder(Properties.Settings.Default.CSVFolder, "CSV"); }
        }

        /// <summary>
        /// An empty or null setting falls back to a default. For example, setting "" with name
        /// "CSV" gives MyDocuments\ActiLife\CSV, while a non-empty setting is returned as it is,
        /// without any check that it exists.
        /// </summary>
        private static string Folder(string setting, string name)
        {
            return string.IsNullOrEmpty(setting) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ActiLife", name) : setting;
        }

        /// <summary>The downloaded-file link, and the template kept in the settings.</summary>
        private void InitializeDeviceCommands()
        {
            // Each link cell in the device grid finds its unit by the clicked row: the row's Tag
            // holds the Device, and that unit's _downloadFilename is what gets opened.
            linkClickEvent = new SourceGrid.Cells.Controllers.Button();
            linkClickEvent.Executed += (sender, e) => OpenDownloadedFile(((Device)gridDevices.Rows[((CellContext)sender).Position.Row].Tag)._downloadFilename);
            string template = Properties.Settings.Default.InitializationTemplate;
            if (!string.IsNullOrEmpty(template))
            {
                // Template JSON that cannot be read is only logged. currentTemplate is then left
                // as it was, and the template label still gets refreshed below.
                try
                {
                    MiscOperators.currentTemplate = JsonConvert.DeserializeObject<InitializeTemplate>(template);
                }
                catch (JsonException ex)
                {
                    Operators.AddErrorToLogFile(ex);
                }
            }
            SetTemplateText();
        }

        private void OpenDownloadedFile(string filename)
        {
            // The extension is compared in lower case, so ".AGD" also opens the viewer; any other
            // extension goes to the export window.
            if (Path.GetExtension(filename).ToLower() == ".agd")
                MiscOperators.OpenAGDViewerByFilename(filename, Top, Left);
            else
                new ExportGT3XPlus(filename).Show();
        }

        /// <summary>"Template: name (Updated: date)" while a template is loaded.</summary>
        private void SetTemplateText()
        {
            InitializeTemplate template = MiscOperators.currentTemplate;
            // The template panel and the remove menu item are shown and enabled only while a
            // template is loaded.
            panelTemplateDisplay.Visible = removeTemplateToolStripMenuItem.Enabled = template != null;
            lblTemplate.Text = template == null ? "" : "Template: " + template.name + " (Updated: " + template.updated.ToShortDateString() + ")";
        }

        private void linkChangeTemplate_LinkClicked(object sender, EventArgs e)
        {
            // The chosen .agt path is only handed to Operators.PipeFilename; nothing here reads or
            // applies the file.
            using (var dialog = new OpenFileDialog { Filter = "Templates (*.agt)|*.agt", InitialDirectory = Properties.Settings.Default.LastDataDirectory })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Operators.PipeFilename = dialog.FileName;
        }

        private void removeTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The template is cleared both in memory and in the saved setting, so the next run
            // does not load it again from InitializationTemplate.
            MiscOperators.currentTemplate = null;
            Properties.Settings.Default.InitializationTemplate = "";
            Properties.Settings.Default.Save();
            SetTemplateText();
        }

        private void templateEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var editor = new InitializeDevicesNames(CheckedDevices(), MiscOperators.currentTemplate, true))
            {
                if (editor.ShowDialog(this) != DialogResult.OK)
                    return;
                using (var dialog = new SaveFileDialog { Filter = "Templates (*.agt)|*.agt", InitialDirectory = Properties.Settings.Default.LastDataDirectory })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        File.WriteAllText(dialog.FileName, JsonConvert.SerializeObject(TemplateFrom(editor, Path.GetFileNameWithoutExtension(dialog.FileName))));
            }
        }

        public static InitializeTemplate TemplateFrom(InitializeDevicesNames dialog, string name)
        {
            // updated is stamped with local DateTime.Now, and SetTemplateText shows it as a short
            // date.
            return new InitializeTemplate
            {
                name = name, updated = DateTime.Now, startDateTime = dialog.Start, stopDateTime = dialog.Stop,
                sampleRate = dialog.SampleRate, subjectNames = dialog.SubjectNames
            };
        }

        private void toolStripInit_Click(object sender, EventArgs e)
        {
            // Blacklisted units have AllowInteraction set to false, so they never reach the dialog
            // or get initialized.
            List<Device> devices = CheckedDevices().Where(d => d.AllowInteraction).ToList();
            using (var dialog = new InitializeDevicesNames(devices, MiscOperators.currentTemplate))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                List<string> names = dialog.SubjectNames;
                // Subject names are matched to units by position, so SubjectNames needs at least
                // one entry per unit, in the same order as devices.
                for (int i = 0; i < devices.Count; i++)
                {
                    Device device = devices[i];
                    // device and name are declared inside the loop, so each queued job captures
                    // its own unit and subject name rather than the last ones.
                    string name = names[i];
                    device.Status = "Initializing...";
                    device.UpdateDeviceGrid = true;
                    _deviceDetection.Run(device, () => device.Initialize(dialog.Start, dialog.Stop, dialog.SampleRate, name));
                }
            }
        }

        private void toolStripDownload_Click(object sender, EventArgs e)
        {
            string folder = DownloadFolder;
            // The axes and epoch settings are read once, so every unit in this run downloads with
            // the same values even if the settings change while the jobs run.
            int axes = Properties.Settings.Default.GT3XPlusDownloadAxis, epoch = Properties.Settings.Default.DownloadEpochLength;
            foreach (Device device in CheckedDevices().Where(d => d.AllowInteraction))
            {
                // A copy is made per pass so that each lambda handed to Run keeps its own unit.
                Device d = device;
                _deviceDetection.Run(d, () => d.Download(folder, axes, epoch));
            }
        }

        private void updateFirmwareFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Firmware (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (Device device in CheckedDevices().Where(d => d.AllowInteraction))
                {
                    Device d = device;
                    _deviceDetection.Run(d, () => d.UpdateFirmware(dialog.FileName));
                }
            }
        }

        /// <summary>The row's unit and every value it answers.</summary>
        private void btnMoreInfo_Click(object sender, EventArgs e)
        {
            // The sender is the grid cell's context, and its row's Tag is the Device shown on that
            // row.
            var device = (Device)gridDevices.Rows[((CellContext)sender).Position.Row].Tag;
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Value", "Value");
            grid.Rows.Add("Status", device.Status);
            grid.Rows.Add("Blacklisted", device.BlackListed ? device.BlackListedReason : "No");
            // If reading the parameters throws an IOException, the rows already added stay in the
            // grid and the message is added as an "Error" row.
            try
            {
                foreach (var value in device.ReadAllParameters())
                    grid.Rows.Add(value.Key, value.Value);
            }
            catch (IOException ex)
            {
                grid.Rows.Add("Error", ex.Message);
            }
            using (var form = new Form { Text = "Device " + device.SerialNumber, Size = new Size(440, 520), StartPosition = FormStartPosition.CenterParent })
            {
                form.Controls.Add(grid);
                form.ShowDialog(this);
            }
        }

        /// <summary>Edit > Options: the download and CSV folders, units and the download's .agd.</summary>
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var settings = Properties.Settings.Default;
            using (var form = new Form { Text = "Options", Size = new Size(480, 260), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                // The boxes show the resolved folders, so pressing OK stores the default path into
                // a setting that was empty.
                var download = new TextBox { Text = DownloadFolder };
                var csv = new TextBox { Text = CSVFolder };
                var english = new CheckBox { Text = "English units (lbs)", Checked = settings.EnglishUnits };
                // Stored values are clamped into each control's range first, because a
                // NumericUpDown throws when Value is set outside Minimum..Maximum. For example, an
                // epoch setting of 0 shows as 1.
                var axes = new NumericUpDown { Minimum = 0, Maximum = 3, Value = Math.Max(0, Math.Min(3, settings.GT3XPlusDownloadAxis)) };
                var epoch = new NumericUpDown { Minimum = 1, Maximum = 240, Value = Math.Max(1, Math.Min(240, settings.DownloadEpochLength)) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var rows = new[]
                {
                    new Control[] { new Label { Text = "Download folder:" }, download }, new Control[] { new Label { Text = "CSV folder:" }, csv },
                    new Control[] { new Label { Text = "Download .agd axes (0: none):" }, axes }, new Control[] { new Label { Text = "Download .agd epoch (s):" }, epoch },
                    new Control[] { english, ok }
                };
                // Rows are laid out 34 px apart. For row 4 the label box sits at y 148 and the OK
                // button is 90 px wide instead of 250.
                for (int r = 0; r < rows.Length; r++)
                {
                    rows[r][0].SetBounds(10, 12 + 34 * r, 190, 24);
                    rows[r][1].SetBounds(205, 10 + 34 * r, r == 4 ? 90 : 250, 24);
                    form.Controls.AddRange(rows[r]);
                }
                form.AcceptButton = ok;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                settings.DownloadFolder = download.Text;
                settings.CSVFolder = csv.Text;
                settings.EnglishUnits = english.Checked;
                settings.GT3XPlusDownloadAxis = (int)axes.Value;
                settings.DownloadEpochLength = (int)epoch.Value;
                settings.Save();
            }
        }

        private void ShowFolder(string folder)
        {
            // The folder is created first, so the shell has something to open even before any
            // download or export.
            Directory.CreateDirectory(folder);
            try
            {
                Process.Start(folder);
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
                // If the shell cannot open the folder, its path is shown in a message box instead.
                MessageBoxActiLife.Show(folder, "Folder", this);
            }
        }

        private void showDownloadFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolder(DownloadFolder);
        }

        private void showCSVFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolder(CSVFolder);
        }
    }
}
