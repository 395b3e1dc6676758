/*
 * Sets layout, text and event handlers for the sleep menu items, template panel, main tabs, device
 * toolstrip and wear-time screening controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using OfficeOpenXml;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace ShawshankLibrary
{
    public partial class Main : Form
    {
        /// <summary>
        /// groupNew1 and groupBoxWearTimeCriteria get identical bounds, and both "Change Wear Time
        /// Validation Algorithm" links call linkChangeWTVNew_LinkClicked.
        /// </summary>
        private void InitializeComponentPart2()
        {

            this.adjustInBedTime.Click += new System.EventHandler(this.adjustInBedTime_Click);
            // 
            // adjustOutBedTime
            // 
            this.adjustOutBedTime.Name = "adjustOutBedTime";
            this.adjustOutBedTime.Size = new System.Drawing.Size(279, 22);
            this.adjustOutBedTime.Text = "Adjust Out Bed Time";
            this.adjustOutBedTime.Click += new System.EventHandler(this.adjustOutBedTime_Click);
            // 
            // finishedEnteringBedTimes
            // 
            this.finishedEnteringBedTimes.Name = "finishedEnteringBedTimes";
            this.finishedEnteringBedTimes.Size = new System.Drawing.Size(279, 22);
            this.finishedEnteringBedTimes.Text = "Finished Entering Bed Times";
            this.finishedEnteringBedTimes.Click += new System.EventHandler(this.finishedEnteringBedTimes_Click);
            // 
            // deleteCurrentSleepPeriod
            // 
            this.deleteCurrentSleepPeriod.Name = "deleteCurrentSleepPeriod";
            this.deleteCurrentSleepPeriod.Size = new System.Drawing.Size(279, 22);
            this.deleteCurrentSleepPeriod.Text = "Delete Current Sleep Period";
            this.deleteCurrentSleepPeriod.Click += new System.EventHandler(this.deleteCurrentSleepPeriod_Click);
            // 
            // cancelSleepMenu
            // 
            this.cancelSleepMenu.Name = "cancelSleepMenu";
            this.cancelSleepMenu.Size = new System.Drawing.Size(279, 22);
            this.cancelSleepMenu.Text = "Cancel";
            this.cancelSleepMenu.Visible = false;
            this.cancelSleepMenu.Click += new System.EventHandler(this.cancelSleepMenu_Click);
            // 
            // panelTemplateDisplay
            // 
            this.panelTemplateDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTemplateDisplay.Controls.Add(this.pictureHelpTemplate);
            this.panelTemplateDisplay.Controls.Add(this.lblTemplate);
            this.panelTemplateDisplay.ForeColor = Color.FromArgb(0xe2, 0xe2, 0xe1);
            this.panelTemplateDisplay.Location = new System.Drawing.Point(594, 0);
            this.panelTemplateDisplay.Name = "panelTemplateDisplay";
            this.panelTemplateDisplay.Size = new System.Drawing.Size(387, 30);
            this.panelTemplateDisplay.TabIndex = 6;
            this.panelTemplateDisplay.Visible = false;
            // 
            // pictureHelpTemplate
            // 
            this.pictureHelpTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureHelpTemplate.Image = global::ShawshankLibrary.Properties.Resources.help_16px;
            this.pictureHelpTemplate.Location = new System.Drawing.Point(368, 4);
            this.pictureHelpTemplate.Name = "pictureHelpTemplate";
            this.pictureHelpTemplate.Size = new System.Drawing.Size(16, 16);
            this.pictureHelpTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureHelpTemplate.TabIndex = 56;
            this.pictureHelpTemplate.TabStop = false;
            this.pictureHelpTemplate.MouseLeave += new System.EventHandler(this.pictureBox3_MouseLeave);
            this.pictureHelpTemplate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseMove);
            // 
            // lblTemplate
            // 
            this.lblTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplate.AutoEllipsis = true;
            this.lblTemplate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemplate.ForeColor = Color.FromArgb(0xe2, 0xe2, 0xe1);
            this.lblTemplate.Location = new System.Drawing.Point(3, 4);
            this.lblTemplate.Name = "lblTemplateName";
            this.lblTemplate.Size = new System.Drawing.Size(359, 18);
            this.lblTemplate.TabIndex = 31;
            this.lblTemplate.Text = "Template: SubjectName (Updated: 2/12/2012)";
            this.lblTemplate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // contextMenuStripAddWTV
            // 
            this.contextMenuStripAddWTV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFilesToolStripMenuItem,
            this.addDirectoryToolStripMenuItem});
            this.contextMenuStripAddWTV.Name = "contextMenuStripAddWTV";
            this.contextMenuStripAddWTV.Size = new System.Drawing.Size(148, 48);
            // 
            // addFilesToolStripMenuItem
            // 
            this.addFilesToolStripMenuItem.Name = "addFilesToolStripMenuItem";
            this.addFilesToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.addFilesToolStripMenuItem.Text = "Add File(s)";
            this.addFilesToolStripMenuItem.Click += new System.EventHandler(this.addFilesToolStripMenuItem_Click);
            // 
            // addDirectoryToolStripMenuItem
            // 
            this.addDirectoryToolStripMenuItem.Name = "addDirectoryToolStripMenuItem";
            this.addDirectoryToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.addDirectoryToolStripMenuItem.Text = "Add Directory";
            this.addDirectoryToolStripMenuItem.Click += new System.EventHandler(this.addDirectoryToolStripMenuItem_Click);
            // 
            // tipWhatsThis
            // 
            this.tipWhatsThis.AutoPopDelay = 30000;
            this.tipWhatsThis.InitialDelay = 500;
            this.tipWhatsThis.ReshowDelay = 100;
            this.tipWhatsThis.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.tipWhatsThis.ToolTipTitle = "What\'s This?";
            // 
            // cmdAutoScoreSleep
            // 
            this.cmdAutoScoreSleep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAutoScoreSleep.AutoSize = true;
            this.cmdAutoScoreSleep.Enabled = false;
            this.cmdAutoScoreSleep.Location = new System.Drawing.Point(594, 8);
            this.cmdAutoScoreSleep.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdAutoScoreSleep.Name = "cmdAutoScoreSleep";
            this.cmdAutoScoreSleep.Size = new System.Drawing.Size(90, 26);
            this.cmdAutoScoreSleep.TabIndex = 62;
            this.cmdAutoScoreSleep.Text = "Auto Score";
            this.tipWhatsThis.SetToolTip(this.cmdAutoScoreSleep, "Auto Scoring will attempt to automatically detect sleep periods in the provided d" +
        "atasets and add them for you.");
            this.cmdAutoScoreSleep.UseVisualStyleBackColor = true;
            this.cmdAutoScoreSleep.Click += new System.EventHandler(this.cmdAutoScoreSleep_Click);
            // 
            // pictureCustomSleepAlgorithmHelp
            // 
            this.pictureCustomSleepAlgorithmHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureCustomSleepAlgorithmHelp.Image = global::ShawshankLibrary.Properties.Resources.help_16px;
            this.pictureCustomSleepAlgorithmHelp.Location = new System.Drawing.Point(242, 5);
            this.pictureCustomSleepAlgorithmHelp.Name = "pictureCustomSleepAlgorithmHelp";
            this.pictureCustomSleepAlgorithmHelp.Size = new System.Drawing.Size(16, 16);
            this.pictureCustomSleepAlgorithmHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureCustomSleepAlgorithmHelp.TabIndex = 57;
            this.pictureCustomSleepAlgorithmHelp.TabStop = false;
            this.tipWhatsThis.SetToolTip(this.pictureCustomSleepAlgorithmHelp, "Please select an ActiSleep file or upgrade your account to use custom sleep scor" +
        "ing algorithms");
            this.pictureCustomSleepAlgorithmHelp.Visible = false;
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tabDevices);
            this.tabMain.Controls.Add(this.tabWearTimeValidation);
            this.tabMain.Controls.Add(this.tabDataScoring2);
            this.tabMain.Controls.Add(this.tabSleepScoring);
            this.tabMain.Controls.Add(this.tabPLM);
            this.tabMain.Controls.Add(this.tabGraphs);
            this.tabMain.Controls.Add(this.tabDataComparison);
            this.tabMain.Controls.Add(this.tabDataVault);
            this.tabMain.DisplayStyle = System.Windows.Forms.TabStyle.VS2008;
            this.tabMain.DisplayStyleProvider.FocusTrack = false;
            this.tabMain.DisplayStyleProvider.HotTrack = true;
            this.tabMain.DisplayStyleProvider.ImageAlign = ContentAlignment.MiddleLeft;
            this.tabMain.DisplayStyleProvider.Opacity = 1F;
            this.tabMain.DisplayStyleProvider.Overlap = 0;
            this.tabMain.DisplayStyleProvider.Radius = 3;
            this.tabMain.DisplayStyleProvider.ShowTabCloser = false;
            this.tabMain.DisplayStyleProvider.TextBold = true;
            this.tabMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabMain.HotTrack = true;
            this.tabMain.Location = new System.Drawing.Point(9, 29);
            this.tabMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(972, 625);
            this.tabMain.TabIndex = 1;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tabDevices
            // 
            this.tabDevices.Controls.Add(this.gridDevices);
            this.tabDevices.Controls.Add(this.toolStripDevices);
            this.tabDevices.Location = new System.Drawing.Point(4, 25);
            this.tabDevices.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabDevices.Name = "tabDevices";
            this.tabDevices.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabDevices.Size = new System.Drawing.Size(964, 596);
            this.tabDevices.TabIndex = 0;
            this.tabDevices.Text = "Devices";
            this.tabDevices.UseVisualStyleBackColor = true;
            // 
            // gridDevices
            // 
            this.gridDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDevices.AutoStretchColumnsToFitWidth = true;
            this.gridDevices.Controls.Add(this.pictureBox1);
            this.gridDevices.EnableSort = false;
            this.gridDevices.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDevices.Location = new System.Drawing.Point(6, 68);
            this.gridDevices.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridDevices.Name = "gridDevices";
            this.gridDevices.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.gridDevices.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridDevices.Size = new System.Drawing.Size(952, 520);
            this.gridDevices.TabIndex = 0;
            this.gridDevices.TabStop = true;
            this.gridDevices.ToolTipText = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::ShawshankLibrary.Properties.Resources.ActiLife6_PlugIn_Img;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(952, 520);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // toolStripDevices
            // 
            this.toolStripDevices.AutoSize = false;
            this.toolStripDevices.BackColor = Color.Transparent;
            this.toolStripDevices.Enabled = false;
            this.toolStripDevices.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDevices.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripDevices.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripInit,
            this.toolStripDownload,
            this.toolStripRefresh,
            this.toolStripRefreshAll,
            this.toolStripIdentify});
            this.toolStripDevices.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripDevices.Location = new System.Drawing.Point(3, 4);
            this.toolStripDevices.Name = "toolStripDevices";
            this.toolStripDevices.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripDevices.Size = new System.Drawing.Size(958, 42);
            this.toolStripDevices.TabIndex = 1;
            this.toolStripDevices.Text = "toolStrip1";
            // 
            // toolStripInit
            // 
            this.toolStripInit.Enabled = false;
            this.toolStripInit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripInit.Image = global::ShawshankLibrary.Properties.Resources.control_play_blue;
            this.toolStripInit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripInit.ImageTransparentColor = Color.Magenta;
            this.toolStripInit.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripInit.Name = "toolStripInit";
            this.toolStripInit.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripInit.Size = new System.Drawing.Size(122, 36);
            this.toolStripInit.Text = "Initialize";
            this.toolStripInit.ToolTipText = "Initializes selected devices to prepare them for data recording.";
            this.toolStripInit.Click += new System.EventHandler(this.toolStripInit_Click);
            // 
            // toolStripDownload
            // 
            this.toolStripDownload.Enabled = false;
            this.toolStripDownload.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDownload.Image = global::ShawshankLibrary.Properties.Resources.box_down;
            this.toolStripDownload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDownload.ImageTransparentColor = Color.Magenta;
            this.toolStripDownload.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripDownload.Name = "toolStripDownload";
            this.toolStripDownload.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripDownload.Size = new System.Drawing.Size(128, 36);
            this.toolStripDownload.Text = "Download";
            this.toolStripDownload.ToolTipText = "Downloads recorded data from the selected devices.";
            this.toolStripDownload.Click += new System.EventHandler(this.toolStripDownload_Click);
            // 
            // toolStripRefresh
            // 
            this.toolStripRefresh.Enabled = false;
            this.toolStripRefresh.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripRefresh.Image = global::ShawshankLibrary.Properties.Resources.arrow_refresh_small;
            this.toolStripRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripRefresh.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripRefresh.Name = "toolStripRefresh";
            this.toolStripRefresh.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripRefresh.Size = new System.Drawing.Size(113, 36);
            this.toolStripRefresh.Text = "Refresh";
            this.toolStripRefresh.ToolTipText = "Refreshes the status of the selected devices.";
            this.toolStripRefresh.Click += new System.EventHandler(this.toolStripRefresh_Click);
            // 
            // toolStripRefreshAll
            // 
            this.toolStripRefreshAll.Enabled = false;
            this.toolStripRefreshAll.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripRefreshAll.Image = global::ShawshankLibrary.Properties.Resources.arrow_refresh;
            this.toolStripRefreshAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripRefreshAll.ImageTransparentColor = Color.Magenta;
            this.toolStripRefreshAll.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripRefreshAll.Name = "toolStripRefreshAll";
            this.toolStripRefreshAll.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripRefreshAll.Size = new System.Drawing.Size(137, 36);
            this.toolStripRefreshAll.Text = "Refresh All";
            this.toolStripRefreshAll.ToolTipText = "Refreshes the status of all connected devices.";
            this.toolStripRefreshAll.Click += new System.EventHandler(this.toolStripRefreshAll_Click);
            // 
            // toolStripIdentify
            // 
            this.toolStripIdentify.Enabled = false;
            this.toolStripIdentify.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripIdentify.Image = global::ShawshankLibrary.Properties.Resources.flashlight_shine;
            this.toolStripIdentify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripIdentify.ImageTransparentColor = Color.Magenta;
            this.toolStripIdentify.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolStripIdentify.Name = "toolStripIdentify";
            this.toolStripIdentify.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripIdentify.Size = new System.Drawing.Size(114, 36);
            this.toolStripIdentify.Text = "Identify";
            this.toolStripIdentify.ToolTipText = "Identifies all selected devices by blinking the devices LED.";
            this.toolStripIdentify.Click += new System.EventHandler(this.toolStripIdentify_Click);
            // 
            // tabWearTimeValidation
            // 
            this.tabWearTimeValidation.Controls.Add(this.imgNotPro1);
            this.tabWearTimeValidation.Controls.Add(this.panelWearTime);
            this.tabWearTimeValidation.Location = new System.Drawing.Point(4, 25);
            this.tabWearTimeValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWearTimeValidation.Name = "tabWearTimeValidation";
            this.tabWearTimeValidation.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWearTimeValidation.Size = new System.Drawing.Size(964, 596);
            this.tabWearTimeValidation.TabIndex = 1;
            this.tabWearTimeValidation.Text = "Wear Time Validation";
            this.tabWearTimeValidation.UseVisualStyleBackColor = true;
            // 
            // imgNotPro1
            // 
            this.imgNotPro1.Image = global::ShawshankLibrary.Properties.Resources.ActiLife6_NotPro_Msg;
            this.imgNotPro1.Location = new System.Drawing.Point(216, 100);
            this.imgNotPro1.Name = "imgNotPro1";
            this.imgNotPro1.Size = new System.Drawing.Size(470, 127);
            this.imgNotPro1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgNotPro1.TabIndex = 4;
            this.imgNotPro1.TabStop = false;
            this.imgNotPro1.Visible = false;
            this.imgNotPro1.Click += new System.EventHandler(this.imgNotPro1_Click);
            this.imgNotPro1.MouseLeave += new System.EventHandler(this.imgNotPro_MouseLeave);
            this.imgNotPro1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imgNotPro_MouseMove);
            // 
            // panelWearTime
            // 
            this.panelWearTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelWearTime.Controls.Add(this.panelWearTimeButtons);
            this.panelWearTime.Controls.Add(this.cmdWearTimeValidationResults);
            this.panelWearTime.Controls.Add(this.cmdRemoveDatasetFromWearTimeValidation);
            this.panelWearTime.Controls.Add(this.cmdAddDirectoryToWearTimeValidation);
            this.panelWearTime.Controls.Add(this.cmdAddDataSetToWearTimeValidation);
            this.panelWearTime.Controls.Add(this.gridWearTimeValidation);
            this.panelWearTime.Controls.Add(this.groupNew1);
            this.panelWearTime.Controls.Add(this.groupBoxWearTimeCriteria);
            this.panelWearTime.Location = new System.Drawing.Point(4, 4);
            this.panelWearTime.Name = "panelWearTime";
            this.panelWearTime.Size = new System.Drawing.Size(946, 573);
            this.panelWearTime.TabIndex = 44;
            // 
            // panelWearTimeButtons
            // 
            this.panelWearTimeButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelWearTimeButtons.Controls.Add(this.cmdScoreAnalyzeValid);
            this.panelWearTimeButtons.Controls.Add(this.cmdSaveWearTimeValidationToCSV);
            this.panelWearTimeButtons.Enabled = false;
            this.panelWearTimeButtons.Location = new System.Drawing.Point(803, 313);
            this.panelWearTimeButtons.Name = "panelWearTimeButtons";
            this.panelWearTimeButtons.Size = new System.Drawing.Size(137, 76);
            this.panelWearTimeButtons.TabIndex = 44;
            // 
            // cmdScoreAnalyzeValid
            // 
            this.cmdScoreAnalyzeValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdScoreAnalyzeValid.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdScoreAnalyzeValid.Location = new System.Drawing.Point(0, 45);
            this.cmdScoreAnalyzeValid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdScoreAnalyzeValid.Name = "cmdScoreAnalyzeValid";
            this.cmdScoreAnalyzeValid.Size = new System.Drawing.Size(124, 27);
            this.cmdScoreAnalyzeValid.TabIndex = 43;
            this.cmdScoreAnalyzeValid.Text = "Score Selected";
            this.cmdScoreAnalyzeValid.UseVisualStyleBackColor = true;
            this.cmdScoreAnalyzeValid.Click += new System.EventHandler(this.cmdScoreAnalyzeValid_Click);
            // 
            // cmdSaveWearTimeValidationToCSV
            // 
            this.cmdSaveWearTimeValidationToCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSaveWearTimeValidationToCSV.Enabled = false;
            this.cmdSaveWearTimeValidationToCSV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSaveWearTimeValidationToCSV.Location = new System.Drawing.Point(0, 10);
            this.cmdSaveWearTimeValidationToCSV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdSaveWearTimeValidationToCSV.Name = "cmdSaveWearTimeValidationToCSV";
            this.cmdSaveWearTimeValidationToCSV.Size = new System.Drawing.Size(124, 27);
            this.cmdSaveWearTimeValidationToCSV.TabIndex = 41;
            this.cmdSaveWearTimeValidationToCSV.Text = "Export Report";
            this.cmdSaveWearTimeValidationToCSV.UseVisualStyleBackColor = true;
            this.cmdSaveWearTimeValidationToCSV.Click += new System.EventHandler(this.cmdSaveWearTimeValidationToCSV_Click);
            // 
            // cmdWearTimeValidationResults
            // 
            this.cmdWearTimeValidationResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdWearTimeValidationResults.Enabled = false;
            this.cmdWearTimeValidationResults.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdWearTimeValidationResults.Location = new System.Drawing.Point(803, 269);
            this.cmdWearTimeValidationResults.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdWearTimeValidationResults.Name = "cmdWearTimeValidationResults";
            this.cmdWearTimeValidationResults.Size = new System.Drawing.Size(124, 36);
            this.cmdWearTimeValidationResults.TabIndex = 38;
            this.cmdWearTimeValidationResults.Text = "Run Selected";
            this.cmdWearTimeValidationResults.UseVisualStyleBackColor = true;
            this.cmdWearTimeValidationResults.Click += new System.EventHandler(this.cmdWearTimeValidationResults_Click);
            // 
            // cmdRemoveDatasetFromWearTimeValidation
            // 
            this.cmdRemoveDatasetFromWearTimeValidation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdRemoveDatasetFromWearTimeValidation.AutoSize = true;
            this.cmdRemoveDatasetFromWearTimeValidation.Location = new System.Drawing.Point(143, 269);
            this.cmdRemoveDatasetFromWearTimeValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdRemoveDatasetFromWearTimeValidation.Name = "cmdRemoveDatasetFromWearTimeValidation";
            this.cmdRemoveDatasetFromWearTimeValidation.Size = new System.Drawing.Size(124, 27);
            this.cmdRemoveDatasetFromWearTimeValidation.TabIndex = 22;
            this.cmdRemoveDatasetFromWearTimeValidation.Text = "Remove Selected";
            this.cmdRemoveDatasetFromWearTimeValidation.UseVisualStyleBackColor = true;
            this.cmdRemoveDatasetFromWearTimeValidation.Click += new System.EventHandler(this.cmdRemoveDatasetFromWearTimeValidation_Click);
            // 
            // cmdAddDirectoryToWearTimeValidation
            // 
            this.cmdAddDirectoryToWearTimeValidation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAddDirectoryToWearTimeValidation.AutoSize = true;
            this.cmdAddDirectoryToWearTimeValidation.Location = new System.Drawing.Point(273, 269);
            this.cmdAddDirectoryToWearTimeValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdAddDirectoryToWearTimeValidation.Name = "cmdAddDirectoryToWearTimeValidation";
            this.cmdAddDirectoryToWearTimeValidation.Size = new System.Drawing.Size(124, 27);
            this.cmdAddDirectoryToWearTimeValidation.TabIndex = 21;
            this.cmdAddDirectoryToWearTimeValidation.Text = "Add Directory...";
            this.cmdAddDirectoryToWearTimeValidation.UseVisualStyleBackColor = true;
            this.cmdAddDirectoryToWearTimeValidation.Visible = false;
            this.cmdAddDirectoryToWearTimeValidation.Click += new System.EventHandler(this.cmdAddDirectoryToWearTimeValidation_Click);
            // 
            // cmdAddDataSetToWearTimeValidation
            // 
            this.cmdAddDataSetToWearTimeValidation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAddDataSetToWearTimeValidation.AutoSize = true;
            this.cmdAddDataSetToWearTimeValidation.Location = new System.Drawing.Point(13, 269);
            this.cmdAddDataSetToWearTimeValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdAddDataSetToWearTimeValidation.Name = "cmdAddDataSetToWearTimeValidation";
            this.cmdAddDataSetToWearTimeValidation.Size = new System.Drawing.Size(124, 27);
            this.cmdAddDataSetToWearTimeValidation.TabIndex = 20;
            this.cmdAddDataSetToWearTimeValidation.Text = "Add Dataset(s)...";
            this.cmdAddDataSetToWearTimeValidation.UseVisualStyleBackColor = true;
            this.cmdAddDataSetToWearTimeValidation.Click += new System.EventHandler(this.cmdAddDataSetToWearTimeValidation_Click);
            // 
            // gridWearTimeValidation
            // 
            this.gridWearTimeValidation.AllowDrop = true;
            this.gridWearTimeValidation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridWearTimeValidation.EnableSort = true;
            this.gridWearTimeValidation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridWearTimeValidation.Location = new System.Drawing.Point(2, 4);
            this.gridWearTimeValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridWearTimeValidation.Name = "gridWearTimeValidation";
            this.gridWearTimeValidation.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.gridWearTimeValidation.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridWearTimeValidation.Size = new System.Drawing.Size(939, 257);
            this.gridWearTimeValidation.TabIndex = 15;
            this.gridWearTimeValidation.TabStop = true;
            this.gridWearTimeValidation.ToolTipText = "";
            this.gridWearTimeValidation.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridWearTimeValidation_DragDrop);
            this.gridWearTimeValidation.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridWearTimeValidation_DragEnter);
            // 
            // groupNew1
            // 
            this.groupNew1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupNew1.Controls.Add(this.linkLabel5);
            this.groupNew1.Controls.Add(this.label55);
            this.groupNew1.Controls.Add(this.linkLabel3);
            this.groupNew1.Controls.Add(this.label53);
            this.groupNew1.Controls.Add(this.groupBox2);
            this.groupNew1.Controls.Add(this.groupBox1);
            this.groupNew1.Controls.Add(this.label48);
            this.groupNew1.Controls.Add(this.btnSaveWTVSettings);
            this.groupNew1.Controls.Add(this.linkChangeWTVNew);
            this.groupNew1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupNew1.Location = new System.Drawing.Point(4, 303);
            this.groupNew1.Name = "groupNew1";
            this.groupNew1.Size = new System.Drawing.Size(794, 264);
            this.groupNew1.TabIndex = 66;
            this.groupNew1.TabStop = false;
            this.groupNew1.Text = "Data Screening Criteria";
            // 
            // linkLabel5
            // 
            this.linkLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel5.AutoSize = true;
            this.linkLabel5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel5.Location = new System.Drawing.Point(600, 225);
            this.linkLabel5.Name = "linkLabel5";
            this.linkLabel5.Size = new System.Drawing.Size(188, 16);
            this.linkLabel5.TabIndex = 86;
            this.linkLabel5.TabStop = true;
            this.linkLabel5.Text = "Where did we get our defaults?";
            this.linkLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel5_LinkClicked);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label55.Location = new System.Drawing.Point(8, 248);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(497, 13);
            this.label55.TabIndex = 85;
            this.label55.Text = "** Set this value to ignore spikes above zero (or above the activity threshold) d" +
    "uring a non-wear bout";
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel3.Location = new System.Drawing.Point(254, 10);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(215, 16);
            this.linkLabel3.TabIndex = 64;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Learn more about these parameters";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked_1);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label53.Location = new System.Drawing.Point(8, 228);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(409, 13);
            this.label53.TabIndex = 79;
            this.label53.Text = "* Check this option to set a minimum non-zero activity threshold for non-wear bou" +
    "ts";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkWTVIgnoreWearPeriods);
            this.groupBox2.Controls.Add(this.comboBoxWTVIgnoreWearPeriods);
            this.groupBox2.Controls.Add(this.numericWTVIgnoreWearPeriods);
            this.groupBox2.Controls.Add(this.numericWTVFlagEntireDay);
            this.groupBox2.Controls.Add(this.chkWTVFlagEntireDay);
            this.groupBox2.Controls.Add(this.comboBoxWTVFlagEntireDay);
            this.groupBox2.Location = new System.Drawing.Point(11, 152);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(494, 69);
            this.groupBox2.TabIndex = 84;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Optional Screening Parameters";
            // 
            // chkWTVIgnoreWearPeriods
            // 
            this.chkWTVIgnoreWearPeriods.AutoSize = true;
            this.chkWTVIgnoreWearPeriods.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkWTVIgnoreWearPeriods.Location = new System.Drawing.Point(21, 18);
            this.chkWTVIgnoreWearPeriods.Name = "chkWTVIgnoreWearPeriods";
            this.chkWTVIgnoreWearPeriods.Size = new System.Drawing.Size(203, 20);
            this.chkWTVIgnoreWearPeriods.TabIndex = 77;
            this.chkWTVIgnoreWearPeriods.Text = "Ignore wear periods less than:";
            this.chkWTVIgnoreWearPeriods.UseVisualStyleBackColor = true;
            this.chkWTVIgnoreWearPeriods.CheckedChanged += new System.EventHandler(this.chkWTVIgnoreWearPeriods_CheckedChanged);
            // 
            // comboBoxWTVIgnoreWearPeriods
            // 
            this.comboBoxWTVIgnoreWearPeriods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWTVIgnoreWearPeriods.Enabled = false;
            this.comboBoxWTVIgnoreWearPeriods.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWTVIgnoreWearPeriods.FormattingEnabled = true;
            this.comboBoxWTVIgnoreWearPeriods.Items.AddRange(new object[] {
            "minutes",
            "epochs"});
            this.comboBoxWTVIgnoreWearPeriods.Location = new System.Drawing.Point(278, ColumnsInDeviceGrid);
            this.comboBoxWTVIgnoreWearPeriods.Name = "comboBoxWTVIgnoreWearPeriods";
            this.comboBoxWTVIgnoreWearPeriods.Size = new System.Drawing.Size(89, 24);
            this.comboBoxWTVIgnoreWearPeriods.TabIndex = 78;
            // 
            // numericWTVIgnoreWearPeriods
            // 
            this.numericWTVIgnoreWearPeriods.Enabled = false;
            this.numericWTVIgnoreWearPeriods.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericWTVIgnoreWearPeriods.Location = new System.Drawing.Point(226, 18);
            this.numericWTVIgnoreWearPeriods.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericWTVIgnoreWearPeriods.Name = "numericWTVIgnoreWearPeriods";
            this.numericWTVIgnoreWearPeriods.Size = new System.Drawing.Size(46, 23);
            this.numericWTVIgnoreWearPeriods.TabIndex = 77;
            this.numericWTVIgnoreWearPeriods.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericWTVIgnoreWearPeriods.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // numericWTVFlagEntireDay
            // 
            this.numericWTVFlagEntireDay.Enabled = false;
            this.numericWTVFlagEntireDay.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericWTVFlagEntireDay.Location = new System.Drawing.Point(316, 44);
            this.numericWTVFlagEntireDay.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericWTVFlagEntireDay.Name = "numericWTVFlagEntireDay";
            this.numericWTVFlagEntireDay.Size = new System.Drawing.Size(46, 23);
            this.numericWTVFlagEntireDay.TabIndex = 80;
            this.numericWTVFlagEntireDay.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericWTVFlagEntireDay.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // chkWTVFlagEntireDay
            // 
            this.chkWTVFlagEntireDay.AutoSize = true;
            this.chkWTVFlagEntireDay.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkWTVFlagEntireDay.Location = new System.Drawing.Point(19, 45);
            this.chkWTVFlagEntireDay.Name = "chkWTVFlagEntireDay";
            this.chkWTVFlagEntireDay.Size = new System.Drawing.Size(302, 20);
            this.chkWTVFlagEntireDay.TabIndex = 79;
            this.chkWTVFlagEntireDay.Text = "Flag entire day as invalid if wear time less than:";
            this.chkWTVFlagEntireDay.UseVisualStyleBackColor = true;
            this.chkWTVFlagEntireDay.CheckedChanged += new System.EventHandler(this.chkWTVFlagEntireDay_CheckedChanged);
            // 
            // comboBoxWTVFlagEntireDay
            // 
            this.comboBoxWTVFlagEntireDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWTVFlagEntireDay.Enabled = false;
            this.comboBoxWTVFlagEntireDay.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWTVFlagEntireDay.FormattingEnabled = true;
            this.comboBoxWTVFlagEntireDay.Items.AddRange(new object[] {
            "minutes",
            "epochs"});
            this.comboBoxWTVFlagEntireDay.Location = new System.Drawing.Point(368, 43);
            this.comboBoxWTVFlagEntireDay.Name = "comboBoxWTVFlagEntireDay";
            this.comboBoxWTVFlagEntireDay.Size = new System.Drawing.Size(89, 24);
            this.comboBoxWTVFlagEntireDay.TabIndex = 81;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label54);
            this.groupBox1.Controls.Add(this.label52);
            this.groupBox1.Controls.Add(this.label49);
            this.groupBox1.Controls.Add(this.txtFloatMaxCount);
            this.groupBox1.Controls.Add(this.chkWTVUseActivityThreshold);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.txtFloatMinutes);
            this.groupBox1.Controls.Add(this.comboBoxWTVNonWearAfter);
            this.groupBox1.Controls.Add(this.comboBoxWTVTolerance);
            this.groupBox1.Controls.Add(this.comboBoxWTVActivityFloor);
            this.groupBox1.Controls.Add(this.txtFloatDropTime);
            this.groupBox1.Controls.Add(this.chkFloatVM);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.label45);
            this.groupBox1.Location = new System.Drawing.Point(11, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(494, 125);
            this.groupBox1.TabIndex = 83;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Define a non-wear period";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label54.Location = new System.Drawing.Point(334, 25);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(145, 16);
            this.label54.TabIndex = 79;
            this.label54.Text = "of consecutive zeros (0)";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(285, 96);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(24, 16);
            this.label52.TabIndex = 78;
            this.label52.Text = "**";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(437, 70);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(16, 16);
            this.label49.TabIndex = 77;
            this.label49.Text = "*";
            // 
            // txtFloatMaxCount
            // 
            this.txtFloatMaxCount.Enabled = false;
            this.txtFloatMaxCount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFloatMaxCount.Location = new System.Drawing.Point(210, 67);
            this.txtFloatMaxCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.txtFloatMaxCount.Name = "txtFloatMaxCount";
            this.txtFloatMaxCount.Size = new System.Drawing.Size(56, 22);
            this.txtFloatMaxCount.TabIndex = 58;
            this.txtFloatMaxCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.txtFloatMaxCount.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // chkWTVUseActivityThreshold
            // 
            this.chkWTVUseActivityThreshold.AutoSize = true;
            this.chkWTVUseActivityThreshold.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkWTVUseActivityThreshold.Location = new System.Drawing.Point(21, 68);
            this.chkWTVUseActivityThreshold.Name = "chkWTVUseActivityThreshold";
            this.chkWTVUseActivityThreshold.Size = new System.Drawing.Size(186, 20);
            this.chkWTVUseActivityThreshold.TabIndex = 76;
            this.chkWTVUseActivityThreshold.Text = "Use an activity threshold of:";
            this.chkWTVUseActivityThreshold.UseVisualStyleBackColor = true;
            this.chkWTVUseActivityThreshold.CheckedChanged += new System.EventHandler(this.chkWTVUseActivityThreshold_CheckedChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(18, 24);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(163, 16);
            this.label33.TabIndex = 4;
            this.label33.Text = "Begin non-wear bout after:";
            // 
            // txtFloatMinutes
            // 
            this.txtFloatMinutes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFloatMinutes.Location = new System.Drawing.Point(187, 21);
            this.txtFloatMinutes.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.txtFloatMinutes.Name = "txtFloatMinutes";
            this.txtFloatMinutes.Size = new System.Drawing.Size(46, 23);
            this.txtFloatMinutes.TabIndex = 57;
            this.txtFloatMinutes.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.txtFloatMinutes.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // comboBoxWTVNonWearAfter
            // 
            this.comboBoxWTVNonWearAfter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWTVNonWearAfter.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWTVNonWearAfter.FormattingEnabled = true;
            this.comboBoxWTVNonWearAfter.Items.AddRange(new object[] {
            "minutes",
            "epochs"});
            this.comboBoxWTVNonWearAfter.Location = new System.Drawing.Point(239, 20);
            this.comboBoxWTVNonWearAfter.Name = "comboBoxWTVNonWearAfter";
            this.comboBoxWTVNonWearAfter.Size = new System.Drawing.Size(89, 24);
            this.comboBoxWTVNonWearAfter.TabIndex = 68;
            // 
            // comboBoxWTVTolerance
            // 
            this.comboBoxWTVTolerance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWTVTolerance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWTVTolerance.FormattingEnabled = true;
            this.comboBoxWTVTolerance.Items.AddRange(new object[] {
            "minutes",
            "epochs"});
            this.comboBoxWTVTolerance.Location = new System.Drawing.Point(190, 92);
            this.comboBoxWTVTolerance.Name = "comboBoxWTVTolerance";
            this.comboBoxWTVTolerance.Size = new System.Drawing.Size(89, 24);
            this.comboBoxWTVTolerance.TabIndex = 67;
            // 
            // comboBoxWTVActivityFloor
            // 
            this.comboBoxWTVActivityFloor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWTVActivityFloor.Enabled = false;
            this.comboBoxWTVActivityFloor.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWTVActivityFloor.FormattingEnabled = true;
            this.comboBoxWTVActivityFloor.Items.AddRange(new object[] {
            "minute",
            "epoch"});
            this.comboBoxWTVActivityFloor.Location = new System.Drawing.Point(342, 66);
            this.comboBoxWTVActivityFloor.Name = "comboBoxWTVActivityFloor";
            this.comboBoxWTVActivityFloor.Size = new System.Drawing.Size(89, 24);
            this.comboBoxWTVActivityFloor.TabIndex = 66;
            // 
            // txtFloatDropTime
            // 
            this.txtFloatDropTime.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFloatDropTime.Location = new System.Drawing.Point(129, 93);
            this.txtFloatDropTime.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.txtFloatDropTime.Name = "txtFloatDropTime";
            this.txtFloatDropTime.Size = new System.Drawing.Size(56, 23);
            this.txtFloatDropTime.TabIndex = 59;
            this.txtFloatDropTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.txtFloatDropTime.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // chkFloatVM
            // 
            this.chkFloatVM.AutoSize = true;
            this.chkFloatVM.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFloatVM.Location = new System.Drawing.Point(21, 45);
            this.chkFloatVM.Name = "chkFloatVM";
            this.chkFloatVM.Size = new System.Drawing.Size(152, 20);
            this.chkFloatVM.TabIndex = 60;
            this.chkFloatVM.Text = "Use Vector Magnitude";
            this.chkFloatVM.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(18, 96);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(105, 16);
            this.label28.TabIndex = 5;
            this.label28.Text = "Spike Tolerance:";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(271, 70);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(68, 16);
            this.label45.TabIndex = 61;
            this.label45.Text = "counts per";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label48.Location = new System.Drawing.Point(301, 25);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(145, 16);
            this.label48.TabIndex = 62;
            this.label48.Text = "of consecutive zeros (0)";
            // 
            // btnSaveWTVSettings
            // 
            this.btnSaveWTVSettings.AutoSize = true;
            this.btnSaveWTVSettings.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveWTVSettings.Location = new System.Drawing.Point(631, 194);
            this.btnSaveWTVSettings.Name = "btnSaveWTVSettings";
            this.btnSaveWTVSettings.Size = new System.Drawing.Size(157, 27);
            this.btnSaveWTVSettings.TabIndex = 73;
            this.btnSaveWTVSettings.Text = "Save Settings as Default";
            this.btnSaveWTVSettings.UseVisualStyleBackColor = true;
            this.btnSaveWTVSettings.Click += new System.EventHandler(this.btnSaveWTVSettings_Click);
            // 
            // linkChangeWTVNew
            // 
            this.linkChangeWTVNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkChangeWTVNew.AutoSize = true;
            this.linkChangeWTVNew.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkChangeWTVNew.Location = new System.Drawing.Point(550, 244);
            this.linkChangeWTVNew.Name = "linkChangeWTVNew";
            this.linkChangeWTVNew.Size = new System.Drawing.Size(238, 16);
            this.linkChangeWTVNew.TabIndex = 65;
            this.linkChangeWTVNew.TabStop = true;
            this.linkChangeWTVNew.Text = "Change Wear Time Validation Algorithm";
            this.linkChangeWTVNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkChangeWTVNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangeWTVNew_LinkClicked);
            // 
            // groupBoxWearTimeCriteria
            // 
            this.groupBoxWearTimeCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxWearTimeCriteria.Controls.Add(this.linkChangeWTVOld);
            this.groupBoxWearTimeCriteria.Controls.Add(this.pictureHelpWTV);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label18);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label15);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label6);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtMaxCount);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label19);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label5);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label1);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label4);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtMinCount);
            this.groupBoxWearTimeCriteria.Controls.Add(this.cmdRestoreSCDefault);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtWeekEnd);
            this.groupBoxWearTimeCriteria.Controls.Add(this.cmdSaveSCDefault);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label3);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtMinZeros);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtWeekDay);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtMinWearTime);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label2);
            this.groupBoxWearTimeCriteria.Controls.Add(this.optZeros);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtMinDays);
            this.groupBoxWearTimeCriteria.Controls.Add(this.optPercent);
            this.groupBoxWearTimeCriteria.Controls.Add(this.txtPercent);
            this.groupBoxWearTimeCriteria.Controls.Add(this.label8);
            this.groupBoxWearTimeCriteria.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxWearTimeCriteria.Location = new System.Drawing.Point(4, 303);
            this.groupBoxWearTimeCriteria.Name = "groupBoxWearTimeCriteria";
            this.groupBoxWearTimeCriteria.Size = new System.Drawing.Size(794, 264);
            this.groupBoxWearTimeCriteria.TabIndex = 40;
            this.groupBoxWearTimeCriteria.TabStop = false;
            this.groupBoxWearTimeCriteria.Text = "Data Screening Criteria";
            // 
            // linkChangeWTVOld
            // 
            this.linkChangeWTVOld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkChangeWTVOld.AutoSize = true;
            this.linkChangeWTVOld.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkChangeWTVOld.Location = new System.Drawing.Point(550, 244);
            this.linkChangeWTVOld.Name = "linkChangeWTVOld";
            this.linkChangeWTVOld.Size = new System.Drawing.Size(238, 16);
            this.linkChangeWTVOld.TabIndex = 56;
            this.linkChangeWTVOld.TabStop = true;
            this.linkChangeWTVOld.Text = "Change Wear Time Validation Algorithm";
            this.linkChangeWTVOld.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkChangeWTVOld.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangeWTVNew_LinkClicked);
            // 
            // pictureHelpWTV
            // 
            this.pictureHelpWTV.Image = global::ShawshankLibrary.Properties.Resources.help;
            this.pictureHelpWTV.Location = new System.Drawing.Point(282, 119);
            this.pictureHelpWTV.Name = "pictureHelpWTV";
            this.pictureHelpWTV.Size = new System.Drawing.Size(16, 16);
            this.pictureHelpWTV.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureHelpWTV.TabIndex = 55;
            this.pictureHelpWTV.TabStop = false;
            this.pictureHelpWTV.MouseLeave += new System.EventHandler(this.pictureBox3_MouseLeave);
            this.pictureHelpWTV.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseMove);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(219, 19);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(145, 16);
            this.label18.TabIndex = 53;
            this.label18.Text = "2. Valid Daily Activity";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(449, 19);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(156, 16);
            this.label15.TabIndex = 52;
            this.label15.Text = "3. Valid Hourly Activity";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(303, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(125, 14);
            this.label6.TabIndex = 34;
            this.label6.Text = "Ignore counts below:";
            // 
            // txtMaxCount
            // 
            this.txtMaxCount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMaxCount.Location = new System.Drawing.Point(570, 115);
            this.txtMaxCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.txtMaxCount.Name = "txtMaxCount";
            this.txtMaxCount.Size = new System.Drawing.Size(56, 22);
            this.txtMaxCount.TabIndex = 44;
            this.txtMaxCount.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(36, 19);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(111, 16);
            this.label19.TabIndex = 54;
            this.label19.Text = "1. Valid Dataset";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(496, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 14);
            this.label5.TabIndex = 32;
            this.label5.Text = "and above:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(198, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 36);
            this.label1.TabIndex = 24;
            this.label1.Text = "Minimum wear time per day in hours:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 42);
            this.label4.TabIndex = 30;
            this.label4.Text = "Minimum number of weekend days to wear:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMinCount
            // 
            this.txtMinCount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinCount.Location = new System.Drawing.Point(434, 115);
            this.txtMinCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.txtMinCount.Name = "txtMinCount";
            this.txtMinCount.Size = new System.Drawing.Size(56, 22);
            this.txtMinCount.TabIndex = 45;
            this.txtMinCount.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // cmdRestoreSCDefault
            // 
            this.cmdRestoreSCDefault.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdRestoreSCDefault.Location = new System.Drawing.Point(674, 34);
            this.cmdRestoreSCDefault.Name = "cmdRestoreSCDefault";
            this.cmdRestoreSCDefault.Size = new System.Drawing.Size(109, 27);
            this.cmdRestoreSCDefault.TabIndex = 51;
            this.cmdRestoreSCDefault.Text = "Restore Default";
            this.cmdRestoreSCDefault.UseVisualStyleBackColor = true;
            this.cmdRestoreSCDefault.Visible = false;
            this.cmdRestoreSCDefault.Click += new System.EventHandler(this.cmdRestoreSCDefault_Click);
            // 
            // txtWeekEnd
            // 
            this.txtWeekEnd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeekEnd.Location = new System.Drawing.Point(130, 129);
            this.txtWeekEnd.Name = "txtWeekEnd";
            this.txtWeekEnd.Size = new System.Drawing.Size(45, 22);
            this.txtWeekEnd.TabIndex = 43;
            // 
            // cmdSaveSCDefault
            // 
            this.cmdSaveSCDefault.AutoSize = true;
            this.cmdSaveSCDefault.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSaveSCDefault.Location = new System.Drawing.Point(631, 194);
            this.cmdSaveSCDefault.Name = "cmdSaveSCDefault";
            this.cmdSaveSCDefault.Size = new System.Drawing.Size(157, 27);
            this.cmdSaveSCDefault.TabIndex = 50;
            this.cmdSaveSCDefault.Text = "Save Settings as Default";
            this.cmdSaveSCDefault.UseVisualStyleBackColor = true;
            this.cmdSaveSCDefault.Click += new System.EventHandler(this.cmdSaveSCDefault_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 34);
            this.label3.TabIndex = 28;
            this.label3.Text = "Minimum number of weekdays to wear:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMinZeros
            // 
            this.txtMinZeros.Enabled = false;
            this.txtMinZeros.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinZeros.Location = new System.Drawing.Point(570, 82);
        }
    }
}
