/*
 * Builds the PLM Analysis tab by hand and runs the analysis. Each leg's file is checked when it is
 * picked and fills in the patient fields and the default bed times. Sleep periods are checked
 * against the chosen recordings and kept in sleepTimes, in step with the list box. Analyze is
 * static and does the work from plain values, reading each leg once and analysing every sleep
 * period. RunAnalysis only gathers the controls, shows a summary and keeps the model for
 * SaveReport.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shawshank;
using ShawshankLibrary.Models;
using ShawshankLibrary.PLM;

namespace ShawshankLibrary.Controls
{
    /// <summary>The PLM Analysis tab: the legs' .agd files, the patient, the sleep periods, Analyze and Save Report.</summary>
    public class PLMControl : UserControl
    {
        /// <summary>
        /// Index 0 is the left leg and index 1 the right; an empty box means that leg is not used.
        /// </summary>
        private readonly TextBox[] legFiles = { new TextBox { ReadOnly = true }, new TextBox { ReadOnly = true } };
        private readonly ComboBox axis = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox patient = new TextBox();
        private readonly ComboBox gender = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker dob = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly TextBox notes = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly DateTimePicker inBed = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", ShowUpDown = true };
        private readonly DateTimePicker outBed = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", ShowUpDown = true };
        private readonly ListBox periods = new ListBox();
        private readonly Label summary = new Label();
        /// <summary>
        /// Kept parallel to the items of periods: index i of one list is index i of the other.
        /// </summary>
        private readonly List<SleepTime> sleepTimes = new List<SleepTime>();
        /// <summary>
        /// Set by a successful RunAnalysis and read by SaveReport; an analysis that throws keeps
        /// the previous model.
        /// </summary>
        private PLMModel model;

        public PLMControl()
        {
            // The combos list the enums' names, so the casts between index and Axis or Gender rely
            // on the values running from 0 in declaration order.
            axis.Items.AddRange(Enum.GetNames(typeof(Axis)));
            axis.SelectedIndex = 0;
            gender.Items.AddRange(Enum.GetNames(typeof(Gender)));
            gender.SelectedIndex = 0;
            dob.Value = new DateTime(1970, 1, 1);
            string[] legs = { "Left leg .agd:", "Right leg .agd:" };
            for (int i = 0; i < 2; i++)
            {
                // Each pass takes its own copy, because the for variable is shared by all the
                // lambdas and would be 2 by the time any button is clicked.
                int leg = i;
                var browse = new Button { Text = "Browse..." };
                browse.Click += (s, e) => PickLeg(leg);
                Place(new Label { Text = legs[i] }, 10, 12 + 32 * i, 110);
                Place(legFiles[i], 125, 10 + 32 * i, 330);
                Place(browse, 460, 9 + 32 * i, 90, 26);
            }
            Place(new Label { Text = "Axis:" }, 10, 78, 110);
            Place(axis, 125, 76, 120);
            Place(new Label { Text = "Patient:" }, 10, 110, 110);
            Place(patient, 125, 108, 200);
            Place(new Label { Text = "Gender:" }, 10, 142, 110);
            Place(gender, 125, 140, 120);
            Place(new Label { Text = "Date of birth:" }, 10, 174, 110);
            Place(dob, 125, 172, 120);
            Place(new Label { Text = "Notes:" }, 10, 206, 110);
            Place(notes, 125, 204, 330, 70);

            var add = new Button { Text = "Add" };
            add.Click += (s, e) => AddPeriod();
            var remove = new Button { Text = "Remove" };
            remove.Click += (s, e) =>
            {
                if (periods.SelectedIndex < 0)
                    return;
                // sleepTimes is removed from first, while SelectedIndex still names the item,
                // because removing from the list box moves the selection.
                sleepTimes.RemoveAt(periods.SelectedIndex);
                periods.Items.RemoveAt(periods.SelectedIndex);
            };
            Place(new Label { Text = "In bed:" }, 580, 12, 70);
            Place(inBed, 650, 10, 160);
            Place(new Label { Text = "Out of bed:" }, 580, 44, 70);
            Place(outBed, 650, 42, 160);
            Place(add, 820, 9, 80, 26);
            Place(remove, 820, 41, 80, 26);
            Place(periods, 580, 76, 320, 198);

            var analyze = new Button { Text = "Analyze" };
            analyze.Click += (s, e) => RunAnalysis();
            var save = new Button { Text = "Save Report..." };
            save.Click += (s, e) => SaveReport();
            Place(analyze, 10, 290, 110, 28);
            Place(save, 130, 290, 130, 28);
            Place(summary, 10, 330, 890, 240);
        }

        /// <summary>
        /// The height defaults to one text line; every control goes straight onto this tab.
        /// </summary>
        private void Place(Control control, int x, int y, int width, int height = 24)
        {
            control.SetBounds(x, y, width, height);
            Controls.Add(control);
        }

        /// <summary>A leg's .agd: valid and of 1-second epochs; the patient is filled from it.</summary>
        private void PickLeg(int leg)
        {
            using (var dialog = new OpenFileDialog { Filter = "AGD files (*.agd)|*.agd", InitialDirectory = Properties.Settings.Default.LastDataDirectory })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                var agd = new AGDdata(dialog.FileName);
                string problem = Problem(agd);
                if (problem != null)
                {
                    MessageBoxActiLife.Show(problem, "PLM Analysis", this);
                    return;
                }
                legFiles[leg].Text = dialog.FileName;
                // The patient name and gender are filled only while they are still blank or at the
                // first gender, so a second leg does not overwrite them; the bed times are reset
                // to each picked file.
                if (patient.Text.Length == 0)
                    patient.Text = agd.SubjectName;
                if (gender.SelectedIndex == 0)
                    gender.SelectedIndex = (int)agd.Gender;
                inBed.Value = agd.FirstEpoch;
                // This is one second past the start of the last 1-second epoch, so the default
                // period covers that epoch: a last epoch at 06:59:59 gives 07:00:00.
                outBed.Value = agd.LastEpoch.AddSeconds(1);
            }
        }

        /// <summary>
        /// Returns the reason a file cannot be used, or null when it can: a file must be valid and
        /// have 1-second epochs.
        /// </summary>
        private static string Problem(AGDdata agd)
        {
            if (!agd.ValidFile)
                return Path.GetFileName(agd.Filename) + " is not a valid .agd file.";
            if (agd.EpochLengthInSeconds != 1)
                return Path.GetFileName(agd.Filename) + " has " + agd.EpochLengthInSeconds + "-second epochs; PLM analysis needs 1-second epochs.";
            return null;
        }

        private void AddPeriod()
        {
            // Reopens each chosen leg. The period must fit inside every chosen recording, with the
            // same one-second end allowance PickLeg gives.
            var files = legFiles.Where(f => f.Text.Length > 0).Select(f => new AGDdata(f.Text)).ToList();
            if (outBed.Value <= inBed.Value || files.Count == 0 || files.Any(f => inBed.Value < f.FirstEpoch || outBed.Value > f.LastEpoch.AddSeconds(1)))
            {
                MessageBoxActiLife.Show("A sleep period must lie inside the recording, with out of bed after in bed.", "PLM Analysis", this);
                return;
            }
            sleepTimes.Add(new SleepTime { InBedTime = inBed.Value, OutBedTime = outBed.Value });
            periods.Items.Add(inBed.Value.ToString("g") + " - " + outBed.Value.ToString("g"));
        }

        /// <summary>Each leg's periodic limb movements in each period, joined in a PLMModel; a missing leg is an empty list.</summary>
        public static PLMModel Analyze(string leftFile, string rightFile, Axis axis, string patient, Gender gender, string notes, DateTime dob, List<SleepTime> sleepTimes)
        {
            // An empty path gives null for that leg. Every failure here is an
            // InvalidDataException, which RunAnalysis turns into a message.
            var agds = new[] { leftFile, rightFile }.Select(f => string.IsNullOrEmpty(f) ? null : new AGDdata(f)).ToArray();
            if (agds.All(a => a == null) || sleepTimes.Count == 0)
                throw new InvalidDataException("Choose at least one leg's file and one sleep period.");
            string problem = agds.Where(a => a != null).Select(Problem).FirstOrDefault(p => p != null);
            if (problem != null)
                throw new InvalidDataException(problem);
            // Gives one stats list per leg, with one entry per sleep period in sleepTimes' order;
            // each leg's epochs are read once for all periods.
            var stats = agds.Select(a =>
            {
                if (a == null)
                    return new List<PLMSleepPeriodStats>();
                List<AGDEpoch> epochs = a.ReadEpochs();
                return sleepTimes.Select(t => PLMSleepPeriodStats.Analyze(epochs, axis, t)).ToList();
            }).ToArray();
            return new PLMModel(agds[0], agds[1], stats[0], stats[1], patient, gender, notes, dob, sleepTimes);
        }

        private void RunAnalysis()
        {
            try
            {
                // sleepTimes is copied, so removing a period later does not change the analysed
                // model.
                model = Analyze(legFiles[0].Text, legFiles[1].Text, (Axis)axis.SelectedIndex, patient.Text, (Gender)gender.SelectedIndex, notes.Text, dob.Value, sleepTimes.ToList());
            }
            catch (InvalidDataException e)
            {
                MessageBoxActiLife.Show(e.Message, "PLM Analysis", this);
                return;
            }
            // The summary gives the patient's totals and, for each period, the both-limbs figures.
            summary.Text = "Patient: " + model.PatientName + " (age " + model.Age + ")   PLM movements: " + model.TotalPLMMovements +
                           "   Average PLM per hour: " + model.AveragePLMI.ToString("0.##") + "\r\n" +
                           string.Join("\r\n", model.SleepPeriods.Select(p => p.AnalysisStart.ToString("g") + " - " + p.AnalysisEnd.ToString("g") + ": " +
                               "PLM/h " + p.BothLimbs.PLMPerHour.ToString("0.##") + ", bouts " + p.BothLimbs.NumberOfPLMBouts + ", minutes " + p.BothLimbs.MinutesOfPLM.ToString("0.#")));
        }

        /// <summary>Mono's WebBrowser does not render, so the HTML is written and opened with the system's viewer.</summary>
        private void SaveReport()
        {
            // Nothing is written until an analysis has succeeded.
            if (model == null)
            {
                MessageBoxActiLife.Show("Analyze first.", "PLM Analysis", this);
                return;
            }
            using (var dialog = new SaveFileDialog { Filter = "HTML files (*.html)|*.html", FileName = "PLM Report.html" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file is written before opening is tried, so on a platform with no viewer the
                // report is still kept and the user is told where it went.
                File.WriteAllText(dialog.FileName, model.GenerateHTMLReport());
                try
                {
                    Process.Start(dialog.FileName);
                }
                catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is InvalidOperationException)
                {
                    MessageBoxActiLife.Show("Written: " + dialog.FileName, "PLM Analysis", this);
                }
            }
        }
    }
}
