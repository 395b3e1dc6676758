using System.ComponentModel;
using System.Windows.Forms;

namespace ShawshankLibrary
{
    partial class Main
    {
        #region Windows Form Designer generated code
        private void InitializeComponentPart3()
        {
            // 
            // txtMinZeros
            // 
            this.txtMinZeros.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.txtMinZeros.Name = "txtMinZeros";
            this.txtMinZeros.Size = new System.Drawing.Size(56, 22);
            this.txtMinZeros.TabIndex = 49;
            this.txtMinZeros.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // txtWeekDay
            // 
            this.txtWeekDay.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeekDay.Location = new System.Drawing.Point(130, 85);
            this.txtWeekDay.Name = "txtWeekDay";
            this.txtWeekDay.Size = new System.Drawing.Size(45, 22);
            this.txtWeekDay.TabIndex = 42;

            // 
            // txtMinWearTime
            // 
            this.txtMinWearTime.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinWearTime.Location = new System.Drawing.Point(319, 46);
            this.txtMinWearTime.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.txtMinWearTime.Name = "txtMinWearTime";
            this.txtMinWearTime.Size = new System.Drawing.Size(45, 22);
            this.txtMinWearTime.TabIndex = 40;
            this.txtMinWearTime.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 34);
            this.label2.TabIndex = 25;
            this.label2.Text = "Minimum number of days to wear:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // optZeros
            // 
            this.optZeros.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optZeros.Location = new System.Drawing.Point(379, 73);
            this.optZeros.Name = "optZeros";
            this.optZeros.Size = new System.Drawing.Size(185, 37);
            this.optZeros.TabIndex = 48;
            this.optZeros.Text = "Consecutive minutes of zeros to be considered invalid:";
            this.optZeros.UseVisualStyleBackColor = true;
            this.optZeros.CheckedChanged += new System.EventHandler(this.optZeros_CheckedChanged);
            // 
            // txtMinDays
            // 
            this.txtMinDays.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinDays.Location = new System.Drawing.Point(130, 46);
            this.txtMinDays.Name = "txtMinDays";
            this.txtMinDays.Size = new System.Drawing.Size(45, 22);
            this.txtMinDays.TabIndex = 41;
            this.txtMinDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // optPercent
            // 
            this.optPercent.Checked = true;
            this.optPercent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optPercent.Location = new System.Drawing.Point(379, 40);
            this.optPercent.Name = "optPercent";
            this.optPercent.Size = new System.Drawing.Size(169, 35);
            this.optPercent.TabIndex = 47;
            this.optPercent.TabStop = true;
            this.optPercent.Text = "Minimum non-zero epochs per hour required:";
            this.optPercent.UseVisualStyleBackColor = true;
            this.optPercent.CheckedChanged += new System.EventHandler(this.optPercent_CheckedChanged);
            // 
            // txtPercent
            // 
            this.txtPercent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPercent.Location = new System.Drawing.Point(570, 48);
            this.txtPercent.Name = "txtPercent";
            this.txtPercent.Size = new System.Drawing.Size(56, 22);
            this.txtPercent.TabIndex = 46;
            this.txtPercent.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(632, 52);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(18, 15);
            this.label8.TabIndex = 39;
            this.label8.Text = "%";

            // 
            // tabDataScoring2
            // 
            this.tabDataScoring2.Controls.Add(this.dataScoring1);
            this.tabDataScoring2.Location = new System.Drawing.Point(4, 25);
            this.tabDataScoring2.Name = "tabDataScoring2";
            this.tabDataScoring2.Size = new System.Drawing.Size(964, 596);
            this.tabDataScoring2.TabIndex = 7;
            this.tabDataScoring2.Text = "Data Scoring";
            this.tabDataScoring2.UseVisualStyleBackColor = true;
            // 
            // dataScoring1
            // 
            this.dataScoring1.AutoSize = true;
            this.dataScoring1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dataScoring1.Dock = DockStyle.Fill;
            this.dataScoring1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataScoring1.Location = new System.Drawing.Point(0, 0);
            this.dataScoring1.MinimumSize = new System.Drawing.Size(920, 455);
            this.dataScoring1.Name = "dataScoring1";
            this.dataScoring1.Size = new System.Drawing.Size(964, 596);
            this.dataScoring1.TabIndex = 0;
            // 
            // tabSleepScoring
            // 
            this.tabSleepScoring.Controls.Add(this.cmdAutoScoreSleep);
            this.tabSleepScoring.Controls.Add(this.linkLabel9);
            this.tabSleepScoring.Controls.Add(this.chkLuxActoGram);
            this.tabSleepScoring.Controls.Add(this.linkSleepFile);
            this.tabSleepScoring.Controls.Add(this.imgNotPro3);
            this.tabSleepScoring.Controls.Add(this.panelSleepAlgorithm);
            this.tabSleepScoring.Controls.Add(this.cmdSaveActoGramImage);
            this.tabSleepScoring.Controls.Add(this.optActoGramView);
            this.tabSleepScoring.Controls.Add(this.optNormalView);
            this.tabSleepScoring.Controls.Add(this.lblGraphPerActoGram);
            this.tabSleepScoring.Controls.Add(this.chkShowMajorGridActoGram);
            this.tabSleepScoring.Controls.Add(this.ActivityColorSleep);
            this.tabSleepScoring.Controls.Add(this.numberDaysInActoGram);
            this.tabSleepScoring.Controls.Add(this.LuxColorSleeping);
            this.tabSleepScoring.Controls.Add(this.chkShowMinorGridActogram);
            this.tabSleepScoring.Controls.Add(this.pictureLuxInfo);
            this.tabSleepScoring.Controls.Add(this.lblSleepLux);
            this.tabSleepScoring.Controls.Add(this.lblLoadingSleep);
            this.tabSleepScoring.Controls.Add(this.progressSleep);
            this.tabSleepScoring.Controls.Add(this.cmdSleepEachEpoch);
            this.tabSleepScoring.Controls.Add(this.lblTxtScale);
            this.tabSleepScoring.Controls.Add(this.LuxScale);
            this.tabSleepScoring.Controls.Add(this.chkSleepShowLux);
            this.tabSleepScoring.Controls.Add(this.lblActScale);
            this.tabSleepScoring.Controls.Add(this.ActivityScale);
            this.tabSleepScoring.Controls.Add(this.cmdSaveSleepReport);
            this.tabSleepScoring.Controls.Add(this.sleepTimesList);
            this.tabSleepScoring.Controls.Add(this.sleepGroupBox);
            this.tabSleepScoring.Controls.Add(this.dualPanel);
            this.tabSleepScoring.Controls.Add(this.cmdSleepRemoveBed);
            this.tabSleepScoring.Controls.Add(this.cmdSleepAddBed);
            this.tabSleepScoring.Controls.Add(this.cmdSelectSleepScoreData);
            this.tabSleepScoring.Location = new System.Drawing.Point(4, 25);
            this.tabSleepScoring.Name = "tabSleepScoring";
            this.tabSleepScoring.Padding = new System.Windows.Forms.Padding(3);
            this.tabSleepScoring.Size = new System.Drawing.Size(964, 596);
            this.tabSleepScoring.TabIndex = 3;
            this.tabSleepScoring.Text = "Sleep Analysis";
            this.tabSleepScoring.UseVisualStyleBackColor = true;
            // 
            // linkLabel9
            // 
            this.linkLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel9.AutoSize = true;
            this.linkLabel9.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabel9.Location = new System.Drawing.Point(750, 36);
            this.linkLabel9.Name = "linkLabel9";
            this.linkLabel9.Size = new System.Drawing.Size(140, 13);
            this.linkLabel9.TabIndex = 61;
            this.linkLabel9.TabStop = true;
            this.linkLabel9.Text = "Sleep Algorithm Information";
            this.linkLabel9.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel9_LinkClicked);
            // 
            // chkLuxActoGram
            // 
            this.chkLuxActoGram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLuxActoGram.AutoSize = true;
            this.chkLuxActoGram.Location = new System.Drawing.Point(355, 542);
            this.chkLuxActoGram.Name = "chkLuxActoGram";
            this.chkLuxActoGram.Size = new System.Drawing.Size(46, 20);
            this.chkLuxActoGram.TabIndex = 6;
            this.chkLuxActoGram.Text = "Lux";
            this.chkLuxActoGram.UseVisualStyleBackColor = true;
            this.chkLuxActoGram.Visible = false;
            this.chkLuxActoGram.CheckedChanged += new System.EventHandler(this.chkLuxActoGram_CheckedChanged);
            // 
            // linkSleepFile
            // 
            this.linkSleepFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkSleepFile.Enabled = false;
            this.linkSleepFile.Location = new System.Drawing.Point(139, 11);
            this.linkSleepFile.Name = "linkSleepFile";
            this.linkSleepFile.Size = new System.Drawing.Size(454, 18);
            this.linkSleepFile.TabIndex = 60;
            this.linkSleepFile.TabStop = true;
            this.linkSleepFile.Text = "N/A";
            this.linkSleepFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSleepFile_LinkClicked);
            // 
            // imgNotPro3
            // 
            this.imgNotPro3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgNotPro3.Image = global::ShawshankLibrary.Properties.Resources.ActiLife6_NotPro_Msg;
            this.imgNotPro3.Location = new System.Drawing.Point(112, 184);
            this.imgNotPro3.Name = "imgNotPro3";
            this.imgNotPro3.Size = new System.Drawing.Size(470, 127);
            this.imgNotPro3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgNotPro3.TabIndex = 1;
            this.imgNotPro3.TabStop = false;
            this.imgNotPro3.Visible = false;
            this.imgNotPro3.Click += new System.EventHandler(this.imgNotPro3_Click);
            this.imgNotPro3.MouseLeave += new System.EventHandler(this.imgNotPro_MouseLeave);
            this.imgNotPro3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imgNotPro_MouseMove);
            // 
            // panelSleepAlgorithm
            // 
            this.panelSleepAlgorithm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSleepAlgorithm.Controls.Add(this.pictureCustomSleepAlgorithmHelp);
            this.panelSleepAlgorithm.Controls.Add(this.linkEditParameters);
            this.panelSleepAlgorithm.Controls.Add(this.label57);
            this.panelSleepAlgorithm.Controls.Add(this.cmbSleepScoreFormula);

            this.panelSleepAlgorithm.Enabled = false;
            this.panelSleepAlgorithm.Location = new System.Drawing.Point(690, 6);
            this.panelSleepAlgorithm.Name = "panelSleepAlgorithm";
            this.panelSleepAlgorithm.Size = new System.Drawing.Size(268, 28);
            this.panelSleepAlgorithm.TabIndex = 59;
            this.linkEditParameters.AutoSize = true;
            this.linkEditParameters.Location = new System.Drawing.Point(224, 5);
            this.linkEditParameters.Name = "linkEditParameters";
            this.linkEditParameters.Size = new System.Drawing.Size(41, 16);
            this.linkEditParameters.TabIndex = 5;
            this.linkEditParameters.TabStop = true;
            this.linkEditParameters.Text = "edit...";
            this.linkEditParameters.Visible = false;
            this.linkEditParameters.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditParameters_LinkClicked);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(3, 5);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(68, 16);
            this.label57.TabIndex = 4;
            this.label57.Text = "Algorithm:";
            // 
            // cmbSleepScoreFormula
            // 
            this.cmbSleepScoreFormula.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSleepScoreFormula.FormattingEnabled = true;
            this.cmbSleepScoreFormula.Location = new System.Drawing.Point(72, 2);
            this.cmbSleepScoreFormula.Name = "cmbSleepScoreFormula";
            this.cmbSleepScoreFormula.Size = new System.Drawing.Size(152, 24);
            this.cmbSleepScoreFormula.TabIndex = 3;
            this.cmbSleepScoreFormula.DropDown += new System.EventHandler(this.cmbSleepScoreFormula_DropDown);
            this.cmbSleepScoreFormula.SelectedIndexChanged += new System.EventHandler(this.cmbSleepScoreFormula_SelectedIndexChanged);
            // 
            // cmdSaveActoGramImage
            // 
            this.cmdSaveActoGramImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSaveActoGramImage.Location = new System.Drawing.Point(407, 535);
            this.cmdSaveActoGramImage.Name = "cmdSaveActoGramImage";
            this.cmdSaveActoGramImage.Size = new System.Drawing.Size(118, 37);
            this.cmdSaveActoGramImage.TabIndex = 56;
            this.cmdSaveActoGramImage.Text = "Save ActoGram...";
            this.cmdSaveActoGramImage.UseVisualStyleBackColor = true;
            this.cmdSaveActoGramImage.Visible = false;
            this.cmdSaveActoGramImage.Click += new System.EventHandler(this.cmdSaveActoGramImage_Click);
            // 
            // optActoGramView
            // 
            this.optActoGramView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optActoGramView.Enabled = false;
            this.optActoGramView.Location = new System.Drawing.Point(607, 535);
            this.optActoGramView.Name = "optActoGramView";
            this.optActoGramView.Size = new System.Drawing.Size(82, 37);
            this.optActoGramView.TabIndex = 55;
            this.optActoGramView.Text = "ActoGram View";
            this.optActoGramView.UseVisualStyleBackColor = true;
            this.optActoGramView.CheckedChanged += new System.EventHandler(this.optActoGramView_CheckedChanged);
            // 
            // optNormalView
            // 
            this.optNormalView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optNormalView.Checked = true;
            this.optNormalView.Enabled = false;
            this.optNormalView.Location = new System.Drawing.Point(537, 535);
            this.optNormalView.Name = "optNormalView";
            this.optNormalView.Size = new System.Drawing.Size(72, 37);
            this.optNormalView.TabIndex = 54;
            this.optNormalView.TabStop = true;
            this.optNormalView.Text = "Normal View";
            this.optNormalView.UseVisualStyleBackColor = true;
            this.optNormalView.CheckedChanged += new System.EventHandler(this.optNormalView_CheckedChanged);
            // 
            // lblGraphPerActoGram
            // 
            this.lblGraphPerActoGram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGraphPerActoGram.Location = new System.Drawing.Point(218, 537);
            this.lblGraphPerActoGram.Name = "lblGraphPerActoGram";
            this.lblGraphPerActoGram.Size = new System.Drawing.Size(69, 32);
            this.lblGraphPerActoGram.TabIndex = 44;
            this.lblGraphPerActoGram.Text = "Graphs Per Page:";
            this.lblGraphPerActoGram.Visible = false;
            // 
            // chkShowMajorGridActoGram
            // 
            this.chkShowMajorGridActoGram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowMajorGridActoGram.Checked = true;
            this.chkShowMajorGridActoGram.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowMajorGridActoGram.Location = new System.Drawing.Point(10, 536);
            this.chkShowMajorGridActoGram.Name = "chkShowMajorGridActoGram";
            this.chkShowMajorGridActoGram.Size = new System.Drawing.Size(96, 36);
            this.chkShowMajorGridActoGram.TabIndex = 42;
            this.chkShowMajorGridActoGram.Text = "Show 6 Hour Ticks";
            this.chkShowMajorGridActoGram.UseVisualStyleBackColor = true;
            this.chkShowMajorGridActoGram.Visible = false;
            this.chkShowMajorGridActoGram.CheckedChanged += new System.EventHandler(this.chkShowMajorGridActoGram_CheckedChanged);
            // 
            // ActivityColorSleep
            // 
            this.ActivityColorSleep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ActivityColorSleep.Enabled = false;
            this.ActivityColorSleep.Location = new System.Drawing.Point(161, 542);
            this.ActivityColorSleep.Name = "ActivityColorSleep";
            this.ActivityColorSleep.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.ActivityColorSleep.TabIndex = 52;
            this.ActivityColorSleep.UseVisualStyleBackColor = true;
            this.ActivityColorSleep.Click += new System.EventHandler(this.ActivityColorSleep_Click);
            // 
            // numberDaysInActoGram
            // 
            this.numberDaysInActoGram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numberDaysInActoGram.Location = new System.Drawing.Point(293, 542);
            this.numberDaysInActoGram.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numberDaysInActoGram.Name = "numberDaysInActoGram";
            this.numberDaysInActoGram.Size = new System.Drawing.Size(41, 23);
            this.numberDaysInActoGram.TabIndex = 41;
            this.numberDaysInActoGram.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numberDaysInActoGram.Visible = false;
            this.numberDaysInActoGram.ValueChanged += new System.EventHandler(this.numberDaysInActoGram_ValueChanged);
            // 
            // LuxColorSleeping
            // 
            this.LuxColorSleeping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LuxColorSleeping.Enabled = false;
            this.LuxColorSleeping.Location = new System.Drawing.Point(278, 543);
            this.LuxColorSleeping.Name = "LuxColorSleeping";
            this.LuxColorSleeping.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.LuxColorSleeping.TabIndex = 51;
            this.LuxColorSleeping.UseVisualStyleBackColor = true;
            this.LuxColorSleeping.Click += new System.EventHandler(this.LuxColorSleeping_Click);
            // 
            // chkShowMinorGridActogram
            // 
            this.chkShowMinorGridActogram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowMinorGridActogram.Checked = true;
            this.chkShowMinorGridActogram.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowMinorGridActogram.Location = new System.Drawing.Point(112, 536);
            this.chkShowMinorGridActogram.Name = "chkShowMinorGridActogram";
            this.chkShowMinorGridActogram.Size = new System.Drawing.Size(108, 36);
            this.chkShowMinorGridActogram.TabIndex = 43;
            this.chkShowMinorGridActogram.Text = "Show Hourly Ticks";
            this.chkShowMinorGridActogram.UseVisualStyleBackColor = true;
            this.chkShowMinorGridActogram.Visible = false;
            this.chkShowMinorGridActogram.CheckedChanged += new System.EventHandler(this.chkShowMinorGridActogram_CheckedChanged);
            // 
            // pictureLuxInfo
            // 
            this.pictureLuxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureLuxInfo.Enabled = false;
            this.pictureLuxInfo.Image = global::ShawshankLibrary.Properties.Resources.help;
            this.pictureLuxInfo.Location = new System.Drawing.Point(489, 544);
            this.pictureLuxInfo.Name = "pictureLuxInfo";
            this.pictureLuxInfo.Size = new System.Drawing.Size(16, 16);
            this.pictureLuxInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLuxInfo.TabIndex = 46;
            this.pictureLuxInfo.TabStop = false;
            this.pictureLuxInfo.MouseLeave += new System.EventHandler(this.pictureLuxInfo_MouseLeave);
            this.pictureLuxInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureLuxInfo_MouseMove);
            // 
            // lblSleepLux
            // 
            this.lblSleepLux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSleepLux.Enabled = false;
            this.lblSleepLux.ForeColor = System.Drawing.Color.Blue;
            this.lblSleepLux.Location = new System.Drawing.Point(437, 538);
            this.lblSleepLux.Name = "lblSleepLux";
            this.lblSleepLux.Size = new System.Drawing.Size(83, 26);
            this.lblSleepLux.TabIndex = 45;
            this.lblSleepLux.Text = "Lux Info        ";
            this.lblSleepLux.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSleepLux.MouseLeave += new System.EventHandler(this.lblSleepLux_MouseLeave);
            this.lblSleepLux.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSleepLux_MouseMove);
            // 
            // lblLoadingSleep
            // 
            this.lblLoadingSleep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoadingSleep.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingSleep.Location = new System.Drawing.Point(159, 209);
            this.lblLoadingSleep.Name = "lblLoadingSleep";
            this.lblLoadingSleep.Size = new System.Drawing.Size(361, 33);
            this.lblLoadingSleep.TabIndex = 44;
            this.lblLoadingSleep.Text = "Loading File...";
            this.lblLoadingSleep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoadingSleep.Visible = false;
            // 
            // progressSleep
            // 
            this.progressSleep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressSleep.Location = new System.Drawing.Point(165, 245);
            this.progressSleep.Name = "progressSleep";
            this.progressSleep.Size = new System.Drawing.Size(355, 52);
            this.progressSleep.TabIndex = 43;
            this.progressSleep.Visible = false;
            // 
            // cmdSleepEachEpoch
            // 
            this.cmdSleepEachEpoch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSleepEachEpoch.Enabled = false;
            this.cmdSleepEachEpoch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSleepEachEpoch.Location = new System.Drawing.Point(695, 535);
            this.cmdSleepEachEpoch.Name = "cmdSleepEachEpoch";
            this.cmdSleepEachEpoch.Size = new System.Drawing.Size(103, 37);
            this.cmdSleepEachEpoch.TabIndex = 11;
            this.cmdSleepEachEpoch.Text = "Show Sleep Epochs";
            this.cmdSleepEachEpoch.UseVisualStyleBackColor = true;
            this.cmdSleepEachEpoch.Click += new System.EventHandler(this.cmdSleepEachEpoch_Click);
            // 
            // lblTxtScale
            // 
            this.lblTxtScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTxtScale.AutoSize = true;
            this.lblTxtScale.Enabled = false;
            this.lblTxtScale.Location = new System.Drawing.Point(303, 543);
            this.lblTxtScale.Name = "lblTxtScale";
            this.lblTxtScale.Size = new System.Drawing.Size(67, 16);
            this.lblTxtScale.TabIndex = 41;
            this.lblTxtScale.Text = "Lux Scale:";
            // 
            // LuxScale
            // 
            this.LuxScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LuxScale.Enabled = false;
            this.LuxScale.Location = new System.Drawing.Point(376, 540);
            this.LuxScale.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.LuxScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LuxScale.Name = "LuxScale";
            this.LuxScale.Size = new System.Drawing.Size(55, 23);
            this.LuxScale.TabIndex = 42;
            this.LuxScale.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.LuxScale.ValueChanged += new System.EventHandler(this.LuxScale_ValueChanged);
            // 
            // chkSleepShowLux
            // 
            this.chkSleepShowLux.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSleepShowLux.AutoSize = true;
            this.chkSleepShowLux.Enabled = false;
            this.chkSleepShowLux.Location = new System.Drawing.Point(226, 542);
            this.chkSleepShowLux.Name = "chkSleepShowLux";
            this.chkSleepShowLux.Size = new System.Drawing.Size(46, 20);
            this.chkSleepShowLux.TabIndex = 40;
            this.chkSleepShowLux.Text = "Lux";
            this.chkSleepShowLux.UseVisualStyleBackColor = true;
            this.chkSleepShowLux.CheckedChanged += new System.EventHandler(this.chkSleepShowLux_CheckedChanged);
            // 
            // lblActScale
            // 
            this.lblActScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblActScale.AutoSize = true;
            this.lblActScale.Enabled = false;
            this.lblActScale.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActScale.Location = new System.Drawing.Point(6, 543);
            this.lblActScale.Name = "lblActScale";
            this.lblActScale.Size = new System.Drawing.Size(88, 16);
            this.lblActScale.TabIndex = 11;
            this.lblActScale.Text = "Activity Scale:";
            // 
            // ActivityScale
            // 
            this.ActivityScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ActivityScale.Enabled = false;
            this.ActivityScale.Location = new System.Drawing.Point(100, 540);
            this.ActivityScale.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.ActivityScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ActivityScale.Name = "ActivityScale";
            this.ActivityScale.Size = new System.Drawing.Size(55, 23);
            this.ActivityScale.TabIndex = 39;
            this.ActivityScale.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.ActivityScale.ValueChanged += new System.EventHandler(this.ActivityScale_ValueChanged);
            // 
            // cmdSaveSleepReport
            // 
            this.cmdSaveSleepReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSaveSleepReport.Enabled = false;
            this.cmdSaveSleepReport.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSaveSleepReport.Location = new System.Drawing.Point(842, 535);
            this.cmdSaveSleepReport.Name = "cmdSaveSleepReport";
            this.cmdSaveSleepReport.Size = new System.Drawing.Size(103, 37);
            this.cmdSaveSleepReport.TabIndex = 38;
            this.cmdSaveSleepReport.Text = "Save Sleep Report";
            this.cmdSaveSleepReport.UseVisualStyleBackColor = true;
            this.cmdSaveSleepReport.Click += new System.EventHandler(this.cmdSaveSleepReport_Click);
            // 
            // sleepTimesList
            // 
            this.sleepTimesList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sleepTimesList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sleepTimesList.FormattingEnabled = true;
            this.sleepTimesList.HorizontalScrollbar = true;
            this.sleepTimesList.ItemHeight = 14;
            this.sleepTimesList.Location = new System.Drawing.Point(695, 52);
            this.sleepTimesList.Name = "sleepTimesList";
            this.sleepTimesList.Size = new System.Drawing.Size(250, 158);
            this.sleepTimesList.TabIndex = 37;
            this.sleepTimesList.SelectedIndexChanged += new System.EventHandler(this.sleepTimesList_SelectedIndexChanged);
            // 
            // sleepGroupBox
            // 
            this.sleepGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sleepGroupBox.Controls.Add(this.chkShowSleepScore);
            this.sleepGroupBox.Controls.Add(this.SleepScoreColor);
            this.sleepGroupBox.Controls.Add(this.label21);
            this.sleepGroupBox.Controls.Add(this.SleepPeriodColor);
            this.sleepGroupBox.Controls.Add(this.outBedTime);
            this.sleepGroupBox.Controls.Add(this.outBedDate);
            this.sleepGroupBox.Controls.Add(this.inBedTime);
            this.sleepGroupBox.Controls.Add(this.inBedDate);
            this.sleepGroupBox.Controls.Add(this.lblOutBedDisplay);
            this.sleepGroupBox.Controls.Add(this.lblInBedDisplay);
            this.sleepGroupBox.Controls.Add(this.linkEditSleepOutBed);
            this.sleepGroupBox.Controls.Add(this.linkEditSleepInBed);
            this.sleepGroupBox.Controls.Add(this.linkSleepAwakeningsDetails);
            this.sleepGroupBox.Controls.Add(this.lblSleepTotalCounts);
            this.sleepGroupBox.Controls.Add(this.lblSleepAvgAwakening);
            this.sleepGroupBox.Controls.Add(this.lblSleepAwakenings);
            this.sleepGroupBox.Controls.Add(this.lblSeepTimeAwake);
            this.sleepGroupBox.Controls.Add(this.lblSleepTimeAsleep);
            this.sleepGroupBox.Controls.Add(this.lblSleepEfficiency);
            this.sleepGroupBox.Controls.Add(this.lblSleepLatency);
            this.sleepGroupBox.Controls.Add(this.lblSleepOnset);
            this.sleepGroupBox.Controls.Add(this.lblSleepOutBed);
            this.sleepGroupBox.Controls.Add(this.lblSleepInBed);
            this.sleepGroupBox.Enabled = false;
            this.sleepGroupBox.Location = new System.Drawing.Point(695, 256);
            this.sleepGroupBox.Name = "sleepGroupBox";
            this.sleepGroupBox.Size = new System.Drawing.Size(253, 273);
            this.sleepGroupBox.TabIndex = 36;
            this.sleepGroupBox.TabStop = false;
            this.sleepGroupBox.Text = "Sleep Score Information";
            this.sleepGroupBox.Visible = false;
            // 
            // chkShowSleepScore
            // 
            this.chkShowSleepScore.AutoSize = true;
            this.chkShowSleepScore.Checked = true;
            this.chkShowSleepScore.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowSleepScore.Location = new System.Drawing.Point(134, 246);
            this.chkShowSleepScore.Name = "chkShowSleepScore";
            this.chkShowSleepScore.Size = new System.Drawing.Size(94, 20);
            this.chkShowSleepScore.TabIndex = 57;
            this.chkShowSleepScore.Text = "Score Color";
            this.chkShowSleepScore.UseVisualStyleBackColor = true;
            this.chkShowSleepScore.CheckedChanged += new System.EventHandler(this.chkShowSleepScore_CheckedChanged);
            // 
            // SleepScoreColor
            // 
            this.SleepScoreColor.Location = new System.Drawing.Point(228, 246);
            this.SleepScoreColor.Name = "SleepScoreColor";
            this.SleepScoreColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.SleepScoreColor.TabIndex = 55;
            this.SleepScoreColor.UseVisualStyleBackColor = true;
            this.SleepScoreColor.Click += new System.EventHandler(this.SleepScoreColor_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(8, 249);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 14);
            this.label21.TabIndex = 54;
            this.label21.Text = "Period Color";
            // 
            // SleepPeriodColor
            // 
            this.SleepPeriodColor.Location = new System.Drawing.Point(86, 248);
            this.SleepPeriodColor.Name = "SleepPeriodColor";
            this.SleepPeriodColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.SleepPeriodColor.TabIndex = 53;
            this.SleepPeriodColor.UseVisualStyleBackColor = true;
            this.SleepPeriodColor.Click += new System.EventHandler(this.SleepPeriodColor_Click);
            // 
            // outBedTime
            // 
            this.outBedTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outBedTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.outBedTime.Location = new System.Drawing.Point(145, 41);
            this.outBedTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.outBedTime.Name = "outBedTime";
            this.outBedTime.ShowUpDown = true;
            this.outBedTime.Size = new System.Drawing.Size(74, 21);
            this.outBedTime.TabIndex = 19;
            this.outBedTime.Visible = false;
            // 
            // outBedDate
            // 
            this.outBedDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outBedDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.outBedDate.Location = new System.Drawing.Point(64, 41);
            this.outBedDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.outBedDate.Name = "outBedDate";
            this.outBedDate.Size = new System.Drawing.Size(78, 21);
            this.outBedDate.TabIndex = 18;
            this.outBedDate.Visible = false;
            // 
            // inBedTime
            // 
            this.inBedTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inBedTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.inBedTime.Location = new System.Drawing.Point(136, 18);
            this.inBedTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.inBedTime.Name = "inBedTime";
            this.inBedTime.ShowUpDown = true;
            this.inBedTime.Size = new System.Drawing.Size(74, 21);
            this.inBedTime.TabIndex = ColumnsInDeviceGrid;
            this.inBedTime.Visible = false;
            // 
            // inBedDate
            // 
            this.inBedDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inBedDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.inBedDate.Location = new System.Drawing.Point(55, 18);
            this.inBedDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.inBedDate.Name = "inBedDate";
            this.inBedDate.Size = new System.Drawing.Size(78, 21);
            this.inBedDate.TabIndex = 16;
            this.inBedDate.Visible = false;
            // 
            // lblOutBedDisplay
            // 
            this.lblOutBedDisplay.AutoSize = true;
            this.lblOutBedDisplay.Location = new System.Drawing.Point(61, 42);
            this.lblOutBedDisplay.Name = "lblOutBedDisplay";
            this.lblOutBedDisplay.Size = new System.Drawing.Size(0, 16);
            this.lblOutBedDisplay.TabIndex = 15;
            // 
            // lblInBedDisplay
            // 
            this.lblInBedDisplay.AutoSize = true;
            this.lblInBedDisplay.Location = new System.Drawing.Point(52, 19);
            this.lblInBedDisplay.Name = "lblInBedDisplay";
            this.lblInBedDisplay.Size = new System.Drawing.Size(0, 16);
            this.lblInBedDisplay.TabIndex = 14;
            // 
            // linkEditSleepOutBed
            // 
            this.linkEditSleepOutBed.AutoSize = true;
            this.linkEditSleepOutBed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkEditSleepOutBed.Location = new System.Drawing.Point(217, 44);
            this.linkEditSleepOutBed.Name = "linkEditSleepOutBed";
            this.linkEditSleepOutBed.Size = new System.Drawing.Size(40, 14);
            this.linkEditSleepOutBed.TabIndex = 13;
            this.linkEditSleepOutBed.TabStop = true;
            this.linkEditSleepOutBed.Text = "edit...";
            this.linkEditSleepOutBed.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditSleepOutBed_LinkClicked);
            // 
            // linkEditSleepInBed
            // 
            this.linkEditSleepInBed.AutoSize = true;
            this.linkEditSleepInBed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkEditSleepInBed.Location = new System.Drawing.Point(216, 21);
            this.linkEditSleepInBed.Name = "linkEditSleepInBed";
            this.linkEditSleepInBed.Size = new System.Drawing.Size(40, 14);
            this.linkEditSleepInBed.TabIndex = 12;
            this.linkEditSleepInBed.TabStop = true;
            this.linkEditSleepInBed.Text = "edit...";
            this.linkEditSleepInBed.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEditSleepInBed_LinkClicked);
            // 
            // linkSleepAwakeningsDetails
            // 
            this.linkSleepAwakeningsDetails.AutoSize = true;
            this.linkSleepAwakeningsDetails.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkSleepAwakeningsDetails.Location = new System.Drawing.Point(167, 157);
            this.linkSleepAwakeningsDetails.Name = "linkSleepAwakeningsDetails";
            this.linkSleepAwakeningsDetails.Size = new System.Drawing.Size(42, 14);
            this.linkSleepAwakeningsDetails.TabIndex = 11;
            this.linkSleepAwakeningsDetails.TabStop = true;
            this.linkSleepAwakeningsDetails.Text = "Details";
            this.linkSleepAwakeningsDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSleepAwakeningsDetails_LinkClicked);
            // 
            // lblSleepTotalCounts
            // 
            this.lblSleepTotalCounts.AutoSize = true;
            this.lblSleepTotalCounts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepTotalCounts.Location = new System.Drawing.Point(8, 204);
            this.lblSleepTotalCounts.Name = "lblSleepTotalCounts";
            this.lblSleepTotalCounts.Size = new System.Drawing.Size(81, 14);
            this.lblSleepTotalCounts.TabIndex = 10;
            this.lblSleepTotalCounts.Text = "Total Counts:";
            // 
            // lblSleepAvgAwakening
            // 
            this.lblSleepAvgAwakening.AutoSize = true;
            this.lblSleepAvgAwakening.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepAvgAwakening.Location = new System.Drawing.Point(8, 180);
            this.lblSleepAvgAwakening.Name = "lblSleepAvgAwakening";
            this.lblSleepAvgAwakening.Size = new System.Drawing.Size(96, 14);
            this.lblSleepAvgAwakening.TabIndex = 8;
            this.lblSleepAvgAwakening.Text = "Avg Awakening:";
            // 
            // lblSleepAwakenings
            // 
            this.lblSleepAwakenings.AutoSize = true;
            this.lblSleepAwakenings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepAwakenings.Location = new System.Drawing.Point(8, 157);
            this.lblSleepAwakenings.Name = "lblSleepAwakenings";
            this.lblSleepAwakenings.Size = new System.Drawing.Size(76, 14);
            this.lblSleepAwakenings.TabIndex = 7;
            this.lblSleepAwakenings.Text = "Awakenings:";
            // 
            // lblSeepTimeAwake
            // 
            this.lblSeepTimeAwake.AutoSize = true;
            this.lblSeepTimeAwake.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeepTimeAwake.Location = new System.Drawing.Point(8, 134);
            this.lblSeepTimeAwake.Name = "lblSeepTimeAwake";
            this.lblSeepTimeAwake.Size = new System.Drawing.Size(195, 14);
            this.lblSeepTimeAwake.TabIndex = 6;
            this.lblSeepTimeAwake.Text = "Wake After Sleep Onset (WASO):";
            // 
            // lblSleepTimeAsleep
            // 
            this.lblSleepTimeAsleep.AutoSize = true;
            this.lblSleepTimeAsleep.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepTimeAsleep.Location = new System.Drawing.Point(8, 111);
            this.lblSleepTimeAsleep.Name = "lblSleepTimeAsleep";
            this.lblSleepTimeAsleep.Size = new System.Drawing.Size(141, 14);
            this.lblSleepTimeAsleep.TabIndex = 5;
            this.lblSleepTimeAsleep.Text = "Total Sleep Time (TST):";
            // 
            // lblSleepEfficiency
            // 
            this.lblSleepEfficiency.AutoSize = true;
            this.lblSleepEfficiency.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepEfficiency.Location = new System.Drawing.Point(8, 226);
            this.lblSleepEfficiency.Name = "lblSleepEfficiency";
            this.lblSleepEfficiency.Size = new System.Drawing.Size(62, 14);
            this.lblSleepEfficiency.TabIndex = 4;
            this.lblSleepEfficiency.Text = "Efficiency:";
            // 
            // lblSleepLatency
            // 
            this.lblSleepLatency.AutoSize = true;
            this.lblSleepLatency.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepLatency.Location = new System.Drawing.Point(8, 88);
            this.lblSleepLatency.Name = "lblSleepLatency";
            this.lblSleepLatency.Size = new System.Drawing.Size(54, 14);
            this.lblSleepLatency.TabIndex = 3;
            this.lblSleepLatency.Text = "Latency:";
            // 
            // lblSleepOnset
            // 
            this.lblSleepOnset.AutoSize = true;
            this.lblSleepOnset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepOnset.Location = new System.Drawing.Point(8, 65);
            this.lblSleepOnset.Name = "lblSleepOnset";
            this.lblSleepOnset.Size = new System.Drawing.Size(78, 14);
            this.lblSleepOnset.TabIndex = 2;
            this.lblSleepOnset.Text = "Sleep Onset:";
            // 
            // lblSleepOutBed
            // 
            this.lblSleepOutBed.AutoSize = true;
            this.lblSleepOutBed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepOutBed.Location = new System.Drawing.Point(8, 42);
            this.lblSleepOutBed.Name = "lblSleepOutBed";
            this.lblSleepOutBed.Size = new System.Drawing.Size(57, 14);
            this.lblSleepOutBed.TabIndex = 1;
            this.lblSleepOutBed.Text = "Out Bed:";
            // 
            // lblSleepInBed
            // 
            this.lblSleepInBed.AutoSize = true;
            this.lblSleepInBed.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSleepInBed.Location = new System.Drawing.Point(8, 19);
            this.lblSleepInBed.Name = "lblSleepInBed";
            this.lblSleepInBed.Size = new System.Drawing.Size(47, 14);
            this.lblSleepInBed.TabIndex = 0;
            this.lblSleepInBed.Text = "In Bed:";
            // 
            // dualPanel
            // 
            this.dualPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dualPanel.AutoScroll = true;
            this.dualPanel.Controls.Add(this.dayNightImage);
            this.dualPanel.Location = new System.Drawing.Point(6, 38);
            this.dualPanel.Name = "dualPanel";
            this.dualPanel.Size = new System.Drawing.Size(683, 494);
            this.dualPanel.TabIndex = 35;
            this.dualPanel.Visible = false;
            this.dualPanel.Resize += new System.EventHandler(this.dualPanel_Resize);
            // 
            // dayNightImage
            // 
            this.dayNightImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dayNightImage.Image = global::ShawshankLibrary.Properties.Resources.actogram;
            this.dayNightImage.Location = new System.Drawing.Point(106, 3);
            this.dayNightImage.Name = "dayNightImage";
            this.dayNightImage.Size = new System.Drawing.Size(545, 23);
            this.dayNightImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.dayNightImage.TabIndex = 0;
            this.dayNightImage.TabStop = false;
            this.dayNightImage.Visible = false;
            // 
            // cmdSleepRemoveBed
            // 
            this.cmdSleepRemoveBed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSleepRemoveBed.Enabled = false;
            this.cmdSleepRemoveBed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSleepRemoveBed.Location = new System.Drawing.Point(824, 221);
            this.cmdSleepRemoveBed.Name = "cmdSleepRemoveBed";
            this.cmdSleepRemoveBed.Size = new System.Drawing.Size(120, 29);
            this.cmdSleepRemoveBed.TabIndex = 31;
            this.cmdSleepRemoveBed.Text = "Remove Sleep Period";
            this.cmdSleepRemoveBed.UseVisualStyleBackColor = true;
            this.cmdSleepRemoveBed.Click += new System.EventHandler(this.cmdSleepRemoveBed_Click);
            // 
            // cmdSleepAddBed
            // 
            this.cmdSleepAddBed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSleepAddBed.Enabled = false;
            this.cmdSleepAddBed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSleepAddBed.Location = new System.Drawing.Point(694, 221);
            this.cmdSleepAddBed.Name = "cmdSleepAddBed";
            this.cmdSleepAddBed.Size = new System.Drawing.Size(120, 29);
            this.cmdSleepAddBed.TabIndex = 30;
            this.cmdSleepAddBed.Text = "Add Sleep Period";
            this.cmdSleepAddBed.UseVisualStyleBackColor = true;
            this.cmdSleepAddBed.Click += new System.EventHandler(this.cmdSleepAddBed_Click);
            // 
            // cmdSelectSleepScoreData
            // 
            this.cmdSelectSleepScoreData.AutoSize = true;
            this.cmdSelectSleepScoreData.Location = new System.Drawing.Point(6, 6);
            this.cmdSelectSleepScoreData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmdSelectSleepScoreData.Name = "cmdSelectSleepScoreData";
            this.cmdSelectSleepScoreData.Size = new System.Drawing.Size(127, 26);
            this.cmdSelectSleepScoreData.TabIndex = 21;
            this.cmdSelectSleepScoreData.Text = "Select Dataset...";
            this.cmdSelectSleepScoreData.UseVisualStyleBackColor = true;
            this.cmdSelectSleepScoreData.Click += new System.EventHandler(this.cmdSelectSleepScoreData_Click);
            // 
            // tabPLM
            // 
            this.tabPLM.Controls.Add(this.plmControl1);
            this.tabPLM.Location = new System.Drawing.Point(4, 25);
            this.tabPLM.Name = "tabPLM";
            this.tabPLM.Size = new System.Drawing.Size(964, 596);
            this.tabPLM.TabIndex = 0;
            this.tabPLM.Text = "PLM Analysis";
            this.tabPLM.UseVisualStyleBackColor = true;
            // 
            // plmControl1
            // 
            this.plmControl1.AutoSize = true;
            this.plmControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.plmControl1.Dock = DockStyle.Fill;
            this.plmControl1.Name = "plmControl1";
            this.plmControl1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plmControl1.Location = new System.Drawing.Point(0, 0);
            this.plmControl1.MinimumSize = new System.Drawing.Size(958, 590);
            this.plmControl1.Size = new System.Drawing.Size(964, 596);
            this.plmControl1.TabIndex = 0;
            // 
            // tabGraphs
            // 
            this.tabGraphs.Controls.Add(this.lblGraphing);
            this.tabGraphs.Controls.Add(this.progressGraphing);
            this.tabGraphs.Controls.Add(this.linkGraphFile);
            this.tabGraphs.Controls.Add(this.cmdSelectGraphDataset);
            this.tabGraphs.Controls.Add(this.tabGraph);
            this.tabGraphs.Location = new System.Drawing.Point(4, 25);
            this.tabGraphs.Name = "tabGraphs";
            this.tabGraphs.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphs.Size = new System.Drawing.Size(964, 596);
            this.tabGraphs.TabIndex = 4;
            this.tabGraphs.Text = "Graphing";
            this.tabGraphs.UseVisualStyleBackColor = true;
            // 
            // lblGraphing
            // 
            this.lblGraphing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lblGraphing.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphing.Location = new System.Drawing.Point(200, 223);
            this.lblGraphing.Name = "lblGraphing";
            this.lblGraphing.Size = new System.Drawing.Size(361, 33);
            this.lblGraphing.TabIndex = 1;
            this.lblGraphing.Text = "Loading File...";
            this.lblGraphing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblGraphing.Visible = false;
            // 
            // progressGraphing
            // 
            this.progressGraphing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.progressGraphing.Location = new System.Drawing.Point(200, 274);
            this.progressGraphing.Name = "progressGraphing";
            this.progressGraphing.Size = new System.Drawing.Size(355, 52);
            this.progressGraphing.TabIndex = 0;
            this.progressGraphing.Visible = false;
            // 
            // linkGraphFile
            // 
            this.linkGraphFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkGraphFile.Enabled = false;
            this.linkGraphFile.Location = new System.Drawing.Point(139, 11);
            this.linkGraphFile.Name = "linkGraphFile";
            this.linkGraphFile.Size = new System.Drawing.Size(819, 18);
            this.linkGraphFile.TabIndex = 57;
            this.linkGraphFile.TabStop = true;
            this.linkGraphFile.Text = "N/A";
            this.linkGraphFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGraphFile_LinkClicked);
            // 
            // cmdSelectGraphDataset
            // 
            this.cmdSelectGraphDataset.Location = new System.Drawing.Point(6, 6);
            this.cmdSelectGraphDataset.Name = "cmdSelectGraphDataset";
            this.cmdSelectGraphDataset.Size = new System.Drawing.Size(127, 26);
            this.cmdSelectGraphDataset.TabIndex = 1;
            this.cmdSelectGraphDataset.Text = "Select Dataset...";
            this.cmdSelectGraphDataset.UseVisualStyleBackColor = true;
            this.cmdSelectGraphDataset.Click += new System.EventHandler(this.cmdSelectGraphDataset_Click);
            // 
            // tabGraph
            // 
            this.tabGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabGraph.Controls.Add(this.tabGraphDaily);
            this.tabGraph.Controls.Add(this.tabGraphInclinometer);
            this.tabGraph.Location = new System.Drawing.Point(6, 38);
            this.tabGraph.Name = "tabGraph";
            this.tabGraph.SelectedIndex = 0;
            this.tabGraph.Size = new System.Drawing.Size(939, 537);
            this.tabGraph.TabIndex = 56;
            // 
            // tabGraphDaily
            // 
            this.tabGraphDaily.Controls.Add(this.cmdExportDailyPDF);
            this.tabGraphDaily.Controls.Add(this.lblGraphModeInfo);
            this.tabGraphDaily.Controls.Add(this.groupGraph);
            this.tabGraphDaily.Controls.Add(this.CutPointColor);
            this.tabGraphDaily.Controls.Add(this.chkGraphEqualAxis);
            this.tabGraphDaily.Controls.Add(this.chkGraphShowCutPoints);
            this.tabGraphDaily.Controls.Add(this.graphActScale);
            this.tabGraphDaily.Controls.Add(this.chkGraphEqualAxis2);
            this.tabGraphDaily.Controls.Add(this.graphMiscScale);
            this.tabGraphDaily.Controls.Add(this.graphPanel);
            this.tabGraphDaily.Location = new System.Drawing.Point(4, 25);
            this.tabGraphDaily.Name = "tabGraphDaily";
            this.tabGraphDaily.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraphDaily.Size = new System.Drawing.Size(931, 508);
            this.tabGraphDaily.TabIndex = 0;
            this.tabGraphDaily.Text = "Daily Graphs";
            this.tabGraphDaily.UseVisualStyleBackColor = true;

            // 
            // cmdExportDailyPDF
            // 
            this.cmdExportDailyPDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExportDailyPDF.Enabled = false;
            this.cmdExportDailyPDF.Location = new System.Drawing.Point(758, 6);
            this.cmdExportDailyPDF.Name = "cmdExportDailyPDF";
            this.cmdExportDailyPDF.Size = new System.Drawing.Size(105, 25);
            this.cmdExportDailyPDF.TabIndex = 58;
            this.cmdExportDailyPDF.Text = "Export to PDF...";
            this.cmdExportDailyPDF.UseVisualStyleBackColor = true;
            this.cmdExportDailyPDF.Click += new System.EventHandler(this.cmdExportGraphPDF_Click);

            // 
            // lblGraphModeInfo
            // 
            this.lblGraphModeInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGraphModeInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphModeInfo.Location = new System.Drawing.Point(707, 273);
            this.lblGraphModeInfo.Name = "lblGraphModeInfo";
            this.lblGraphModeInfo.Size = new System.Drawing.Size(218, 183);
            this.lblGraphModeInfo.TabIndex = 42;
            this.lblGraphModeInfo.Text = "Lux Scale:";
            this.lblGraphModeInfo.Visible = false;

            // 
            // groupGraph
            // 
            this.groupGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupGraph.Controls.Add(this.vmColor);
            this.groupGraph.Controls.Add(this.chkGraphVM);
            this.groupGraph.Controls.Add(this.StepsColor);
            this.groupGraph.Controls.Add(this.HRColor);
            this.groupGraph.Controls.Add(this.LuxColor);
            this.groupGraph.Controls.Add(this.InclinometerColor);
            this.groupGraph.Controls.Add(this.axis3Color);
            this.groupGraph.Controls.Add(this.axis2Color);
            this.groupGraph.Controls.Add(this.axis1Color);
            this.groupGraph.Controls.Add(this.chkGraphNone);
            this.groupGraph.Controls.Add(this.chkGraphIncline);
            this.groupGraph.Controls.Add(this.chkGraphAxis3);
            this.groupGraph.Controls.Add(this.chkGraphLux);
            this.groupGraph.Controls.Add(this.chkGraphAxis2);
            this.groupGraph.Controls.Add(this.chkGraphHR);
            this.groupGraph.Controls.Add(this.chkGraphAxis1);
            this.groupGraph.Controls.Add(this.chkGraphSteps);
            this.groupGraph.Enabled = false;
            this.groupGraph.Location = new System.Drawing.Point(707, 32);
            this.groupGraph.Name = "groupGraph";
            this.groupGraph.Size = new System.Drawing.Size(218, 151);
            this.groupGraph.TabIndex = 4;
            this.groupGraph.TabStop = false;
            this.groupGraph.Text = "Mode Options";

            // 
            // vmColor
            // 
            this.vmColor.Location = new System.Drawing.Point(64, 101);
            this.vmColor.Name = "vmColor";
            this.vmColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.vmColor.TabIndex = 54;
            this.vmColor.UseVisualStyleBackColor = true;
            this.vmColor.Click += new System.EventHandler(this.vmColor_Click);
            // 
            // chkGraphVM
            // 
            this.chkGraphVM.AutoSize = true;
            this.chkGraphVM.Location = new System.Drawing.Point(6, 100);
            this.chkGraphVM.Name = "chkGraphVM";
            this.chkGraphVM.Size = new System.Drawing.Size(45, 20);
            this.chkGraphVM.TabIndex = 53;
            this.chkGraphVM.Text = "VM";
            this.chkGraphVM.UseVisualStyleBackColor = true;
            this.chkGraphVM.CheckedChanged += new System.EventHandler(this.chkGraphVM_CheckedChanged);
            // 
            // StepsColor
            // 
            this.StepsColor.Location = new System.Drawing.Point(193, 24);
            this.StepsColor.Name = "StepsColor";
            this.StepsColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.StepsColor.TabIndex = 52;
            this.StepsColor.UseVisualStyleBackColor = true;
            this.StepsColor.Click += new System.EventHandler(this.StepsColor_Click);
            // 
            // HRColor
            // 
            this.HRColor.Location = new System.Drawing.Point(193, 50);
            this.HRColor.Name = "HRColor";
            this.HRColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.HRColor.TabIndex = 51;
            this.HRColor.UseVisualStyleBackColor = true;
            this.HRColor.Click += new System.EventHandler(this.HRColor_Click);
            // 
            // LuxColor
            // 
            this.LuxColor.Location = new System.Drawing.Point(193, 76);
            this.LuxColor.Name = "LuxColor";
            this.LuxColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.LuxColor.TabIndex = 50;
            this.LuxColor.UseVisualStyleBackColor = true;
            this.LuxColor.Click += new System.EventHandler(this.LuxColor_Click);
            // 
            // InclinometerColor
            // 
            this.InclinometerColor.Location = new System.Drawing.Point(193, 102);
            this.InclinometerColor.Name = "InclinometerColor";
            this.InclinometerColor.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.InclinometerColor.TabIndex = 49;
            this.InclinometerColor.UseVisualStyleBackColor = true;
            this.InclinometerColor.Click += new System.EventHandler(this.InclinometerColor_Click);
            // 
            // axis3Color
            // 
            this.axis3Color.Location = new System.Drawing.Point(64, 75);
            this.axis3Color.Name = "axis3Color";
            this.axis3Color.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.axis3Color.TabIndex = 48;
            this.axis3Color.UseVisualStyleBackColor = true;
            this.axis3Color.Click += new System.EventHandler(this.axis3Color_Click);
            // 
            // axis2Color
            // 
            this.axis2Color.Location = new System.Drawing.Point(64, 49);
            this.axis2Color.Name = "axis2Color";
            this.axis2Color.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.axis2Color.TabIndex = 47;
            this.axis2Color.UseVisualStyleBackColor = true;
            this.axis2Color.Click += new System.EventHandler(this.axis2Color_Click);
            // 
            // axis1Color
            // 
            this.axis1Color.Location = new System.Drawing.Point(64, 23);
            this.axis1Color.Name = "axis1Color";
            this.axis1Color.Size = new System.Drawing.Size(19, ColumnsInDeviceGrid);
            this.axis1Color.TabIndex = 46;
            this.axis1Color.UseVisualStyleBackColor = true;
            this.axis1Color.Click += new System.EventHandler(this.axis1Color_Click);

            // 
            // chkGraphNone
            // 
            this.chkGraphNone.AutoSize = true;
            this.chkGraphNone.Checked = true;
            this.chkGraphNone.Location = new System.Drawing.Point(98, 125);
            this.chkGraphNone.Name = "chkGraphNone";
            this.chkGraphNone.Size = new System.Drawing.Size(55, 20);
            this.chkGraphNone.TabIndex = 45;
            this.chkGraphNone.TabStop = true;
            this.chkGraphNone.Text = "None";
            this.chkGraphNone.UseVisualStyleBackColor = true;
            this.chkGraphNone.CheckedChanged += new System.EventHandler(this.chkGraphNone_CheckedChanged);
            // 
            // chkGraphIncline
            // 
            this.chkGraphIncline.AutoSize = true;
            this.chkGraphIncline.Location = new System.Drawing.Point(98, 100);
            this.chkGraphIncline.Name = "chkGraphIncline";
            this.chkGraphIncline.Size = new System.Drawing.Size(97, 20);
            this.chkGraphIncline.TabIndex = 44;
            this.chkGraphIncline.TabStop = true;
            this.chkGraphIncline.Text = "Inclinometer";
            this.chkGraphIncline.UseVisualStyleBackColor = true;
            this.chkGraphIncline.CheckedChanged += new System.EventHandler(this.chkGraphIncline_CheckedChanged_1);
            // 
            // chkGraphAxis3
            // 
            this.chkGraphAxis3.AutoSize = true;
            this.chkGraphAxis3.Location = new System.Drawing.Point(6, 74);
            this.chkGraphAxis3.Name = "chkGraphAxis3";
            this.chkGraphAxis3.Size = new System.Drawing.Size(61, 20);
            this.chkGraphAxis3.TabIndex = 2;
            this.chkGraphAxis3.Text = "Axis 3";
            this.chkGraphAxis3.UseVisualStyleBackColor = true;
            this.chkGraphAxis3.CheckedChanged += new System.EventHandler(this.chkGraphAxis3_CheckedChanged);
            // 
            // chkGraphLux
            // 
            this.chkGraphLux.AutoSize = true;
            this.chkGraphLux.Location = new System.Drawing.Point(98, 74);
            this.chkGraphLux.Name = "chkGraphLux";
            this.chkGraphLux.Size = new System.Drawing.Size(45, 20);
            this.chkGraphLux.TabIndex = 43;
            this.chkGraphLux.TabStop = true;
            this.chkGraphLux.Text = "Lux";
            this.chkGraphLux.UseVisualStyleBackColor = true;
            this.chkGraphLux.CheckedChanged += new System.EventHandler(this.chkGraphLux_CheckedChanged);
            // 
            // chkGraphAxis2
            // 
            this.chkGraphAxis2.AutoSize = true;
            this.chkGraphAxis2.Location = new System.Drawing.Point(6, 48);
            this.chkGraphAxis2.Name = "chkGraphAxis2";
            this.chkGraphAxis2.Size = new System.Drawing.Size(61, 20);
            this.chkGraphAxis2.TabIndex = 1;
            this.chkGraphAxis2.Text = "Axis 2";
            this.chkGraphAxis2.UseVisualStyleBackColor = true;
            this.chkGraphAxis2.CheckedChanged += new System.EventHandler(this.chkGraphAxis2_CheckedChanged);
            // 
            // chkGraphHR
            // 
            this.chkGraphHR.AutoSize = true;
            this.chkGraphHR.Location = new System.Drawing.Point(98, 48);
            this.chkGraphHR.Name = "chkGraphHR";
            this.chkGraphHR.Size = new System.Drawing.Size(87, 20);
            this.chkGraphHR.TabIndex = 42;
            this.chkGraphHR.TabStop = true;
        }

        #endregion
    }
}
