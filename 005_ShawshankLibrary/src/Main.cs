/*
 * Declares the state fields of one part of the partial form class Main and holds no methods. Its
 * chart and label arrays, the jagged double[][] series, the flags, the saved positions and the
 * running maxima are instance fields, so every method of Main reads and writes the same copies
 * between events. Fields with an explicit starting value are set when the form is constructed: -1
 * for the two sleep chart indexes and the sleep algorithm index, false for the sleep editing
 * flags, and 0 for the graph maxima. Fields with no initializer start at the default for their
 * type: null for arrays, controls and other references, 0 for numbers and false for bools. The
 * region of designer fields holds the menus, tabs, grids, charts and input controls that make up
 * the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;

using Shawshank;
using ShawshankLibrary.DataVault;

namespace ShawshankLibrary
{
    public partial class Main : Form
    {
        /// <summary>
        /// A const, so its value 17 is fixed when compiled and copied into each expression that
        /// uses it; it cannot be changed at run time.
        /// </summary>
        private const int ColumnsInDeviceGrid = 17;

        #region special colors

        //Data comparison
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonCounts;
        /// <summary>
        /// One chart field per comparison measure, named by its suffix, with the Counts chart
        /// above; they are null until charts are assigned. Seven checkboxes in the designer region
        /// carry matching NHANES names (Count, EE, Gender, Age, Weight, Height, BMI).
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonEE;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonGender;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonAge;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonWeight;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonHeight;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDataComparisonBMI;

        //Sleep Score constants
        private AGDdata sleepAGD { get; set; }
        /// <summary>
        /// A mutable instance field set to 100 at construction, unlike the const above, so its
        /// value can change while the form runs.
        /// </summary>
        private int chartHeight = 100;
        /// <summary>
        /// Null until assigned; any member access before then throws NullReferenceException.
        /// </summary>
        private SleepScoreCalculation sleepScoreData;
        

        //Local Globals for sleep
        private double[][] sleepLux;

        /// <summary>
        /// sleepCharts and sleepActoGrams are separate arrays of charts, both null until created;
        /// their lengths need not match unless the code that fills them keeps them equal.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart[] sleepCharts;
        private System.Windows.Forms.DataVisualization.Charting.Chart[] sleepActoGrams;
        /// <summary>
        /// Starts at -1, which is below every valid array index, so it cannot index sleepCharts or
        /// any other array until set to 0 or more; indexing with -1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int activeSleepChartIndex = -1;
        /// <summary>
        /// Also starts at -1, which is outside the range of any StripLines collection, so it must
        /// be set to 0 or more before it is used as an index.
        /// </summary>
        private int activeSleepChartStripLineIndex = -1;
        /// <summary>
        /// Arrays of labels kept beside the sleep chart and actogram arrays; each is null until
        /// allocated, and after allocation each element is null until a Label is stored in it.
        /// </summary>
        private System.Windows.Forms.Label[] sleepLabels;
        private System.Windows.Forms.Label[] sleepActoGramLabels;
        /// <summary>
        /// Holds one DateTime per element once allocated; DateTime is a value type, so unfilled
        /// elements hold DateTime.MinValue rather than null.
        /// </summary>
        private DateTime[] sleepDateTimes;

        //Local Globals for graph
        System.Windows.Forms.DataVisualization.Charting.Chart[] graphCharts;
        /// <summary>
        /// Field with no access modifier, so it is private like the explicitly private fields
        /// around it.
        /// </summary>
        System.Windows.Forms.Label[] graphLabels;
        /// <summary>
        /// A list of arrays, so each entry is its own DateTime[] and entries may have different
        /// lengths; the list reference is null until a List is created.
        /// </summary>
        List<DateTime[]> GraphTimeLabels;

        /// <summary>
        /// Charts and labels for the inclinometer display, declared as separate arrays; each array
        /// reference is null until allocated.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart[] inclinometerCharts;
        private System.Windows.Forms.Label[] inclinometerLabels;
        /// <summary>
        /// A second label array for inclinometer data, distinct from inclinometerLabels; the two
        /// can be sized on their own.
        /// </summary>
        private System.Windows.Forms.Label[] inclinometerHourlyData;

        /// <summary>
        /// Set to false explicitly, which equals the default for a bool field.
        /// </summary>
        private bool isAStripLine = false;
        /// <summary>
        /// updatingInBedTime, updatingOutBedTime and addingSleepTime are three independent flags,
        /// all false at construction; the type system does not stop more than one being true at
        /// once.
        /// </summary>
        private bool updatingInBedTime = false;
        private bool updatingOutBedTime = false;
        private bool addingSleepTime = false;
        /// <summary>
        /// newInBedPosition, newOutBedPosition and lastSleepPosition are doubles that start at 0
        /// and keep their last assigned value between calls.
        /// </summary>
        private double newInBedPosition = 0;
        private double newOutBedPosition = 0;
        private double lastSleepPosition = 0;
        /// <summary>
        /// No initializer, so this and outBedSleepClick start at 0.0, the same as the position
        /// fields that are set to 0 explicitly.
        /// </summary>
        private double inBedSleepClick;
        private double outBedSleepClick;
        /// <summary>
        /// Each of these double[][] fields is jagged: the outer array holds separate inner arrays,
        /// which may differ in length and are each null until assigned. The outer references are
        /// null until created, so indexing graphAxis1[i][j] needs both levels allocated.
        /// </summary>
        double[][] graphAxis1;
        double[][] graphAxis2;
        double[][] graphAxis3;
        double[][] graphVM;
        double[][] graphSteps;
        double[][] graphHR;
        double[][] graphLux;
        double[][] graphIncline;
        /// <summary>
        /// Defaults to 0.0 until assigned; used as a divisor while still 0 it gives Infinity or NaN
        /// rather than an exception, because the arithmetic is floating point.
        /// </summary>
        double minuteInDouble;

        /// <summary>
        /// Holds a SourceGrid button controller, which is a cell controller rather than a Windows
        /// Forms Button; null until one is assigned.
        /// </summary>
        private SourceGrid.Cells.Controllers.Button linkClickEvent;
        /// <summary>
        /// The four graph maxima start at 0, so any comparison that keeps the larger value will
        /// leave 0 when every input is 0 or negative.
        /// </summary>
        private double graphMaxSteps = 0;
        private double graphMaxHR = 0;
        private double graphMaxLux = 0;
        private double graphMaxIncline = 0;

        /// <summary>
        /// A System.Threading.Thread reference, null until a thread is created; a thread created
        /// and started runs apart from the UI thread, so it must not touch form controls directly.
        /// </summary>
        System.Threading.Thread ServerThread;


        
        #endregion

        // For use in the Data Comparison Bigger Graphs toggle
        bool bigDataComparisonChart = false;
        /// <summary>
        /// oldHeight and oldWidth are ints that start at 0 until first assigned, so reading them
        /// before any assignment gives a zero size.
        /// </summary>
        int oldHeight;
        int oldWidth;

        // NHANES survey statics
        public int nhanesSubjects;
        /// <summary>
        /// Public int, like nhanesSubjects, so code outside the class can read and write it; it
        /// starts at 0.
        /// </summary>
        public int userSubjects;

        /// <summary>
        /// Created by its field initializer, which runs before the constructor body, so the object
        /// exists before any constructor code uses it.
        /// </summary>
        private SourceGridOvrride _SourceGridOverride = new SourceGridOvrride();

        /// <summary>
        /// Starts at -1, which is not a valid index into any list or array, so it differs from
        /// every index 0 or above that may later be stored in it.
        /// </summary>
        private int lastSleepAlgorithmIndex = -1;
        /// <summary>
        /// Null until assigned; calls through it before then throw NullReferenceException.
        /// </summary>
        private DataVaultHandler _vaultHandler;

        /// <summary>
        /// A jagged array of SourceGrid cells, null until assigned; each inner array can hold a
        /// different number of cells.
        /// </summary>
        SourceGrid.Cells.ICell[][] _gridDevicesBeforeSort;
        /// <summary>
        /// A reference to a DeviceDetection object from the Shawshank namespace, null until
        /// assigned.
        /// </summary>
        private Shawshank.DeviceDetection _deviceDetection;

        #region Designer fields
        /// <summary>
        /// The designer's component container, declared as IContainer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem technicalSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewWelcomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutActiLifeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem communicationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDownloadFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadAllCommandfromCheckedDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateFirmwareFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateFirmwareFromServerToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// A System.Windows.Forms.Timer, whose Tick event is raised on the UI thread, so its
        /// handler can touch controls without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer tmrCheckDevices;
        private System.Windows.Forms.ToolStripMenuItem showCSVFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aGDPreviewToolStripMenuItem;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripMenuItem deactivateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayactivationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exceptionTestingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generalExceptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem argumentExceptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem threadingExceptionToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip menuSleep;
        private System.Windows.Forms.ToolStripMenuItem addNewInBed;
        private System.Windows.Forms.ToolStripMenuItem deleteAllSleepPeriodsDay;
        private System.Windows.Forms.ToolStripMenuItem deleteAllSleepPeriods;
        private System.Windows.Forms.ToolStripMenuItem adjustInBedTime;
        private System.Windows.Forms.ToolStripMenuItem adjustOutBedTime;
        private System.Windows.Forms.ToolStripMenuItem finishedEnteringBedTimes;
        private System.Windows.Forms.ToolStripMenuItem deleteCurrentSleepPeriod;
        private System.Windows.Forms.ToolStripMenuItem cancelSleepMenu;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importExportToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dATAGDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVAGDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aGDDATToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aGDCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aGDDataTableCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem rawToEpochToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem rawToRawToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gT3XCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem epochToEpochToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem reIntegrateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateEditorToolStripMenuItem;
        private System.Windows.Forms.Panel panelTemplateDisplay;
        private System.Windows.Forms.CustomTabControl tabMain;
        private System.Windows.Forms.TabPage tabDevices;
        /// <summary>
        /// A SourceGrid grid, a separate grid control from the DataGridView in Windows Forms.
        /// </summary>
        private SourceGrid.Grid gridDevices;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStrip toolStripDevices;
        private System.Windows.Forms.ToolStripButton toolStripInit;
        private System.Windows.Forms.ToolStripButton toolStripDownload;
        private System.Windows.Forms.ToolStripButton toolStripRefresh;
        private System.Windows.Forms.ToolStripButton toolStripRefreshAll;
        private System.Windows.Forms.ToolStripButton toolStripIdentify;
        private System.Windows.Forms.TabPage tabWearTimeValidation;
        private System.Windows.Forms.Panel panelWearTime;
        private System.Windows.Forms.Panel panelWearTimeButtons;
        private System.Windows.Forms.Button cmdScoreAnalyzeValid;
        private System.Windows.Forms.Button cmdSaveWearTimeValidationToCSV;
        private System.Windows.Forms.GroupBox groupBoxWearTimeCriteria;
        private System.Windows.Forms.PictureBox pictureHelpWTV;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// NumericUpDown exposes its Value as a decimal kept between its Minimum and Maximum, so
        /// reading it into an int or double needs a conversion.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtMaxCount;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown txtMinCount;
        private System.Windows.Forms.Button cmdRestoreSCDefault;
        private System.Windows.Forms.NumericUpDown txtWeekEnd;
        private System.Windows.Forms.Button cmdSaveSCDefault;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown txtMinZeros;
        private System.Windows.Forms.NumericUpDown txtWeekDay;
        private System.Windows.Forms.NumericUpDown txtMinWearTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton optZeros;
        private System.Windows.Forms.NumericUpDown txtMinDays;
        private System.Windows.Forms.RadioButton optPercent;
        private System.Windows.Forms.NumericUpDown txtPercent;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button cmdWearTimeValidationResults;
        private System.Windows.Forms.Button cmdRemoveDatasetFromWearTimeValidation;
        private System.Windows.Forms.Button cmdAddDirectoryToWearTimeValidation;
        private System.Windows.Forms.Button cmdAddDataSetToWearTimeValidation;
        /// <summary>
        /// A second SourceGrid grid, separate from gridDevices and with its own rows and columns.
        /// </summary>
        private SourceGrid.Grid gridWearTimeValidation;
        private System.Windows.Forms.PictureBox imgNotPro1;
        private System.Windows.Forms.TabPage tabSleepScoring;
        private System.Windows.Forms.PictureBox imgNotPro3;
        private System.Windows.Forms.Panel panelSleepAlgorithm;
        private System.Windows.Forms.Button cmdSaveActoGramImage;
        private System.Windows.Forms.RadioButton optActoGramView;
        private System.Windows.Forms.RadioButton optNormalView;
        private System.Windows.Forms.Label lblGraphPerActoGram;
        private System.Windows.Forms.CheckBox chkShowMajorGridActoGram;
        private System.Windows.Forms.Button ActivityColorSleep;
        private System.Windows.Forms.NumericUpDown numberDaysInActoGram;
        private System.Windows.Forms.Button LuxColorSleeping;
        private System.Windows.Forms.CheckBox chkShowMinorGridActogram;
        private System.Windows.Forms.PictureBox pictureLuxInfo;
        private System.Windows.Forms.Label lblSleepLux;
        private System.Windows.Forms.Label lblLoadingSleep;
        private System.Windows.Forms.ProgressBar progressSleep;
        private System.Windows.Forms.Button cmdSleepEachEpoch;
        private System.Windows.Forms.Label lblTxtScale;
        private System.Windows.Forms.NumericUpDown LuxScale;
        private System.Windows.Forms.CheckBox chkSleepShowLux;
        private System.Windows.Forms.Label lblActScale;
        private System.Windows.Forms.NumericUpDown ActivityScale;
        private System.Windows.Forms.Button cmdSaveSleepReport;
        private System.Windows.Forms.ListBox sleepTimesList;
        private System.Windows.Forms.GroupBox sleepGroupBox;
        private System.Windows.Forms.Button SleepScoreColor;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button SleepPeriodColor;
        /// <summary>
        /// Dates and times come from separate DateTimePicker controls; each Value is a full
        /// DateTime, so a date part and a time part have to be combined to give one moment.
        /// </summary>
        private System.Windows.Forms.DateTimePicker outBedTime;
        private System.Windows.Forms.DateTimePicker outBedDate;
        private System.Windows.Forms.DateTimePicker inBedTime;
        private System.Windows.Forms.DateTimePicker inBedDate;
        private System.Windows.Forms.Label lblOutBedDisplay;
        private System.Windows.Forms.Label lblInBedDisplay;
        private System.Windows.Forms.LinkLabel linkEditSleepOutBed;
        private System.Windows.Forms.LinkLabel linkEditSleepInBed;
        private System.Windows.Forms.LinkLabel linkSleepAwakeningsDetails;
        private System.Windows.Forms.Label lblSleepTotalCounts;
        private System.Windows.Forms.Label lblSleepAvgAwakening;
        private System.Windows.Forms.Label lblSleepAwakenings;
        private System.Windows.Forms.Label lblSeepTimeAwake;
        private System.Windows.Forms.Label lblSleepTimeAsleep;
        private System.Windows.Forms.Label lblSleepEfficiency;
        private System.Windows.Forms.Label lblSleepLatency;
        private System.Windows.Forms.Label lblSleepOnset;
        private System.Windows.Forms.Label lblSleepOutBed;
        private System.Windows.Forms.Label lblSleepInBed;
        private System.Windows.Forms.Panel dualPanel;
        private System.Windows.Forms.PictureBox dayNightImage;
        private System.Windows.Forms.Button cmdSleepRemoveBed;
        private System.Windows.Forms.Button cmdSleepAddBed;
        private System.Windows.Forms.Button cmdSelectSleepScoreData;
        private System.Windows.Forms.TabPage tabGraphs;
        private System.Windows.Forms.Button cmdExportInclinometerPDF;
        private System.Windows.Forms.Label lblGraphModeInfo;
        private System.Windows.Forms.Label lblGraphing;
        private System.Windows.Forms.ProgressBar progressGraphing;
        private System.Windows.Forms.NumericUpDown graphMiscScale;
        private System.Windows.Forms.CheckBox chkGraphEqualAxis2;
        private System.Windows.Forms.NumericUpDown graphActScale;
        private System.Windows.Forms.CheckBox chkGraphEqualAxis;
        private System.Windows.Forms.GroupBox groupGraph;
        private System.Windows.Forms.Button StepsColor;
        private System.Windows.Forms.Button HRColor;
        private System.Windows.Forms.Button LuxColor;
        private System.Windows.Forms.Button InclinometerColor;
        private System.Windows.Forms.Button axis3Color;
        private System.Windows.Forms.Button axis2Color;
        private System.Windows.Forms.Button axis1Color;
        private System.Windows.Forms.RadioButton chkGraphNone;
        private System.Windows.Forms.RadioButton chkGraphIncline;
        private System.Windows.Forms.CheckBox chkGraphAxis3;
        private System.Windows.Forms.RadioButton chkGraphLux;
        private System.Windows.Forms.CheckBox chkGraphAxis2;
        private System.Windows.Forms.RadioButton chkGraphHR;
        private System.Windows.Forms.CheckBox chkGraphAxis1;
        private System.Windows.Forms.RadioButton chkGraphSteps;
        private System.Windows.Forms.Panel graphPanel;
        private System.Windows.Forms.PictureBox imgNotPro4;
        private System.Windows.Forms.Button cmdSelectGraphDataset;
        private System.Windows.Forms.TabPage tabDataComparison;
        private System.Windows.Forms.GroupBox groupNHANESSubject;
        private System.Windows.Forms.Button cmdNHANESEditFiles;
        private System.Windows.Forms.Panel panelDataComparisonGraphChecks;
        private System.Windows.Forms.CheckBox chkNHANESGenderGraph;
        private System.Windows.Forms.CheckBox chkNHANESEEGraph;
        private System.Windows.Forms.CheckBox chkNHANESAgeGraph;
        private System.Windows.Forms.CheckBox chkNHANESWeightGraph;
        private System.Windows.Forms.CheckBox chkNHANESHeightGraph;
        private System.Windows.Forms.CheckBox chkNHANESBMIGraph;
        private System.Windows.Forms.CheckBox chkNHANESCountGraph;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panelDataComparisonCalc;
        private System.Windows.Forms.Button cmdDataComparisonCalculate;
        private System.Windows.Forms.Label lblDataComparisonNHANESSubjects;
        private System.Windows.Forms.Label lblDataComparisonYourSubjects;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox chkDataComparisonApplyFilter;
        private System.Windows.Forms.Button cmdDataComparisonExport;
        private System.Windows.Forms.Panel panelDataComparisonGraphs;
        private System.Windows.Forms.GroupBox groupNHANESCompare;
        private System.Windows.Forms.Panel panelNHANESHeightFtRange;
        private System.Windows.Forms.TextBox txtNHANESHeightMinIn;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtNHANESHeightMinFt;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtNHANESHeightMaxFt;
        private System.Windows.Forms.TextBox txtNHANESHeightMaxIn;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Panel panelNHANESHeightInRange;
        private System.Windows.Forms.Label lblNHANESHeightUnitMax;
        private System.Windows.Forms.Label lblNHANESHeightUnitMin;
        private System.Windows.Forms.TextBox txtNHANESHeightMaxCm;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox txtNHANESHeightMinCm;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ComboBox cmbNHANESBMI;
        private System.Windows.Forms.ComboBox cmbNHANESHeight;
        private System.Windows.Forms.ComboBox cmbNHANESAge;
        private System.Windows.Forms.ComboBox cmbNHANESWeight;
        private System.Windows.Forms.Panel panelNHANESBMIRange;
        private System.Windows.Forms.TextBox txtNHANESBMIMax;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txtNHANESBMIMin;
        private System.Windows.Forms.Panel panelNHANESWeightRange;
        private System.Windows.Forms.Label lblNHANESWeightUnitMax;
        private System.Windows.Forms.Label lblNHANESWeightUnitMin;
        private System.Windows.Forms.TextBox txtNHANESWeightMax;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtNHANESWeightMin;
        private System.Windows.Forms.Panel panelNHANESAgeRange;
        private System.Windows.Forms.TextBox txtNHANESAgeMax;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox txtNHANESAgeMin;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox comboNHANESGender;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label lblNHANESTotalSubjects;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button subjectDataColor;
        private System.Windows.Forms.Button nhanesDataColor;
        /// <summary>
        /// Shows a save dialog; ShowDialog returns DialogResult.OK only when the user confirms a
        /// file name.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label lblLoadingNHANES;
        private System.Windows.Forms.ProgressBar progressNHANES;
        private System.Windows.Forms.CheckBox chkNHANESUseValidated;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.ToolStripMenuItem removeTemplateToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureHelpTemplate;
        private System.Windows.Forms.PictureBox imgNotPro5;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel lblInsufficientData;
        private System.Windows.Forms.ToolStripMenuItem aGDMatlabToolStripMenuItem;
        private System.Windows.Forms.Button vmColor;
        private System.Windows.Forms.CheckBox chkGraphShowCutPoints;
        private System.Windows.Forms.Button CutPointColor;
        private System.Windows.Forms.CheckBox chkGraphVM;
        private System.Windows.Forms.TabControl tabGraph;
        private System.Windows.Forms.TabPage tabGraphDaily;
        private System.Windows.Forms.TabPage tabGraphInclinometer;
        private System.Windows.Forms.Panel inclinometerPanel;
        private System.Windows.Forms.Label lblHourlyInclinometerGraphs;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// A chart declared directly in the designer region, apart from the chart arrays above.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartInclinometerPie;
        private System.Windows.Forms.RichTextBox txtInclinometerNotes;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lblOff;
        private System.Windows.Forms.Label lblLying;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label lblSitting;
        private System.Windows.Forms.Button incOffColor;
        private System.Windows.Forms.Button incLyingColor;
        private System.Windows.Forms.Button incStandingColor;
        private System.Windows.Forms.Button incSittingColor;
        private System.Windows.Forms.LinkLabel linkGraphFile;
        private System.Windows.Forms.GroupBox groupIncColors;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.LinkLabel linkSleepFile;
        private System.Windows.Forms.Label labelIncNotWorn;
        private System.Windows.Forms.Label labelIncWorn;
        /// <summary>
        /// A MonthCalendar, whose selection is a range with SelectionStart and SelectionEnd rather
        /// than a single date.
        /// </summary>
        private System.Windows.Forms.MonthCalendar inclinMonthCalendar;
        private System.Windows.Forms.Panel panelIncColors;
        private System.Windows.Forms.Label lblIncTotalSitting;
        private System.Windows.Forms.Label lblIncTotalLying;
        private System.Windows.Forms.Label lblIncTotalStanding;
        private System.Windows.Forms.Label lblIncTotalOff;
        private System.Windows.Forms.Button cmdExportDailyPDF;
        private System.Windows.Forms.Panel panelIncStats;
        private System.Windows.Forms.GroupBox groupNew1;
        private System.Windows.Forms.NumericUpDown txtFloatDropTime;
        private System.Windows.Forms.NumericUpDown txtFloatMaxCount;
        private System.Windows.Forms.NumericUpDown txtFloatMinutes;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox chkFloatVM;
        private System.Windows.Forms.Button cmdSaveNotes;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.PictureBox pictureNoIncline;
        private System.Windows.Forms.PictureBox imgNotPro6;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.ToolStripMenuItem aWCAGDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aWFAGDToolStripMenuItem;
        private System.Windows.Forms.Label lblSittingPercent;
        private System.Windows.Forms.Label lblLyingPercent;
        private System.Windows.Forms.Label lblStandingPercent;
        private System.Windows.Forms.Label lblOffPercent;
        private System.Windows.Forms.Panel panelSitting;
        private System.Windows.Forms.Panel panelLying;
        private System.Windows.Forms.Panel panelStanding;
        private System.Windows.Forms.Panel panelOff;
        private System.Windows.Forms.Label lblWornOn;
        private System.Windows.Forms.CheckBox chkLuxActoGram;
        private System.Windows.Forms.ToolStripMenuItem metaDataTestingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendDataToolStripMenuItem;
        private System.Windows.Forms.LinkLabel linkChangeWTVNew;
        private System.Windows.Forms.LinkLabel linkChangeWTVOld;
        private System.Windows.Forms.ComboBox comboBoxWTVTolerance;
        private System.Windows.Forms.ComboBox comboBoxWTVActivityFloor;
        private System.Windows.Forms.ComboBox comboBoxWTVNonWearAfter;
        private System.Windows.Forms.Button btnSaveWTVSettings;
        private System.Windows.Forms.NumericUpDown numericWTVFlagEntireDay;
        private System.Windows.Forms.ComboBox comboBoxWTVFlagEntireDay;
        private System.Windows.Forms.CheckBox chkWTVFlagEntireDay;
        private System.Windows.Forms.NumericUpDown numericWTVIgnoreWearPeriods;
        private System.Windows.Forms.ComboBox comboBoxWTVIgnoreWearPeriods;
        private System.Windows.Forms.CheckBox chkWTVIgnoreWearPeriods;
        private System.Windows.Forms.CheckBox chkWTVUseActivityThreshold;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAddWTV;
        private System.Windows.Forms.ToolStripMenuItem addFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addDirectoryToolStripMenuItem;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.LinkLabel linkLabel5;
        private System.Windows.Forms.LinkLabel linkLabel9;
        private System.Windows.Forms.TabPage tabPLM;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSleepLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceExceptionToolStripMenuItem;
        private System.Windows.Forms.Button cmdAutoScoreSleep;
        /// <summary>
        /// A ToolTip, which shows text for each control it is given through SetToolTip.
        /// </summary>
        private System.Windows.Forms.ToolTip tipWhatsThis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.LinkLabel linkEditParameters;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ComboBox cmbSleepScoreFormula;
        private System.Windows.Forms.TabPage tabDataVault;
        private ShawshankLibrary.Controls.VaultTabControl vaultTabControl1;
        private System.Windows.Forms.ToolStripMenuItem clinicalReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.PictureBox pictureCustomSleepAlgorithmHelp;
        private System.Windows.Forms.CheckBox chkShowSleepScore;
        private System.Windows.Forms.TabPage tabDataScoring2;
        private ShawshankLibrary.Controls.DataScoring dataScoring1;
        private ShawshankLibrary.Controls.PLMControl plmControl1;
        #endregion
    }
}
