/*
 * Creates the main window's menus, dialogs, timer and context menus, wires their click handlers,
 * then continues setup in four more initialization methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic;

namespace ShawshankLibrary
{
	public partial class Main : Form
	{
		/// <summary>
		/// Several items share one click handler: both the .DAT and .CSV import items, and the
		/// three disabled bold section headings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importExportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.epochToEpochToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dATAGDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cSVAGDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aWCAGDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aWFAGDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aGDDATToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aGDCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aGDDataTableCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aGDMatlabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.rawToEpochToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.rawToRawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gT3XCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.reIntegrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.aGDPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.loadTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.templateEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.communicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showDownloadFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showCSVFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateFirmwareFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateFirmwareFromServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printSleepLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.clinicalReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.technicalSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewWelcomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.deactivateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.displayactivationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.checkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutActiLifeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exceptionTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generalExceptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.argumentExceptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.threadingExceptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deviceExceptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.metaDataTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.tmrCheckDevices = new System.Windows.Forms.Timer(this.components);
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.menuSleep = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addNewInBed = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteAllSleepPeriodsDay = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteAllSleepPeriods = new System.Windows.Forms.ToolStripMenuItem();
			this.adjustInBedTime = new System.Windows.Forms.ToolStripMenuItem();
			this.adjustOutBedTime = new System.Windows.Forms.ToolStripMenuItem();
			this.finishedEnteringBedTimes = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteCurrentSleepPeriod = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelSleepMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.panelTemplateDisplay = new System.Windows.Forms.Panel();
			this.pictureHelpTemplate = new System.Windows.Forms.PictureBox();
			this.lblTemplate = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStripAddWTV = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tipWhatsThis = new System.Windows.Forms.ToolTip(this.components);
			this.cmdAutoScoreSleep = new System.Windows.Forms.Button();
			this.pictureCustomSleepAlgorithmHelp = new System.Windows.Forms.PictureBox();
			this.tabMain = new System.Windows.Forms.CustomTabControl();
			this.tabDevices = new System.Windows.Forms.TabPage();
			this.gridDevices = new SourceGrid.Grid();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolStripDevices = new System.Windows.Forms.ToolStrip();
			this.toolStripInit = new System.Windows.Forms.ToolStripButton();
			this.toolStripDownload = new System.Windows.Forms.ToolStripButton();
			this.toolStripRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripRefreshAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripIdentify = new System.Windows.Forms.ToolStripButton();
			this.tabWearTimeValidation = new System.Windows.Forms.TabPage();
			this.imgNotPro1 = new System.Windows.Forms.PictureBox();
			this.panelWearTime = new System.Windows.Forms.Panel();
			this.panelWearTimeButtons = new System.Windows.Forms.Panel();
			this.cmdScoreAnalyzeValid = new System.Windows.Forms.Button();
			this.cmdSaveWearTimeValidationToCSV = new System.Windows.Forms.Button();
			this.cmdWearTimeValidationResults = new System.Windows.Forms.Button();
			this.cmdRemoveDatasetFromWearTimeValidation = new System.Windows.Forms.Button();
			this.cmdAddDirectoryToWearTimeValidation = new System.Windows.Forms.Button();
			this.cmdAddDataSetToWearTimeValidation = new System.Windows.Forms.Button();
			this.gridWearTimeValidation = new SourceGrid.Grid();
			this.groupNew1 = new System.Windows.Forms.GroupBox();
			this.linkLabel5 = new System.Windows.Forms.LinkLabel();
			this.label55 = new System.Windows.Forms.Label();
			this.linkLabel3 = new System.Windows.Forms.LinkLabel();
			this.label53 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkWTVIgnoreWearPeriods = new System.Windows.Forms.CheckBox();
			this.comboBoxWTVIgnoreWearPeriods = new System.Windows.Forms.ComboBox();
			this.numericWTVIgnoreWearPeriods = new System.Windows.Forms.NumericUpDown();
			this.numericWTVFlagEntireDay = new System.Windows.Forms.NumericUpDown();
			this.chkWTVFlagEntireDay = new System.Windows.Forms.CheckBox();
			this.comboBoxWTVFlagEntireDay = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label54 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.txtFloatMaxCount = new System.Windows.Forms.NumericUpDown();
			this.chkWTVUseActivityThreshold = new System.Windows.Forms.CheckBox();
			this.label33 = new System.Windows.Forms.Label();
			this.txtFloatMinutes = new System.Windows.Forms.NumericUpDown();
			this.comboBoxWTVNonWearAfter = new System.Windows.Forms.ComboBox();
			this.comboBoxWTVTolerance = new System.Windows.Forms.ComboBox();
			this.comboBoxWTVActivityFloor = new System.Windows.Forms.ComboBox();
			this.txtFloatDropTime = new System.Windows.Forms.NumericUpDown();
			this.chkFloatVM = new System.Windows.Forms.CheckBox();
			this.label28 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label48 = new System.Windows.Forms.Label();
			this.btnSaveWTVSettings = new System.Windows.Forms.Button();
			this.linkChangeWTVNew = new System.Windows.Forms.LinkLabel();
			this.groupBoxWearTimeCriteria = new System.Windows.Forms.GroupBox();
			this.linkChangeWTVOld = new System.Windows.Forms.LinkLabel();
			this.pictureHelpWTV = new System.Windows.Forms.PictureBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtMaxCount = new System.Windows.Forms.NumericUpDown();
			this.label19 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtMinCount = new System.Windows.Forms.NumericUpDown();
			this.cmdRestoreSCDefault = new System.Windows.Forms.Button();
			this.txtWeekEnd = new System.Windows.Forms.NumericUpDown();
			this.cmdSaveSCDefault = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtMinZeros = new System.Windows.Forms.NumericUpDown();
			this.txtWeekDay = new System.Windows.Forms.NumericUpDown();
			this.txtMinWearTime = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.optZeros = new System.Windows.Forms.RadioButton();
			this.txtMinDays = new System.Windows.Forms.NumericUpDown();
			this.optPercent = new System.Windows.Forms.RadioButton();
			this.txtPercent = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.tabDataScoring2 = new System.Windows.Forms.TabPage();
			this.dataScoring1 = new ShawshankLibrary.Controls.DataScoring();
			this.tabSleepScoring = new System.Windows.Forms.TabPage();
			this.linkLabel9 = new System.Windows.Forms.LinkLabel();
			this.chkLuxActoGram = new System.Windows.Forms.CheckBox();
			this.linkSleepFile = new System.Windows.Forms.LinkLabel();
			this.imgNotPro3 = new System.Windows.Forms.PictureBox();
			this.panelSleepAlgorithm = new System.Windows.Forms.Panel();
			this.linkEditParameters = new System.Windows.Forms.LinkLabel();
			this.label57 = new System.Windows.Forms.Label();
			this.cmbSleepScoreFormula = new System.Windows.Forms.ComboBox();
			this.cmdSaveActoGramImage = new System.Windows.Forms.Button();
			this.optActoGramView = new System.Windows.Forms.RadioButton();
			this.optNormalView = new System.Windows.Forms.RadioButton();
			this.lblGraphPerActoGram = new System.Windows.Forms.Label();
			this.chkShowMajorGridActoGram = new System.Windows.Forms.CheckBox();
			this.ActivityColorSleep = new System.Windows.Forms.Button();
			this.numberDaysInActoGram = new System.Windows.Forms.NumericUpDown();
			this.LuxColorSleeping = new System.Windows.Forms.Button();
			this.chkShowMinorGridActogram = new System.Windows.Forms.CheckBox();
			this.pictureLuxInfo = new System.Windows.Forms.PictureBox();
			this.lblSleepLux = new System.Windows.Forms.Label();
			this.lblLoadingSleep = new System.Windows.Forms.Label();
			this.progressSleep = new System.Windows.Forms.ProgressBar();
			this.cmdSleepEachEpoch = new System.Windows.Forms.Button();
			this.lblTxtScale = new System.Windows.Forms.Label();
			this.LuxScale = new System.Windows.Forms.NumericUpDown();
			this.chkSleepShowLux = new System.Windows.Forms.CheckBox();
			this.lblActScale = new System.Windows.Forms.Label();
			this.ActivityScale = new System.Windows.Forms.NumericUpDown();
			this.cmdSaveSleepReport = new System.Windows.Forms.Button();
			this.sleepTimesList = new System.Windows.Forms.ListBox();
			this.sleepGroupBox = new System.Windows.Forms.GroupBox();
			this.chkShowSleepScore = new System.Windows.Forms.CheckBox();
			this.SleepScoreColor = new System.Windows.Forms.Button();
			this.label21 = new System.Windows.Forms.Label();
			this.SleepPeriodColor = new System.Windows.Forms.Button();
			this.outBedTime = new System.Windows.Forms.DateTimePicker();
			this.outBedDate = new System.Windows.Forms.DateTimePicker();
			this.inBedTime = new System.Windows.Forms.DateTimePicker();
			this.inBedDate = new System.Windows.Forms.DateTimePicker();
			this.lblOutBedDisplay = new System.Windows.Forms.Label();
			this.lblInBedDisplay = new System.Windows.Forms.Label();
			this.linkEditSleepOutBed = new System.Windows.Forms.LinkLabel();
			this.linkEditSleepInBed = new System.Windows.Forms.LinkLabel();
			this.linkSleepAwakeningsDetails = new System.Windows.Forms.LinkLabel();
			this.lblSleepTotalCounts = new System.Windows.Forms.Label();
			this.lblSleepAvgAwakening = new System.Windows.Forms.Label();
			this.lblSleepAwakenings = new System.Windows.Forms.Label();
			this.lblSeepTimeAwake = new System.Windows.Forms.Label();
			this.lblSleepTimeAsleep = new System.Windows.Forms.Label();
			this.lblSleepEfficiency = new System.Windows.Forms.Label();
			this.lblSleepLatency = new System.Windows.Forms.Label();
			this.lblSleepOnset = new System.Windows.Forms.Label();
			this.lblSleepOutBed = new System.Windows.Forms.Label();
			this.lblSleepInBed = new System.Windows.Forms.Label();
			this.dualPanel = new System.Windows.Forms.Panel();
			this.dayNightImage = new System.Windows.Forms.PictureBox();
			this.cmdSleepRemoveBed = new System.Windows.Forms.Button();
			this.cmdSleepAddBed = new System.Windows.Forms.Button();
			this.cmdSelectSleepScoreData = new System.Windows.Forms.Button();
			this.tabPLM = new System.Windows.Forms.TabPage();
			this.plmControl1 = new ShawshankLibrary.Controls.PLMControl();
			this.tabGraphs = new System.Windows.Forms.TabPage();
			this.lblGraphing = new System.Windows.Forms.Label();
			this.progressGraphing = new System.Windows.Forms.ProgressBar();
			this.linkGraphFile = new System.Windows.Forms.LinkLabel();
			this.cmdSelectGraphDataset = new System.Windows.Forms.Button();
			this.tabGraph = new System.Windows.Forms.TabControl();
			this.tabGraphDaily = new System.Windows.Forms.TabPage();
			this.cmdExportDailyPDF = new System.Windows.Forms.Button();
			this.lblGraphModeInfo = new System.Windows.Forms.Label();
			this.groupGraph = new System.Windows.Forms.GroupBox();
			this.vmColor = new System.Windows.Forms.Button();
			this.chkGraphVM = new System.Windows.Forms.CheckBox();
			this.StepsColor = new System.Windows.Forms.Button();
			this.HRColor = new System.Windows.Forms.Button();
			this.LuxColor = new System.Windows.Forms.Button();
			this.InclinometerColor = new System.Windows.Forms.Button();
			this.axis3Color = new System.Windows.Forms.Button();
			this.axis2Color = new System.Windows.Forms.Button();
			this.axis1Color = new System.Windows.Forms.Button();
			this.chkGraphNone = new System.Windows.Forms.RadioButton();
			this.chkGraphIncline = new System.Windows.Forms.RadioButton();
			this.chkGraphAxis3 = new System.Windows.Forms.CheckBox();
			this.chkGraphLux = new System.Windows.Forms.RadioButton();
			this.chkGraphAxis2 = new System.Windows.Forms.CheckBox();
			this.chkGraphHR = new System.Windows.Forms.RadioButton();
			this.chkGraphAxis1 = new System.Windows.Forms.CheckBox();
			this.chkGraphSteps = new System.Windows.Forms.RadioButton();
			this.CutPointColor = new System.Windows.Forms.Button();
			this.chkGraphEqualAxis = new System.Windows.Forms.CheckBox();
			this.chkGraphShowCutPoints = new System.Windows.Forms.CheckBox();
			this.graphActScale = new System.Windows.Forms.NumericUpDown();
			this.chkGraphEqualAxis2 = new System.Windows.Forms.CheckBox();
			this.graphMiscScale = new System.Windows.Forms.NumericUpDown();
			this.graphPanel = new System.Windows.Forms.Panel();
			this.imgNotPro4 = new System.Windows.Forms.PictureBox();
			this.tabGraphInclinometer = new System.Windows.Forms.TabPage();
			this.cmdSaveNotes = new System.Windows.Forms.Button();
			this.panelIncColors = new System.Windows.Forms.Panel();
			this.groupIncColors = new System.Windows.Forms.GroupBox();
			this.lblOff = new System.Windows.Forms.Label();
			this.incSittingColor = new System.Windows.Forms.Button();
			this.incStandingColor = new System.Windows.Forms.Button();
			this.label42 = new System.Windows.Forms.Label();
			this.lblLying = new System.Windows.Forms.Label();
			this.incLyingColor = new System.Windows.Forms.Button();
			this.lblSitting = new System.Windows.Forms.Label();
			this.incOffColor = new System.Windows.Forms.Button();
			this.inclinMonthCalendar = new System.Windows.Forms.MonthCalendar();
			this.inclinometerPanel = new System.Windows.Forms.Panel();
			this.panelIncStats = new System.Windows.Forms.Panel();
			this.lblWornOn = new System.Windows.Forms.Label();
			this.lblIncTotalStanding = new System.Windows.Forms.Label();
			this.lblSittingPercent = new System.Windows.Forms.Label();
			this.lblLyingPercent = new System.Windows.Forms.Label();
			this.lblStandingPercent = new System.Windows.Forms.Label();
			this.lblOffPercent = new System.Windows.Forms.Label();
			this.panelSitting = new System.Windows.Forms.Panel();
			this.panelLying = new System.Windows.Forms.Panel();
			this.panelStanding = new System.Windows.Forms.Panel();
			this.panelOff = new System.Windows.Forms.Panel();
			this.label50 = new System.Windows.Forms.Label();
			this.lblIncTotalSitting = new System.Windows.Forms.Label();
			this.lblIncTotalLying = new System.Windows.Forms.Label();
			this.lblIncTotalOff = new System.Windows.Forms.Label();
			this.labelIncNotWorn = new System.Windows.Forms.Label();
			this.labelIncWorn = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lblHourlyInclinometerGraphs = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.chartInclinometerPie = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.cmdExportInclinometerPDF = new System.Windows.Forms.Button();
			this.label32 = new System.Windows.Forms.Label();
			this.txtInclinometerNotes = new System.Windows.Forms.RichTextBox();
			this.pictureNoIncline = new System.Windows.Forms.PictureBox();
			this.imgNotPro6 = new System.Windows.Forms.PictureBox();
			this.tabDataComparison = new System.Windows.Forms.TabPage();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.groupNHANESSubject = new System.Windows.Forms.GroupBox();
			this.lblInsufficientData = new System.Windows.Forms.LinkLabel();
			this.chkNHANESUseValidated = new System.Windows.Forms.CheckBox();
			this.lblNHANESTotalSubjects = new System.Windows.Forms.Label();
			this.cmdNHANESEditFiles = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.panelDataComparisonGraphChecks = new System.Windows.Forms.Panel();
			this.label20 = new System.Windows.Forms.Label();
			this.chkNHANESGenderGraph = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.chkNHANESEEGraph = new System.Windows.Forms.CheckBox();
			this.subjectDataColor = new System.Windows.Forms.Button();
			this.chkNHANESAgeGraph = new System.Windows.Forms.CheckBox();
			this.chkNHANESWeightGraph = new System.Windows.Forms.CheckBox();
			this.nhanesDataColor = new System.Windows.Forms.Button();
			this.chkNHANESHeightGraph = new System.Windows.Forms.CheckBox();
			this.chkNHANESBMIGraph = new System.Windows.Forms.CheckBox();
			this.chkNHANESCountGraph = new System.Windows.Forms.CheckBox();
			this.label29 = new System.Windows.Forms.Label();
			this.panelDataComparisonCalc = new System.Windows.Forms.Panel();
			this.cmdDataComparisonCalculate = new System.Windows.Forms.Button();
			this.lblDataComparisonNHANESSubjects = new System.Windows.Forms.Label();
			this.lblDataComparisonYourSubjects = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.cmdDataComparisonExport = new System.Windows.Forms.Button();
			this.panelDataComparisonGraphs = new System.Windows.Forms.Panel();
			this.imgNotPro5 = new System.Windows.Forms.PictureBox();
			this.lblLoadingNHANES = new System.Windows.Forms.Label();
			this.progressNHANES = new System.Windows.Forms.ProgressBar();
			this.groupNHANESCompare = new System.Windows.Forms.GroupBox();
			this.panelNHANESHeightFtRange = new System.Windows.Forms.Panel();
			this.txtNHANESHeightMinIn = new System.Windows.Forms.TextBox();
			this.label41 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.txtNHANESHeightMinFt = new System.Windows.Forms.TextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.txtNHANESHeightMaxFt = new System.Windows.Forms.TextBox();
			this.txtNHANESHeightMaxIn = new System.Windows.Forms.TextBox();
			this.label38 = new System.Windows.Forms.Label();
			this.panelNHANESHeightInRange = new System.Windows.Forms.Panel();
			this.lblNHANESHeightUnitMax = new System.Windows.Forms.Label();
			this.lblNHANESHeightUnitMin = new System.Windows.Forms.Label();
			this.txtNHANESHeightMaxCm = new System.Windows.Forms.TextBox();
			this.label44 = new System.Windows.Forms.Label();
			this.txtNHANESHeightMinCm = new System.Windows.Forms.TextBox();
			this.cmbNHANESBMI = new System.Windows.Forms.ComboBox();
			this.chkDataComparisonApplyFilter = new System.Windows.Forms.CheckBox();
			this.cmbNHANESHeight = new System.Windows.Forms.ComboBox();
			this.cmbNHANESAge = new System.Windows.Forms.ComboBox();
			this.cmbNHANESWeight = new System.Windows.Forms.ComboBox();
			this.panelNHANESBMIRange = new System.Windows.Forms.Panel();
			this.txtNHANESBMIMax = new System.Windows.Forms.TextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.txtNHANESBMIMin = new System.Windows.Forms.TextBox();
			this.panelNHANESWeightRange = new System.Windows.Forms.Panel();
			this.lblNHANESWeightUnitMax = new System.Windows.Forms.Label();
			this.lblNHANESWeightUnitMin = new System.Windows.Forms.Label();
			this.txtNHANESWeightMax = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.txtNHANESWeightMin = new System.Windows.Forms.TextBox();
			this.panelNHANESAgeRange = new System.Windows.Forms.Panel();
			this.txtNHANESAgeMax = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.txtNHANESAgeMin = new System.Windows.Forms.TextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.comboNHANESGender = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.tabDataVault = new System.Windows.Forms.TabPage();
			this.vaultTabControl1 = new ShawshankLibrary.Controls.VaultTabControl();
			this.menuStrip1.SuspendLayout();
			this.menuSleep.SuspendLayout();
			this.panelTemplateDisplay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHelpTemplate)).BeginInit();
			this.contextMenuStripAddWTV.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureCustomSleepAlgorithmHelp)).BeginInit();
			this.tabMain.SuspendLayout();
			this.tabDevices.SuspendLayout();
			this.gridDevices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.toolStripDevices.SuspendLayout();
			this.tabWearTimeValidation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgNotPro1)).BeginInit();
			this.panelWearTime.SuspendLayout();
			this.panelWearTimeButtons.SuspendLayout();
			this.groupNew1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericWTVIgnoreWearPeriods)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericWTVFlagEntireDay)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFloatMaxCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFloatMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFloatDropTime)).BeginInit();
			this.groupBoxWearTimeCriteria.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureHelpWTV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMaxCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMinCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWeekEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMinZeros)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWeekDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMinWearTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMinDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPercent)).BeginInit();
			this.tabDataScoring2.SuspendLayout();
			this.tabSleepScoring.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgNotPro3)).BeginInit();
			this.panelSleepAlgorithm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberDaysInActoGram)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureLuxInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LuxScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ActivityScale)).BeginInit();
			this.sleepGroupBox.SuspendLayout();
			this.dualPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dayNightImage)).BeginInit();
			this.tabPLM.SuspendLayout();
			this.tabGraphs.SuspendLayout();
			this.tabGraph.SuspendLayout();
			this.tabGraphDaily.SuspendLayout();
			this.groupGraph.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.graphActScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.graphMiscScale)).BeginInit();
			this.graphPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgNotPro4)).BeginInit();
			this.tabGraphInclinometer.SuspendLayout();
			this.panelIncColors.SuspendLayout();
			this.groupIncColors.SuspendLayout();
			this.inclinometerPanel.SuspendLayout();
			this.panelIncStats.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartInclinometerPie)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureNoIncline)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgNotPro6)).BeginInit();
			this.tabDataComparison.SuspendLayout();
			this.groupNHANESSubject.SuspendLayout();
			this.panelDataComparisonGraphChecks.SuspendLayout();
			this.panelDataComparisonCalc.SuspendLayout();
			this.panelDataComparisonGraphs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgNotPro5)).BeginInit();
			this.groupNHANESCompare.SuspendLayout();
			this.panelNHANESHeightFtRange.SuspendLayout();
			this.panelNHANESHeightInRange.SuspendLayout();
			this.panelNHANESBMIRange.SuspendLayout();
			this.panelNHANESWeightRange.SuspendLayout();
			this.panelNHANESAgeRange.SuspendLayout();
			this.tabDataVault.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
			this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.editToolStripMenuItem,
			this.communicationToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpToolStripMenuItem,
			this.exceptionTestingToolStripMenuItem,
			this.metaDataTestingToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
			this.menuStrip1.Size = new System.Drawing.Size(987, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.importExportToolStripMenuItem1,
			this.aGDPreviewToolStripMenuItem,
			this.toolStripSeparator5,
			this.loadTemplateToolStripMenuItem,
			this.removeTemplateToolStripMenuItem,
			this.templateEditorToolStripMenuItem,
			this.toolStripSeparator4,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// importExportToolStripMenuItem1
			// 
			this.importExportToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.epochToEpochToolStripMenuItem,
			this.dATAGDToolStripMenuItem,
			this.cSVAGDToolStripMenuItem,
			this.aWCAGDToolStripMenuItem,
			this.aWFAGDToolStripMenuItem,
			this.aGDDATToolStripMenuItem,
			this.aGDCSVToolStripMenuItem,
			this.aGDDataTableCSVToolStripMenuItem,
			this.aGDMatlabToolStripMenuItem,
			this.toolStripSeparator1,
			this.rawToEpochToolStripMenuItem,
			this.toolStripMenuItem8,
			this.toolStripMenuItem9,
			this.toolStripMenuItem10,
			this.toolStripMenuItem11,
			this.toolStripSeparator2,
			this.rawToRawToolStripMenuItem,
			this.gT3XCSVToolStripMenuItem,
			this.toolStripSeparator3,
			this.reIntegrateToolStripMenuItem,
			this.toolStripMenuItem12});
			this.importExportToolStripMenuItem1.Image = global::ShawshankLibrary.Properties.Resources.document_split_16px;
			this.importExportToolStripMenuItem1.Name = "importExportToolStripMenuItem1";
			this.importExportToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
			this.importExportToolStripMenuItem1.Text = "&Import/Export";
			// 
			// epochToEpochToolStripMenuItem
			// 
			this.epochToEpochToolStripMenuItem.Enabled = false;
			this.epochToEpochToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.epochToEpochToolStripMenuItem.Name = "epochToEpochToolStripMenuItem";
			this.epochToEpochToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.epochToEpochToolStripMenuItem.Text = "Epoch to Epoch";
			this.epochToEpochToolStripMenuItem.Click += new System.EventHandler(this.epochToEpochToolStripMenuItem_Click);
			// 
			// dATAGDToolStripMenuItem
			// 
			this.dATAGDToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.dATAGDToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.dATAGDToolStripMenuItem.Name = "dATAGDToolStripMenuItem";
			this.dATAGDToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.dATAGDToolStripMenuItem.Text = ".DAT -> .AGD";
			this.dATAGDToolStripMenuItem.Click += new System.EventHandler(this.importDATFilesToAGDToolStripMenuItem1_Click);
			// 
			// cSVAGDToolStripMenuItem
			// 
			this.cSVAGDToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.cSVAGDToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.cSVAGDToolStripMenuItem.Name = "cSVAGDToolStripMenuItem";
			this.cSVAGDToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.cSVAGDToolStripMenuItem.Text = ".CSV -> .AGD";
			this.cSVAGDToolStripMenuItem.Click += new System.EventHandler(this.importDATFilesToAGDToolStripMenuItem1_Click);
			// 
			// aWCAGDToolStripMenuItem
			// 
			this.aWCAGDToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aWCAGDToolStripMenuItem.Name = "aWCAGDToolStripMenuItem";
			this.aWCAGDToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aWCAGDToolStripMenuItem.Text = ".AWC -> .AGD";
			this.aWCAGDToolStripMenuItem.Click += new System.EventHandler(this.aWCAGDToolStripMenuItem_Click);
			// 
			// aWFAGDToolStripMenuItem
			// 
			this.aWFAGDToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aWFAGDToolStripMenuItem.Name = "aWFAGDToolStripMenuItem";
			this.aWFAGDToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aWFAGDToolStripMenuItem.Text = ".AWF -> .AGD";
			this.aWFAGDToolStripMenuItem.Click += new System.EventHandler(this.aWFAGDToolStripMenuItem_Click);
			// 
			// aGDDATToolStripMenuItem
			// 
			this.aGDDATToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.aGDDATToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aGDDATToolStripMenuItem.Name = "aGDDATToolStripMenuItem";
			this.aGDDATToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aGDDATToolStripMenuItem.Text = ".AGD -> .DAT";
			this.aGDDATToolStripMenuItem.Click += new System.EventHandler(this.ExportAGDtoDATToolStripMenuItem_Click);
			// 
			// aGDCSVToolStripMenuItem
			// 
			this.aGDCSVToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.aGDCSVToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aGDCSVToolStripMenuItem.Name = "aGDCSVToolStripMenuItem";
			this.aGDCSVToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aGDCSVToolStripMenuItem.Text = ".AGD -> .CSV";
			this.aGDCSVToolStripMenuItem.Click += new System.EventHandler(this.exportAGDFilesToCSVToolStripMenuItem_Click);
			// 
			// aGDDataTableCSVToolStripMenuItem
			// 
			this.aGDDataTableCSVToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.aGDDataTableCSVToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aGDDataTableCSVToolStripMenuItem.Name = "aGDDataTableCSVToolStripMenuItem";
			this.aGDDataTableCSVToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aGDDataTableCSVToolStripMenuItem.Text = ".AGD -> Data Table (.CSV)";
			this.aGDDataTableCSVToolStripMenuItem.Click += new System.EventHandler(this.exportAGDFilesToDataTableCSVToolStripMenuItem_Click);
			// 
			// aGDMatlabToolStripMenuItem
			// 
			this.aGDMatlabToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.aGDMatlabToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.aGDMatlabToolStripMenuItem.Name = "aGDMatlabToolStripMenuItem";
			this.aGDMatlabToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.aGDMatlabToolStripMenuItem.Text = ".AGD -> MATLAB";
			this.aGDMatlabToolStripMenuItem.Click += new System.EventHandler(this.aGDMatlabToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(227, 6);
			// 
			// rawToEpochToolStripMenuItem
			// 
			this.rawToEpochToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.rawToEpochToolStripMenuItem.Enabled = false;
			this.rawToEpochToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rawToEpochToolStripMenuItem.Name = "rawToEpochToolStripMenuItem";
			this.rawToEpochToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.rawToEpochToolStripMenuItem.Text = "Raw to Epoch";
			this.rawToEpochToolStripMenuItem.Click += new System.EventHandler(this.epochToEpochToolStripMenuItem_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem8.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(230, 22);
			this.toolStripMenuItem8.Text = ".DAT";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.createAGDFromRawDATToolStripMenuItem_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem9.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(230, 22);
			this.toolStripMenuItem9.Text = ".CSV";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.createAGDFromRawCSVToolStripMenuItem_Click);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem10.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(230, 22);
			this.toolStripMenuItem10.Text = ".AGD";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.createAGDFromRawAGDToolStripMenuItem_Click);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem11.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(230, 22);
			this.toolStripMenuItem11.Text = ".GT3X";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.createAGDFromRawGT3XToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(227, 6);
			// 
			// rawToRawToolStripMenuItem
			// 
			this.rawToRawToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.rawToRawToolStripMenuItem.Enabled = false;
			this.rawToRawToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rawToRawToolStripMenuItem.Name = "rawToRawToolStripMenuItem";
			this.rawToRawToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.rawToRawToolStripMenuItem.Text = "Raw to Raw";
			this.rawToRawToolStripMenuItem.Click += new System.EventHandler(this.epochToEpochToolStripMenuItem_Click);
			// 
			// gT3XCSVToolStripMenuItem
			// 
			this.gT3XCSVToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.gT3XCSVToolStripMenuItem.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.gT3XCSVToolStripMenuItem.Name = "gT3XCSVToolStripMenuItem";
			this.gT3XCSVToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.gT3XCSVToolStripMenuItem.Text = ".GT3X -> .CSV";
			this.gT3XCSVToolStripMenuItem.Click += new System.EventHandler(this.gT3XCSVToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(227, 6);
			// 
			// reIntegrateToolStripMenuItem
			// 
			this.reIntegrateToolStripMenuItem.Enabled = false;
			this.reIntegrateToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.reIntegrateToolStripMenuItem.Name = "reIntegrateToolStripMenuItem";
			this.reIntegrateToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.reIntegrateToolStripMenuItem.Text = "Re-Integrate";
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripMenuItem12.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(230, 22);
			this.toolStripMenuItem12.Text = ".AGD -> .AGD";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.reintegrateToolStripMenuItem_Click);
			// 
			// aGDPreviewToolStripMenuItem
			// 
			this.aGDPreviewToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.document_inspector_16px;
			this.aGDPreviewToolStripMenuItem.Name = "aGDPreviewToolStripMenuItem";
			this.aGDPreviewToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.aGDPreviewToolStripMenuItem.Text = "&AGD File Viewer...";
			this.aGDPreviewToolStripMenuItem.Click += new System.EventHandler(this.aGDPreviewToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
			// 
			// loadTemplateToolStripMenuItem
			// 
			this.loadTemplateToolStripMenuItem.Name = "loadTemplateToolStripMenuItem";
			this.loadTemplateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.loadTemplateToolStripMenuItem.Text = "&Load Template...";
			this.loadTemplateToolStripMenuItem.Click += new System.EventHandler(this.linkChangeTemplate_LinkClicked);
			// 
			// removeTemplateToolStripMenuItem
			// 
			this.removeTemplateToolStripMenuItem.Enabled = false;
			this.removeTemplateToolStripMenuItem.Name = "removeTemplateToolStripMenuItem";
			this.removeTemplateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.removeTemplateToolStripMenuItem.Text = "&Remove Template";
			this.removeTemplateToolStripMenuItem.Click += new System.EventHandler(this.removeTemplateToolStripMenuItem_Click);
			// 
			// templateEditorToolStripMenuItem
			// 
			this.templateEditorToolStripMenuItem.Name = "templateEditorToolStripMenuItem";
			this.templateEditorToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.templateEditorToolStripMenuItem.Text = "&Template Editor...";
			this.templateEditorToolStripMenuItem.Click += new System.EventHandler(this.templateEditorToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.door_out_16px;
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.exitToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt;
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.preferencesToolStripMenuItem,
			this.toolStripSeparator6,
			this.copyToolStripMenuItem,
			this.selectAllToolStripMenuItem});
			this.editToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// preferencesToolStripMenuItem
			// 
			this.preferencesToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.cog_16px;
			this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
			this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			this.preferencesToolStripMenuItem.Text = "&Options...";
			this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(128, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.page_white_paste_16px;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			this.copyToolStripMenuItem.Text = "&Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.table_select_all_16px;
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// communicationToolStripMenuItem
			// 
			this.communicationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showDownloadFolderToolStripMenuItem,
			this.showCSVFolderToolStripMenuItem,
			this.toolStripSeparator7,
			this.advancedToolStripMenuItem});
			this.communicationToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.communicationToolStripMenuItem.Name = "communicationToolStripMenuItem";
			this.communicationToolStripMenuItem.Size = new System.Drawing.Size(108, 20);
			this.communicationToolStripMenuItem.Text = "&Communication";
			// 
			// showDownloadFolderToolStripMenuItem
			// 
			this.showDownloadFolderToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.box_open_16px;
			this.showDownloadFolderToolStripMenuItem.Name = "showDownloadFolderToolStripMenuItem";
			this.showDownloadFolderToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.showDownloadFolderToolStripMenuItem.Text = "Show &Download Folder";
			this.showDownloadFolderToolStripMenuItem.Click += new System.EventHandler(this.showDownloadFolderToolStripMenuItem_Click);
			// 
			// showCSVFolderToolStripMenuItem
			// 
			this.showCSVFolderToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.folder_table_16px;
			this.showCSVFolderToolStripMenuItem.Name = "showCSVFolderToolStripMenuItem";
			this.showCSVFolderToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.showCSVFolderToolStripMenuItem.Text = "Show &CSV Folder";
			this.showCSVFolderToolStripMenuItem.Click += new System.EventHandler(this.showCSVFolderToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(205, 6);
			// 
			// advancedToolStripMenuItem
			// 
			this.advancedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem,
			this.updateFirmwareFromFileToolStripMenuItem,
			this.updateFirmwareFromServerToolStripMenuItem});
			this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
			this.advancedToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.advancedToolStripMenuItem.Text = "&Advanced";
			// 
			// downloadAllCommandfromCheckedDevicesToolStripMenuItem
			// 
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.download_16px;
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem.Name = "downloadAllCommandfromCheckedDevicesToolStripMenuItem";
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem.Size = new System.Drawing.Size(352, 22);
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem.Text = "Download All Command (from Checked Devices)";
			this.downloadAllCommandfromCheckedDevicesToolStripMenuItem.Visible = false;
			// 
			// updateFirmwareFromFileToolStripMenuItem
			// 
			this.updateFirmwareFromFileToolStripMenuItem.Enabled = false;
			this.updateFirmwareFromFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("updateFirmwareFromFileToolStripMenuItem.Image")));
			this.updateFirmwareFromFileToolStripMenuItem.Name = "updateFirmwareFromFileToolStripMenuItem";
			this.updateFirmwareFromFileToolStripMenuItem.Size = new System.Drawing.Size(352, 22);
			this.updateFirmwareFromFileToolStripMenuItem.Text = "Update Firmware From File";
			this.updateFirmwareFromFileToolStripMenuItem.Click += new System.EventHandler(this.updateFirmwareFromFileToolStripMenuItem_Click);
			// 
			// updateFirmwareFromServerToolStripMenuItem
			// 
			this.updateFirmwareFromServerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("updateFirmwareFromServerToolStripMenuItem.Image")));
			this.updateFirmwareFromServerToolStripMenuItem.Name = "updateFirmwareFromServerToolStripMenuItem";
			this.updateFirmwareFromServerToolStripMenuItem.Size = new System.Drawing.Size(352, 22);
			this.updateFirmwareFromServerToolStripMenuItem.Text = "Update Firmware From Server";
			this.updateFirmwareFromServerToolStripMenuItem.Visible = false;
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.printSleepLogToolStripMenuItem,
			this.toolStripSeparator10,
			this.clinicalReportToolStripMenuItem});
			this.toolsToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// printSleepLogToolStripMenuItem
			// 
			this.printSleepLogToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.printer_16px;
			this.printSleepLogToolStripMenuItem.Name = "printSleepLogToolStripMenuItem";
			this.printSleepLogToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.printSleepLogToolStripMenuItem.Text = "Print Sleep Diary";
			this.printSleepLogToolStripMenuItem.Click += new System.EventHandler(this.printSleepLogToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(247, 6);
			// 
			// clinicalReportToolStripMenuItem
			// 
			this.clinicalReportToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.page_white_acrobat_16px;
			this.clinicalReportToolStripMenuItem.Name = "clinicalReportToolStripMenuItem";
			this.clinicalReportToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.clinicalReportToolStripMenuItem.Text = "Generate Clinical Report (PDF)";
			this.clinicalReportToolStripMenuItem.Click += new System.EventHandler(this.clinicalReportToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.technicalSupportToolStripMenuItem,
			this.viewWelcomeToolStripMenuItem,
			this.toolStripSeparator9,
			this.displayactivationToolStripMenuItem,
			this.deactivateToolStripMenuItem,
			this.toolStripSeparator8,
			this.checkToolStripMenuItem,
			this.aboutActiLifeToolStripMenuItem});
			this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// viewWelcomeToolStripMenuItem
			// 
			this.viewWelcomeToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.events_16px;
			this.viewWelcomeToolStripMenuItem.Name = "viewWelcomeToolStripMenuItem";
			this.viewWelcomeToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.viewWelcomeToolStripMenuItem.Text = "View Welcome Tour";
			this.viewWelcomeToolStripMenuItem.Click += new System.EventHandler(this.viewWelcomeToolStripMenuItem_Click);
			// 
			// technicalSupportToolStripMenuItem
			// 
			this.technicalSupportToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.world_go_16px;
			this.technicalSupportToolStripMenuItem.Name = "technicalSupportToolStripMenuItem";
			this.technicalSupportToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.technicalSupportToolStripMenuItem.Text = "Online &Support...";
			this.technicalSupportToolStripMenuItem.Click += new System.EventHandler(this.technicalSupportToolStripMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(180, 6);
			// 
			// deactivateToolStripMenuItem
			// 
			this.deactivateToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.cross_16px;
			this.deactivateToolStripMenuItem.Name = "deactivateToolStripMenuItem";
			this.deactivateToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.deactivateToolStripMenuItem.Text = "&Deactivate...";
			this.deactivateToolStripMenuItem.Click += new System.EventHandler(this.deactivateToolStripMenuItem_Click);
			// 
			// displayactivationToolStripMenuItem
			// 
			this.displayactivationToolStripMenuItem.Name = "displayactivationToolStripMenuItem";
			this.displayactivationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.displayactivationToolStripMenuItem.Text = "Activation Details...";
			this.displayactivationToolStripMenuItem.Click += new System.EventHandler(this.displayactivationToolStripMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(180, 6);
			// 
			// checkToolStripMenuItem
			// 
			this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
			this.checkToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.checkToolStripMenuItem.Text = "&Check For Updates";
			this.checkToolStripMenuItem.Click += new System.EventHandler(this.menuItemCheckForUpdates_click);
			// 
			// aboutActiLifeToolStripMenuItem
			// 
			this.aboutActiLifeToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.ActiLife6Icon16x16;
			this.aboutActiLifeToolStripMenuItem.Name = "aboutActiLifeToolStripMenuItem";
			this.aboutActiLifeToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.aboutActiLifeToolStripMenuItem.Text = "&About ActiLife...";
			this.aboutActiLifeToolStripMenuItem.Click += new System.EventHandler(this.aboutActiLifeToolStripMenuItem_Click);
			// 
			// exceptionTestingToolStripMenuItem
			// 
			this.exceptionTestingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.generalExceptionToolStripMenuItem,
			this.argumentExceptionToolStripMenuItem,
			this.threadingExceptionToolStripMenuItem,
			this.deviceExceptionToolStripMenuItem});
			this.exceptionTestingToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.exceptionTestingToolStripMenuItem.Name = "exceptionTestingToolStripMenuItem";
			this.exceptionTestingToolStripMenuItem.Size = new System.Drawing.Size(120, 20);
			this.exceptionTestingToolStripMenuItem.Text = "Exception Testing";
			this.exceptionTestingToolStripMenuItem.Visible = false;
			// 
			// generalExceptionToolStripMenuItem
			// 
			this.generalExceptionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("generalExceptionToolStripMenuItem.Image")));
			this.generalExceptionToolStripMenuItem.Name = "generalExceptionToolStripMenuItem";
			this.generalExceptionToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.generalExceptionToolStripMenuItem.Text = "general exception";
			this.generalExceptionToolStripMenuItem.Click += new System.EventHandler(this.generalExceptionToolStripMenuItem_Click);
			// 
			// argumentExceptionToolStripMenuItem
			// 
			this.argumentExceptionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("argumentExceptionToolStripMenuItem.Image")));
			this.argumentExceptionToolStripMenuItem.Name = "argumentExceptionToolStripMenuItem";
			this.argumentExceptionToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.argumentExceptionToolStripMenuItem.Text = "argument exception";
			this.argumentExceptionToolStripMenuItem.Click += new System.EventHandler(this.argumentExceptionToolStripMenuItem_Click);
			// 
			// threadingExceptionToolStripMenuItem
			// 
			this.threadingExceptionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("threadingExceptionToolStripMenuItem.Image")));
			this.threadingExceptionToolStripMenuItem.Name = "threadingExceptionToolStripMenuItem";
			this.threadingExceptionToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.threadingExceptionToolStripMenuItem.Text = "threading exception";
			this.threadingExceptionToolStripMenuItem.Click += new System.EventHandler(this.threadingExceptionToolStripMenuItem_Click);
			// 
			// deviceExceptionToolStripMenuItem
			// 
			this.deviceExceptionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deviceExceptionToolStripMenuItem.Image")));
			this.deviceExceptionToolStripMenuItem.Name = "deviceExceptionToolStripMenuItem";
			this.deviceExceptionToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.deviceExceptionToolStripMenuItem.Text = "device exception";
			this.deviceExceptionToolStripMenuItem.Click += new System.EventHandler(this.deviceExceptionToolStripMenuItem_Click);
			// 
			// metaDataTestingToolStripMenuItem
			// 
			this.metaDataTestingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.sendDataToolStripMenuItem});
			this.metaDataTestingToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(226, 226, 225);
			this.metaDataTestingToolStripMenuItem.Name = "metaDataTestingToolStripMenuItem";
			this.metaDataTestingToolStripMenuItem.Size = new System.Drawing.Size(120, 20);
			this.metaDataTestingToolStripMenuItem.Text = "MetaData Testing";
			this.metaDataTestingToolStripMenuItem.Visible = false;
			// 
			// sendDataToolStripMenuItem
			// 
			this.sendDataToolStripMenuItem.Image = global::ShawshankLibrary.Properties.Resources.page_white_code_16px;
			this.sendDataToolStripMenuItem.Name = "sendDataToolStripMenuItem";
			this.sendDataToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
			this.sendDataToolStripMenuItem.Text = "Send Data";
			this.sendDataToolStripMenuItem.Click += new System.EventHandler(this.sendDataToolStripMenuItem_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// tmrCheckDevices
			// 
			this.tmrCheckDevices.Interval = 1000;
			this.tmrCheckDevices.Tick += new System.EventHandler(this.tmrCheckDevices_Tick);
			// 
			// menuSleep
			// 
			this.menuSleep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.addNewInBed,
			this.deleteAllSleepPeriodsDay,
			this.deleteAllSleepPeriods,
			this.adjustInBedTime,
			this.adjustOutBedTime,
			this.finishedEnteringBedTimes,
			this.deleteCurrentSleepPeriod,
			this.cancelSleepMenu});
			this.menuSleep.Name = "menuSleep";
			this.menuSleep.Size = new System.Drawing.Size(280, 180);
			// 
			// addNewInBed
			// 
			this.addNewInBed.Name = "addNewInBed";
			this.addNewInBed.Size = new System.Drawing.Size(279, 22);
			this.addNewInBed.Text = "Add New In Bed Time Here";
			this.addNewInBed.Click += new System.EventHandler(this.addNewInBed_Click);
			// 
			// deleteAllSleepPeriodsDay
			// 
			this.deleteAllSleepPeriodsDay.Name = "deleteAllSleepPeriodsDay";
			this.deleteAllSleepPeriodsDay.Size = new System.Drawing.Size(279, 22);
			this.deleteAllSleepPeriodsDay.Text = "Delete All Sleep Periods In This Day";
			this.deleteAllSleepPeriodsDay.Click += new System.EventHandler(this.deleteAllSleepPeriodsDay_Click);
			// 
			// deleteAllSleepPeriods
			// 
			this.deleteAllSleepPeriods.Name = "deleteAllSleepPeriods";
			this.deleteAllSleepPeriods.Size = new System.Drawing.Size(279, 22);
			this.deleteAllSleepPeriods.Text = "Delete All Sleep Periods For the Dataset";
			this.deleteAllSleepPeriods.Click += new System.EventHandler(this.deleteAllSleepPeriods_Click);
			// 
			// adjustInBedTime
			// 
			this.adjustInBedTime.Name = "adjustInBedTime";
			this.adjustInBedTime.Size = new System.Drawing.Size(279, 22);
			this.adjustInBedTime.Text = "Adjust In Bed Time";
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();
			this.InitializeComponentPart4();
			this.InitializeComponentPart5();
		}
	}
}
