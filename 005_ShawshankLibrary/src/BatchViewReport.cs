/*
 * Writes the results of scoring a batch of subjects into an Excel workbook through EPPlus.
 * CreateExcelFile stores its arguments in fields and then calls CreateFile, which deletes any
 * existing file at the path. CreateFile then adds worksheets in a fixed order: Variables, Hourly,
 * Daily and Summary, followed by Bout Details, Wear Time Validation Details and Definitions when
 * their flags are set. The calculated flags in DataScoringParameters, the globally selected cut
 * point set and the Show flags of MiscOperators.DataScoringColumns decide which columns appear,
 * and every header block must add its columns in the same order and under the same conditions as
 * the data rows beneath it. Hourly and Daily also add up totals across all subjects, per hour of
 * the day and per weekday, and write them as a side table to the right of the data. Only subjects
 * marked Processed contribute rows or totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using ShawshankLibrary.Controls;
using Shawshank;
using System.Security.Principal;
using System.Globalization;
using System.Drawing;

namespace ShawshankLibrary
{
    /// <summary>
    /// Holds one report request at a time in its fields. CreateExcelFile must fill them before
    /// CreateFile reads them, and a later call replaces the earlier request's state. All worksheets
    /// are built inside one ExcelPackage, which is saved once at the end.
    /// </summary>
    public class BatchViewReport
    {
        /// <summary>
        /// Subjects in output order. Every sheet skips entries whose Processed flag is false. For a
        /// processed subject, the per-hour lists (Hours, HoursWithWearTime, HourStats and the
        /// hourly arrays of eeData, metData and cutPointData) are read with one shared index, and
        /// so are the per-day lists. Each group must therefore have matching lengths and order.
        /// </summary>
        private List<DataScoringData> scoringData;
        /// <summary>
        /// Its calculated flags decide which Variables sections and which column groups appear. The
        /// header code and the data code read the same flags, so the headings and the values stay
        /// aligned.
        /// </summary>
        private DataScoringParameters parameters;
        /// <summary>
        /// When true, each header cell gets an Excel cell comment that holds the column's
        /// definition text.
        /// </summary>
        private bool addDefinitionComments;
        /// <summary>
        /// When true, the workbook ends with a Definitions sheet that lists column names next to
        /// their meanings.
        /// </summary>
        private bool addDefinitionWorksheet;
        /// <summary>
        /// When true, a sheet of wear-time periods per subject is added after the Summary and Bout
        /// Details sheets.
        /// </summary>
        private bool addWTV;
        /// <summary>
        /// When true, Hourly and Daily rows are written even for hours or days whose wear-time flag
        /// is false. Those rows then also feed the side-table totals.
        /// </summary>
        private bool showNonWear;
        
        /// <summary>
        /// Output path. It stays empty until CreateExcelFile assigns it.
        /// </summary>
        private string filename = "";
        /// <summary>
        /// Builds the Excel document based on the subjects in the scoring data.
        /// </summary>
        public void CreateExcelFile(string filename, List<DataScoringData> scoringData, DataScoringParameters parameters, bool addDefinitionComments, bool addDefinitionWorksheet, bool addWTV, bool showNonWear)
        {
            // The arguments are copied into fields because CreateFile takes no parameters and
            // reads everything from instance state.
            this.filename = filename;
            this.scoringData = scoringData;
            this.parameters = parameters;
            this.addDefinitionComments = addDefinitionComments;
            this.addDefinitionWorksheet = addDefinitionWorksheet;
            this.addWTV = addWTV;
            this.showNonWear = showNonWear;
            // All the work happens here, synchronously: the workbook is built and saved before
            // this returns. CreateFile catches nothing, so file or data exceptions reach the
            // caller.
            CreateFile();
        }

        /// <summary>
        /// Creates the Excel file with the settings and data.
        /// </summary>
        private void CreateFile()
        {
            // An existing file is deleted first, so the package starts from an empty workbook
            // instead of loading the old file's sheets.
            FileInfo newFile = new FileInfo(filename);
            if (newFile.Exists)
            {
                newFile.Delete();
                // A fresh FileInfo is taken after the deletion, and that is the object handed to
                // ExcelPackage.
                newFile = new FileInfo(filename);
            }

            // The package is disposed at the end of this block, and the Save call near the end
            // writes it to filename. If an exception happens before Save, no new workbook is
            // written, although any old file has already been removed.
            using (ExcelPackage pck = new ExcelPackage(newFile))
            {
                //Create the Variables worksheet
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Variables");

                // row is shared by every Variables section. Each section starts in column 1 at the
                // current row and usually leaves a blank row after itself, so the sections stack
                // downward. endRow is only assigned later, for the autofit ranges of Hourly and
                // Daily.
                int column = 1, row = 1, endRow;
                //Settings for the formulae
                if (parameters.eeCalculated)
                {
                    // Label in column A and algorithm name in column B. An enum value that no case
                    // matches leaves the name empty.
                    column = 1;
                    ws.Cells[row, column++].Value = "Energy Expenditure Algorithm:";
                    string formula = "";
                    switch (parameters.eeFormula)
                    {
                        case EEFormula.WorkEnergy:
                            formula = "Work Energy Theorem";
                            break;
                        case EEFormula.FreedsonSingleAxis:
                            formula = "Freedson Equation";
                            break;
                        case EEFormula.FreedsonSingleCombination:
                            formula = "Freedson Combination";
                            break;
                        case EEFormula.FreedsonVM:
                            formula = "Vector Magnitude";
                            break;
                        case EEFormula.FreedsonVMCombination:
                            formula = "Vector Magnitude Combination";
                            break;
                    }
                    // row++ inside the indexer writes to the current row and then advances, and
                    // the extra row++ below leaves a blank separator. For example, starting at row
                    // 1, the name lands on row 1 and the next section starts on row 3.
                    ws.Cells[row++, column++].Value = formula;
                    row++;
                }
                // Same layout as the energy block. It starts on row 3 when that block was written
                // and on row 1 otherwise.
                if (parameters.metCalculated)
                {
                    column = 1;
                    ws.Cells[row, column++].Value = "MET Algorithm:";
                    string formula = "";
                    switch (parameters.metFormula)
                    {
                        case METFormula.Freedson:
                            formula = "Freedson Equation";
                            break;
                        case METFormula.Childrens:
                            formula = "BranoRen Children's Equation";
                            break;
                        case METFormula.CrouterAdult:
                            formula = "Crouter Adult";
                            break;
                        case METFormula.CrouterChildren:
                            formula = "Crouter Children's";
                            break;
                    }
                    ws.Cells[row++, column++].Value = formula;
                    row++;
                }
                //Settings for bouts
                if (parameters.boutCalculated)
                {
                    // A title row, then five rows of label, value and units: minimum length,
                    // minimum count, maximum count, drop time and the vector-magnitude flag.
                    column = 1;
                    ws.Cells[row++, column++].Value = "Bout Parameters";
                    column = 1;
                    ws.Cells[row, column++].Value = "Minimum Length:";
                    ws.Cells[row, column++].Value = parameters.boutLength;
                    string boutUnits = "";
                    // One units string is reassigned for three different unit choices. Each
                    // assignment must come before the cells that use it.
                    if (parameters.minBoutLengthInMinutes)
                    {
                        boutUnits = "minutes";
                    }
                    else
                    {
                        boutUnits = "epochs";
                    }
                    ws.Cells[row++, column++].Value = boutUnits;

                    column = 1;
                    // The minimum and maximum count rows share this units text, chosen by
                    // countsInMinutes.
                    if (parameters.countsInMinutes)
                    {
                        boutUnits = "per minute";
                    }
                    else
                    {
                        boutUnits = "per epoch";
                    }

                    ws.Cells[row, column++].Value = "Minimum Count Value:";
                    ws.Cells[row, column++].Value = parameters.minCount;
                    ws.Cells[row++, column++].Value = boutUnits;

                    column = 1;
                    ws.Cells[row, column++].Value = "Maximum Count Value:";
                    ws.Cells[row, column++].Value = parameters.maxCount;
                    ws.Cells[row++, column++].Value = boutUnits;

                    column = 1;
                    // Drop time has its own units flag, toleranceInMinutes, separate from the bout
                    // length units.
                    if (parameters.toleranceInMinutes)
                    {
                        boutUnits = "minutes";
                    }
                    else
                    {
                        boutUnits = "epochs";
                    }
                    ws.Cells[row, column++].Value = "Drop Time:";
                    ws.Cells[row, column++].Value = parameters.tolerance;
                    ws.Cells[row++, column++].Value = boutUnits;

                    column = 1;
                    ws.Cells[row, column++].Value = "Vector magnitude?";                
                    // The flag is written as the text True or False, not as an Excel boolean.
                    ws.Cells[row++, column++].Value = parameters.useVM.ToString();
                    row++;
                }
                //Settings for cutpoints
                if (parameters.cutPointCalculated)
                {
                    // The title stays on the current row. The loop advances row before each cut
                    // point, so the first cut point lands on the row below the title.
                    column = 1;
                    ws.Cells[row, column].Value = "Cut Point Values";
                    // Cut points come from the global set picked by
                    // Properties.Settings.Default.CutPointSetIndex, not from parameters. Every
                    // sheet reads the same index, so the headings and the value counts agree only
                    // while that setting stays unchanged during the call.
                    for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                    {
                        row++;
                        column = 1;
                        ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                        ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Min;
                        // The last cut point is written as open-ended: name, minimum, "and above".
                        // Every other one is written as name, minimum, "to", maximum. With three
                        // cut points, the first two rows fill four cells and the last row fills
                        // three.
                        if (i == MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count - 1)
                        {
                            ws.Cells[row, column++].Value = "and above";
                        }
                        else
                        {
                            ws.Cells[row, column++].Value = "to";
                            ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Max;
                        }
                    }
                    // The first increment moves past the last cut point row and the second leaves
                    // a blank separator row.
                    row++;
                    row++;
                }


                // Active filters are counted first so that the section title and headings appear
                // only when at least one filter is in use. Filters with Use false never appear.
                int endNumberOfFilters = 0;
                for (int i = 0; i < parameters.ScoringFilters.Count; i++)
                {
                    if (parameters.ScoringFilters[i].Use)
                    {
                        endNumberOfFilters++;
                    }
                }
                if (endNumberOfFilters > 0)
                {
                    column = 1;
                    // Title row, then column headings on the next row. column is not advanced for
                    // the title, so the headings start in column A.
                    ws.Cells[row++, column].Value = "Date and Time Filters";
                    ws.Cells[row, column++].Value = "Name";
                    ws.Cells[row, column++].Value = "Date";
                    ws.Cells[row, column++].Value = "Start Time";
                    ws.Cells[row, column++].Value = "Stop Time";
                    for (int i = 0; i < parameters.ScoringFilters.Count; i++)
                    {
                        if (parameters.ScoringFilters[i].Use)
                        {
                            column = 1;
                            // row advances before each active filter, so the first filter lands
                            // under the heading row. This section ends on its last filter row with
                            // no blank row after it.
                            row++;
                            ws.Cells[row, column++].Value = parameters.ScoringFilters[i].Name;
                            string date = "";
                            // The Date column text depends on the filter type. A type that matches
                            // no branch leaves the cell empty.
                            if (parameters.ScoringFilters[i].type == MiscOperators.ScoringFilter.FilterType.AllDays)
                            {
                                date = "All Days";
                            }
                            else if (parameters.ScoringFilters[i].type == MiscOperators.ScoringFilter.FilterType.SpecificDate)
                            {
                                DateTime dt = parameters.ScoringFilters[i].SpecificDate;
                                // Written as the current culture's short date text, not as an
                                // Excel date value.
                                date = dt.ToShortDateString();
                            }
                            else if (parameters.ScoringFilters[i].type == MiscOperators.ScoringFilter.FilterType.Weekdays)
                            {
                                date = "Weekdays";
                            }
                            else if (parameters.ScoringFilters[i].type == MiscOperators.ScoringFilter.FilterType.Weekends)
                            {
                                date = "Weekends";
                            }
                            else if (parameters.ScoringFilters[i].type == MiscOperators.ScoringFilter.FilterType.DayOfTheWeek)
                            {
                                // DayOfTheWeek is used directly as an index into DayNames, which
                                // starts at Sunday as index 0. A value of 1 gives Monday's name,
                                // and values outside 0 to 6 would throw.
                                date = DateTimeFormatInfo.CurrentInfo.DayNames[parameters.ScoringFilters[i].DayOfTheWeek];
                            }
                            ws.Cells[row, column++].Value = date;
                            // Start and stop times are written as culture-formatted short time
                            // text.
                            ws.Cells[row, column++].Value = parameters.ScoringFilters[i].StartTime.ToShortTimeString();
                            ws.Cells[row, column++].Value = parameters.ScoringFilters[i].StopTime.ToShortTimeString();
                        }
                    }
                }
                // Autofits columns A to D, the widest span any Variables row uses. Cut point rows
                // reach column D with name, minimum, "to" and maximum.
                ws.Cells[1, 1, row, 4].AutoFitColumns();


                // The Hourly sheet has one row per written subject hour. To its right sits a
                // 24-row side table that totals each hour of the day across all subjects and
                // dates.
                ws = pck.Workbook.Worksheets.Add("Hourly");

                // Headings go on row 1 while column counts upward. After the last heading, column
                // - 1 is the last used column, and the heading style uses that value.
                row = 1;
                column = 1;
                //Create the headings
                ws.Cells[row, column++].Value = "Subject";
                if (addDefinitionComments)
                {
                    // The comment goes on column - 1 because column++ has already moved past the
                    // cell just written. Every header block uses this pattern. The returned
                    // comment is only styled for the scoring columns further on.
                    var comment = ws.Cells[row, column - 1].AddComment("Name of the subject", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Epoch";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("Epoch length in seconds", "BranoRen");
                }
                // units is chosen once from the EnglishUnits setting and reused for every weight
                // heading and definition in the workbook. The weight values are converted by the
                // same setting, so headings and numbers agree.
                string units = "kg";
                if (Properties.Settings.Default.EnglishUnits)
                {
                    units = "lbs";
                }
                ws.Cells[row, column++].Value = "Weight (" + units + ")";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("The weight of the subject in " + units, "BranoRen");
                }
                ws.Cells[row, column++].Value = "Age";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("The age of the subject in years", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Gender";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("The gender of the subject", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Date";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("Date in local format", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Hour";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("Hour in local format", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Day of Week";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("Day of the week name in local format", "BranoRen");
                }
                ws.Cells[row, column++].Value = "Day of Week Num";
                if (addDefinitionComments)
                {
                    var comment = ws.Cells[row, column - 1].AddComment("Day of the week number: 1=monday, 2=tuesday, etc.", "BranoRen");
                }
                // The optional header groups are written in this fixed order: kCals, METs, four
                // bout columns, one column per cut point, then each shown scoring column. The data
                // loop below writes values under the same conditions and in the same order, so
                // changing one requires changing the other.
                if (parameters.eeCalculated)
                {
                    ws.Cells[row, column++].Value = "kCals";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("kCals during this hour", "BranoRen");
                    }
                }
                if (parameters.metCalculated)
                {
                    ws.Cells[row, column++].Value = "METs";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("MET rate for this hour", "BranoRen");
                    }
                }
                if (parameters.boutCalculated)
                {
                    ws.Cells[row, column++].Value = "Bouts";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Number of Bouts starting on this hour", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Total Time in Bouts";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Time of bouts during this hour", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Avg Time per Bout";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Average length of time (in minutes) of bouts during this hour", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Total Counts in Bouts";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Total counts in bouts during this hour", "BranoRen");
                    }
                }
                // One column per cut point in the selected set, headed by the cut point's name.
                // The values below are minutes.
                if (parameters.cutPointCalculated)
                {
                    for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                    {
                        ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes", "BranoRen");
                        }
                    }
                }
                // Scoring columns are enumerated in dictionary order. The same enumeration is used
                // for the headings and for every data and summary row, so the dictionary must not
                // change during the call.
                foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                {
                    if (pair.Value.Show)
                    {
                        ws.Cells[row, column++].Value = pair.Key;
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                            comment.Font.Bold = true;
                            comment.AutoFit = true;
                        }
                    }
                }
                //Blank
                ws.Cells[row, column++].Value = "";
                //Daily breakdown
                {
                    // dailyColumn records where the side table starts, one past the blank
                    // separator column. The summary rows are written from here, and the autofit
                    // splits at dailyColumn - 2 to skip the blank column. For example, if the data
                    // headings end in column 20, the blank column is 21, the side table starts at
                    // 22, and the first autofit covers columns 1 to 20.
                    int dailyColumn = column;
                    // The side-table headings mirror the data headings minus the subject and date
                    // fields. They use the same optional groups in the same order, and the summary
                    // loop further on relies on that order.
                    ws.Cells[row, column++].Value = "Hour";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Hour in local format", "BranoRen");
                    }
                    if (parameters.eeCalculated)
                    {
                        ws.Cells[row, column++].Value = "kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("kCals during this hour", "BranoRen");
                        }
                    }
                    if (parameters.metCalculated)
                    {
                        ws.Cells[row, column++].Value = "METs";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("MET rate for this hour", "BranoRen");
                        }
                    }
                    if (parameters.boutCalculated)
                    {
                        ws.Cells[row, column++].Value = "Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Number of Bouts starting on this hour", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Time in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Time of bouts during this hour", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Avg Time per Bout";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Average length of time (in minutes) of bouts during this hour", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Counts in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Total counts in bouts during this hour", "BranoRen");
                        }
                    }
                    if (parameters.cutPointCalculated)
                    {
                        for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                        {
                            ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment("Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes", "BranoRen");
                            }
                        }
                    }
                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                    {
                        if (pair.Value.Show)
                        {
                            ws.Cells[row, column++].Value = pair.Key;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                                comment.Font.Bold = true;
                                comment.AutoFit = true;
                            }
                        }
                    }
                    //Set the style for the headings
                    using (ExcelRange rng = ws.Cells[1, 1, 1, column - 1])
                    {
                        // The style covers row 1 from column A through the last side-table
                        // heading, including the blank separator cell.
                        rng.Style.Font.Bold = true;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                        rng.Style.Font.Color.SetColor(Color.Black);
                        rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                        rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;

                    }
                    // Accumulators are indexed by hour of day, 0 to 23, and are filled as the data
                    // rows are written, across all subjects. dayStats merges each written hour's
                    // scoring stats into its hour slot through AddTotalsToStats.
                    AGDStats[] dayStats = new AGDStats[24];
                    double[] day_totalkcals = new double[24];
                    double[] day_totalMET = new double[24];
                    // Counts the rows added into day_totalMET, so the side table can average the
                    // MET rates instead of summing them.
                    int[] day_rowsMET = new int[24];
                    long[] day_totalBoutsStarting = new long[24];
                    double[] day_totalBoutTime = new double[24];
                    double[] day_totalBoutCounts = new double[24];
                    // A jagged array whose inner length is the cut point count, indexed as
                    // [hour][cut point].
                    double[][] day_totalCutPoints = new double[24][];
                    for (int j = 0; j < day_totalCutPoints.Length; j++)
                    {
                        day_totalCutPoints[j] = new double[MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count];
                    }
                    // Each slot needs an AGDStats instance before the loop calls AddTotalsToStats
                    // on it.
                    for (int j = 0; j < dayStats.Length; j++)
                    {
                        dayStats[j] = new AGDStats();
                    }
                    //Start the data one row under the heading row
                    row = 2;
                    // Data rows start at row 2, and row carries over between subjects, so subjects
                    // follow one another with no gap rows.
                    column = 1;
                    for (int subject = 0; subject < scoringData.Count; subject++)
                    {
                        // An unprocessed subject adds no rows and no totals.
                        if (scoringData[subject].Processed)
                        {
                            string gender = "";
                            // Gender is shortened to M or F, and any other value gives an empty
                            // cell. Every sheet uses the same mapping.
                            switch (scoringData[subject].agdFile.Gender)
                            {
                                case Gender.Male:
                                    gender = "M";
                                    break;
                                case Gender.Female:
                                    gender = "F";
                                    break;
                                default:
                                    gender = "";
                                    break;
                            }
                            for (int i = 0; i < scoringData[subject].Hours.Count; i++)
                            {
                                // Hours without wear time are skipped unless showNonWear is set.
                                // All accumulation happens inside this block, so skipped hours are
                                // also left out of the side table.
                                if (showNonWear || scoringData[subject].HoursWithWearTime[i])
                                {
                                    column = 1;
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.SubjectName;
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.EpochLengthInSeconds;
                                    // Weight is stored in kilograms. It is converted to pounds
                                    // when EnglishUnits is set and then rounded to a whole number:
                                    // 70 kg × 2.204622622 = 154.32, written as 154.
                                    double weight = scoringData[subject].agdFile.WeightInKG;
                                    if (Properties.Settings.Default.EnglishUnits)
                                    {
                                        weight *= 2.204622622;
                                    }
                                    ws.Cells[row, column++].Value = Math.Round(weight, 0);
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.Age;
                                    ws.Cells[row, column++].Value = gender;
                                    // Date and hour are written as culture-formatted text, not as
                                    // Excel date or time values.
                                    ws.Cells[row, column++].Value = scoringData[subject].Hours[i].Date.ToShortDateString();
                                    ws.Cells[row, column++].Value = scoringData[subject].Hours[i].ToShortTimeString();
                                    // DayNames is indexed by the DayOfWeek value, where Sunday is
                                    // 0, so the name matches the row's date.
                                    ws.Cells[row, column++].Value = DateTimeFormatInfo.CurrentInfo.DayNames[(int)scoringData[subject].Hours[i].DayOfWeek];
                                    // DayOfWeek runs from Sunday = 0 to Saturday = 6. Remapping
                                    // Sunday to 7 gives Monday = 1 through Sunday = 7, as the
                                    // heading comment describes.
                                    int dayOfWeek = (int)scoringData[subject].Hours[i].DayOfWeek;
                                    if (dayOfWeek == 0)
                                    {
                                        dayOfWeek = 7;
                                    }
                                    ws.Cells[row, column++].Value = dayOfWeek;
                                    if (parameters.eeCalculated)
                                    {
                                        // The cell is rounded to one decimal, but the accumulator
                                        // adds the unrounded value, so side-table totals carry no
                                        // rounding error from the cells.
                                        ws.Cells[row, column++].Value = Math.Round(scoringData[subject].eeData.HourTotalkCals[i], 1);
                                        // Totals are keyed by hour of day, not by date: 14:00 on
                                        // every date of every subject adds into slot 14.
                                        day_totalkcals[scoringData[subject].Hours[i].Hour] += scoringData[subject].eeData.HourTotalkCals[i];
                                    }
                                    if (parameters.metCalculated)
                                    {
                                        // The MET cell shows two decimals. The side table later
                                        // divides the sum by the row count kept next to it.
                                        ws.Cells[row, column++].Value = Math.Round(scoringData[subject].metData.HourMETRates[i], 2);
                                        day_totalMET[scoringData[subject].Hours[i].Hour] += scoringData[subject].metData.HourMETRates[i];
                                        day_rowsMET[scoringData[subject].Hours[i].Hour]++;
                                    }
                                    if (parameters.boutCalculated)
                                    {
                                        // Per-row bout figures come from scanning all of the
                                        // subject's bouts and keeping those whose start has this
                                        // row's date and hour. A bout's full length and counts are
                                        // credited to the hour in which it starts.
                                        TimeSpan totalTimeInBouts = new TimeSpan();
                                        int totalBoutsStarting = 0;
                                        double totalBoutCounts = 0;
                                        TimeSpan averageBoutLength = new TimeSpan();
                                        // For every written hour, the whole bout list is scanned,
                                        // so the work grows with hours times bouts.
                                        for (int j = 0; j < scoringData[subject].boutData.boutStartDateTime.Count; j++)
                                        {
                                            if (scoringData[subject].boutData.boutStartDateTime[j].Date == scoringData[subject].Hours[i].Date)
                                            {
                                                if (scoringData[subject].boutData.boutStartDateTime[j].Hour == scoringData[subject].Hours[i].Hour)
                                                {
                                                    //Bouts do not overlap hours, so only include those that start during this day
                                                    totalBoutsStarting++;
                                                    totalTimeInBouts += scoringData[subject].boutData.boutLength[j];
                                                    totalBoutCounts += scoringData[subject].boutData.totalCounts[j];
                                                }
                                            }
                                        }
                                        // The average is computed only when at least one bout
                                        // matched. With no bouts it stays a zero TimeSpan and no
                                        // division takes place. For example, bouts of 10 and 20
                                        // minutes give 2 bouts, 30.0 total minutes and a 15.0
                                        // minute average. The integer tick division can drop a
                                        // fraction of a tick.
                                        if (totalBoutsStarting > 0)
                                        {
                                            averageBoutLength = new TimeSpan(totalTimeInBouts.Ticks / totalBoutsStarting);
                                        }
                                        ws.Cells[row, column++].Value = totalBoutsStarting;
                                        ws.Cells[row, column++].Value = Math.Round(totalTimeInBouts.TotalMinutes, 1);
                                        ws.Cells[row, column++].Value = Math.Round(averageBoutLength.TotalMinutes, 1);
                                        ws.Cells[row, column++].Value = Math.Round(totalBoutCounts, 0);

                                        // The side table adds minutes as doubles rather than
                                        // TimeSpans, and it adds counts unrounded.
                                        day_totalBoutsStarting[scoringData[subject].Hours[i].Hour] += totalBoutsStarting;
                                        day_totalBoutTime[scoringData[subject].Hours[i].Hour] += totalTimeInBouts.TotalMinutes;
                                        day_totalBoutCounts[scoringData[subject].Hours[i].Hour] += totalBoutCounts;
                                    }

                                    if (parameters.cutPointCalculated)
                                    {
                                        //Cut point fields
                                        for (int j = 0; j < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; j++)
                                        {
                                            // The cut point entry is multiplied by the epoch
                                            // length in seconds and the result converted to
                                            // minutes. For example, 30 epochs of 10 s make 300 s,
                                            // written as 5 minutes. These cells are not rounded,
                                            // unlike the side-table values.
                                            ws.Cells[row, column++].Value = TimeSpan.FromSeconds(scoringData[subject].cutPointData.HourBreakdown[i][j] * scoringData[subject].agdFile.EpochLengthInSeconds).TotalMinutes;
                                            day_totalCutPoints[scoringData[subject].Hours[i].Hour][j] += TimeSpan.FromSeconds(scoringData[subject].cutPointData.HourBreakdown[i][j] * scoringData[subject].agdFile.EpochLengthInSeconds).TotalMinutes;
                                        }
                                    }

                                    // Each value is read from HourStats[i].Stats by the same key
                                    // used as the column heading, so heading and value stay
                                    // paired.
                                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                                    {
                                        if (pair.Value.Show)
                                        {
                                            ws.Cells[row, column++].Value = scoringData[subject].HourStats[i].Stats.GetStringFromName(pair.Key, true);
                                        }
                                    }

                                    //Build the day stats
                                    if (scoringData[subject].Hours[i].Hour == 23)
                                    {
                                        //End of the day, so add a border line
                                        ws.Cells[row, 1, row, column - 1].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                                    }
                                    // Merges this hour's stats into its hour-of-day slot. This
                                    // only happens for rows that were actually written.
                                    dayStats[scoringData[subject].Hours[i].Hour].AddTotalsToStats(scoringData[subject].HourStats[i].Stats);

                                    // row advances only when a row was written, so skipped hours
                                    // leave no gaps.
                                    row++;
                                }
                            }
                            // When a subject's last hour is not 23, which would already have a
                            // border, a border is drawn under the subject's last written row to
                            // separate it from the next subject. The line reads the final entry of
                            // Hours, so a processed subject is expected to have at least one hour.
                            if (scoringData[subject].Hours[scoringData[subject].Hours.Count - 1].Hour != 23)
                            {
                                //Add a border on the last row
                                ws.Cells[row - 1, 1, row - 1, column - 1].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                            }
                        } 
                    }
                    // endRow is the last data row, or 1 if no rows were written.
                    endRow = row - 1;
                    //add the daily breakdown at the top
                    row = 2;
                    // The side table fills rows 2 to 25, one row per hour 0 to 23. It shares row
                    // numbers with the data rows but sits in separate columns starting at
                    // dailyColumn.
                    for (int j = 0; j < dayStats.Length; j++)
                    {
                        column = dailyColumn;

                        // ToShortTimeString prints only the time, so the label shows hour j in the
                        // current culture's short time format. For example, j = 13 gives 1:00 PM
                        // under en-US.
                        ws.Cells[row, column++].Value = new DateTime(2000, 1, 1, j, 0, 0).ToShortTimeString();
                        if (parameters.eeCalculated)
                        {
                            // kCals are summed over every subject and date for this hour, not
                            // averaged.
                            ws.Cells[row, column++].Value = Math.Round(day_totalkcals[j], 1);
                        }
                        if (parameters.metCalculated)
                        {
                            // The summed MET rate is divided by the number of rows that added to it.
                            // For example, a sum of 9.0 over 3 rows is written as 3.0.
                            ws.Cells[row, column++].Value = Math.Round(day_totalMET[j] / Math.Max(1, day_rowsMET[j]), 1);
                        }
                        if (parameters.boutCalculated)
                        {
                            // Bout count and total minutes are sums. The average is total minutes
                            // divided by the bout count, or 0 when there were no bouts. For
                            // example, 45 minutes over 3 bouts gives 15.0.
                            ws.Cells[row, column++].Value = day_totalBoutsStarting[j];
                            ws.Cells[row, column++].Value = Math.Round(day_totalBoutTime[j], 1);
                            ws.Cells[row, column++].Value = day_totalBoutsStarting[j] > 0 ? Math.Round(day_totalBoutTime[j] / day_totalBoutsStarting[j], 1) : 0;
                            // Counts are rounded to one decimal here but to whole numbers in the
                            // per-row cells.
                            ws.Cells[row, column++].Value = Math.Round(day_totalBoutCounts[j], 1);
                        }
                        if (parameters.cutPointCalculated)
                        {
                            //Cut points
                            for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                            {
                                // Cut point minutes are summed over all subjects and dates for the
                                // hour, then rounded to one decimal.
                                ws.Cells[row, column++].Value = Math.Round(day_totalCutPoints[j][i], 1);
                            }
                        }
                        foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                        {
                            if (pair.Value.Show)
                            {
                                // Values come from the merged AGDStats of this hour slot, read by
                                // the same keys as the headings.
                                ws.Cells[row, column++].Value = dayStats[j].GetStringFromName(pair.Key, true);
                            }
                        }



                        row++;
                    }
                    // When the data has fewer than 24 rows, endRow is pushed to 25 so the autofit
                    // also covers the side table.
                    if (endRow < row - 1)
                    {
                        endRow = row - 1;
                    }
                    // Two autofit calls skip the blank separator column at dailyColumn - 1. The
                    // second uses the column left by the last summary row, which ends one past the
                    // last side-table column.
                    ws.Cells[1, 1, endRow, dailyColumn - 2].AutoFitColumns();
                    ws.Cells[1, dailyColumn, endRow, column - 1].AutoFitColumns();

                    // The Daily sheet uses the same layout with one row per written subject day.
                    // Its side table has 7 weekday rows instead of 24 hour rows.
                    ws = pck.Workbook.Worksheets.Add("Daily");
                    column = 1;
                    row = 1;
                    ws.Cells[row, column++].Value = "Subject";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Name of the subject", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Epoch";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Epoch length in seconds", "BranoRen");
                    }
                    // Reuses units from the Hourly sheet. This sheet has no Hour column, so every
                    // later column sits one place to the left of its Hourly counterpart.
                    ws.Cells[row, column++].Value = "Weight (" + units + ")";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The weight of the subject in " + units, "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Age";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The age of the subject in years", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Gender";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The gender of the subject", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Date";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Date in local format", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Day of Week";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Day of the week name in local format", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Day of Week Num";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Day of the week number: 1=monday, 2=tuesday, etc.", "BranoRen");
                    }
                    if (parameters.eeCalculated)
                    {
                        ws.Cells[row, column++].Value = "kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("kCals during this day", "BranoRen");
                        }
                        // This extra column appears only in the data part of the sheet. The side
                        // table has no Average Hourly kCals column, and the summary loop must
                        // leave it out.
                        ws.Cells[row, column++].Value = "Average Hourly kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("kCals / hours during this day", "BranoRen");
                        }
                    }
                    if (parameters.metCalculated)
                    {
                        ws.Cells[row, column++].Value = "METs";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("MET rate for this day", "BranoRen");
                        }
                    }
                    if (parameters.boutCalculated)
                    {
                        ws.Cells[row, column++].Value = "Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Number of Bouts starting on this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Time in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Time of bouts during this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Avg Time per Bout";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Average length of time (in minutes) of bouts during this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Counts in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Total counts in bouts during this day", "BranoRen");
                        }
                    }
                    if (parameters.cutPointCalculated)
                    {
                        for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                        {
                            ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment("Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes", "BranoRen");
                            }
                        }
                    }
                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                    {
                        if (pair.Value.Show)
                        {
                            ws.Cells[row, column++].Value = pair.Key;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                                comment.Font.Bold = true;
                                comment.AutoFit = true;
                            }
                        }
                    }
                    //Blank
                    ws.Cells[row, column++].Value = "";
                    // dailyColumn is reset for this sheet. The blank separator cell was just
                    // written at dailyColumn - 1.
                    dailyColumn = column;
                    // The side table starts with the weekday name and its number, and the summary
                    // loop writes its rows in that same order.
                    ws.Cells[row, column++].Value = "Day of Week";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Day of the week in local format", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Day of Week Num";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Day of the week number: 1=monday, 2=tuesday, etc.", "BranoRen");
                    }
                    if (parameters.eeCalculated)
                    {
                        ws.Cells[row, column++].Value = "kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("kCals during this day", "BranoRen");
                        }
                    }
                    if (parameters.metCalculated)
                    {
                        ws.Cells[row, column++].Value = "METs";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("MET rate for this day", "BranoRen");
                        }
                    }
                    if (parameters.boutCalculated)
                    {
                        ws.Cells[row, column++].Value = "Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Number of Bouts starting on this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Time in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Time of bouts during this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Avg Time per Bout";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Average length of time (in minutes) of bouts during this day", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Counts in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Total counts in bouts during this day", "BranoRen");
                        }
                    }
                    if (parameters.cutPointCalculated)
                    {
                        for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                        {
                            ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment("Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes", "BranoRen");
                            }
                        }
                    }
                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                    {
                        if (pair.Value.Show)
                        {
                            ws.Cells[row, column++].Value = pair.Key;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                                comment.Font.Bold = true;
                                comment.AutoFit = true;
                            }
                        }
                    }
                    //Set the style for the headings
                    using (ExcelRange rng = ws.Cells[1, 1, 1, column - 1])
                    {
                        // The style covers row 1 from column A through the last side-table
                        // heading.
                        rng.Style.Font.Bold = true;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                        rng.Style.Font.Color.SetColor(Color.Black);
                        rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                        rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;

                    }
                    // The accumulators are reallocated with 7 slots indexed by dayOfWeek - 1, so
                    // slot 0 is Monday and slot 6 is Sunday.
                    dayStats = new AGDStats[7];
                    day_totalkcals = new double[7];
                    day_totalMET = new double[7];
                    day_rowsMET = new int[7];
                    day_totalBoutsStarting = new long[7];
                    day_totalBoutTime = new double[7];
                    day_totalBoutCounts = new double[7];
                    day_totalCutPoints = new double[7][];
                    for (int j = 0; j < day_totalCutPoints.Length; j++)
                    {
                        day_totalCutPoints[j] = new double[MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count];
                    }
                    for (int j = 0; j < dayStats.Length; j++)
                    {
                        dayStats[j] = new AGDStats();
                    }
                    //Start the data one row under the heading row
                    row = 2;
                    // Data rows start again at row 2 on this sheet, and row carries over between
                    // subjects.
                    column = 1;
                    for (int subject = 0; subject < scoringData.Count; subject++)
                    {
                        if (scoringData[subject].Processed)
                        {
                            string gender = "";
                            switch (scoringData[subject].agdFile.Gender)
                            {
                                case Gender.Male:
                                    gender = "M";
                                    break;
                                case Gender.Female:
                                    gender = "F";
                                    break;
                                default:
                                    gender = "";
                                    break;
                            }
                            // Days, DaysWithWearTime, DayStats and the daily arrays of eeData,
                            // metData and cutPointData are all read with the index i.
                            for (int i = 0; i < scoringData[subject].Days.Count; i++)
                            {
                                // Days without wear time are skipped unless showNonWear is set.
                                // Skipped days add nothing to the weekday totals.
                                if (showNonWear || scoringData[subject].DaysWithWearTime[i])
                                {
                                    column = 1;
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.SubjectName;
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.EpochLengthInSeconds;
                                    // The same kilogram-to-pound conversion and whole-number
                                    // rounding as on the Hourly sheet.
                                    double weight = scoringData[subject].agdFile.WeightInKG;
                                    if (Properties.Settings.Default.EnglishUnits)
                                    {
                                        weight *= 2.204622622;
                                    }
                                    ws.Cells[row, column++].Value = Math.Round(weight, 0);
                                    ws.Cells[row, column++].Value = scoringData[subject].agdFile.Age;
                                    ws.Cells[row, column++].Value = gender;
                                    ws.Cells[row, column++].Value = scoringData[subject].Days[i].Date.ToShortDateString();
                                    ws.Cells[row, column++].Value = DateTimeFormatInfo.CurrentInfo.DayNames[(int)scoringData[subject].Days[i].DayOfWeek];
                                    // The same Monday = 1 through Sunday = 7 numbering. dayOfWeek
                                    // - 1 then indexes the 7-slot accumulators.
                                    int dayOfWeek = (int)scoringData[subject].Days[i].DayOfWeek;
                                    if (dayOfWeek == 0)
                                    {
                                        dayOfWeek = 7;
                                    }
                                    ws.Cells[row, column++].Value = dayOfWeek;
                                    if (parameters.eeCalculated)
                                    {
                                        ws.Cells[row, column++].Value = Math.Round(scoringData[subject].eeData.DayTotalkCals[i], 1);
                                        // The day's total goes into its weekday slot. For example,
                                        // two Mondays of 2000 and 1800 kCals put 3800 in slot 0.
                                        day_totalkcals[dayOfWeek - 1] += scoringData[subject].eeData.DayTotalkCals[i];
                                        //average
                                        int numDays = 0;
                                        // The hourly average divides the day's kCals by the number
                                        // of entries in eeData.Hours that share the day's date.
                                        // For example, 2400 kCals over 24 hours gives 100.0, and a
                                        // partial day of 900 kCals over 10 hours gives 90.0.
                                        for (int j = 0; j < scoringData[subject].eeData.Hours.Count; j++)
                                        {
                                            if (scoringData[subject].eeData.Days[i].Date.Equals(scoringData[subject].eeData.Hours[j].Date))
                                            {
                                                //Same day so add
                                                numDays++;
                                            }
                                        }
                                        ws.Cells[row, column++].Value = Math.Round(scoringData[subject].eeData.DayTotalkCals[i] / numDays, 1);
                                    }
                                    if (parameters.metCalculated)
                                    {
                                        // The day MET rate shows two decimals. The weekday slot
                                        // keeps a sum and a row count for averaging.
                                        ws.Cells[row, column++].Value = Math.Round(scoringData[subject].metData.DayMETRates[i], 2);
                                        day_totalMET[dayOfWeek - 1] += scoringData[subject].metData.DayMETRates[i];
                                        day_rowsMET[dayOfWeek - 1]++;
                                    }
                                    if (parameters.boutCalculated)
                                    {
                                        TimeSpan totalTimeInBouts = new TimeSpan();
                                        int totalBoutsStarting = 0;
                                        double totalBoutCounts = 0;
                                        TimeSpan averageBoutLength = new TimeSpan();
                                        // Bouts are matched by date only: a bout counts when its
                                        // start date equals Days[i]. Its full length and counts
                                        // are credited to that day even if it runs past midnight.
                                        for (int j = 0; j < scoringData[subject].boutData.boutStartDateTime.Count; j++)
                                        {
                                            if (scoringData[subject].boutData.boutStartDateTime[j].Date == scoringData[subject].Days[i])
                                            {
                                                //Bouts do not overlap hours, so only include those that start during this day
                                                totalBoutsStarting++;
                                                totalTimeInBouts += scoringData[subject].boutData.boutLength[j];
                                                totalBoutCounts += scoringData[subject].boutData.totalCounts[j];
                                            }
                                        }
                                        if (totalBoutsStarting > 0)
                                        {
                                            // The same zero-bout guard as on the Hourly sheet, so
                                            // days with no bouts show an average of 0.
                                            averageBoutLength = new TimeSpan(totalTimeInBouts.Ticks / totalBoutsStarting);
                                        }
                                        ws.Cells[row, column++].Value = totalBoutsStarting;
                                        ws.Cells[row, column++].Value = Math.Round(totalTimeInBouts.TotalMinutes, 1);
                                        ws.Cells[row, column++].Value = Math.Round(averageBoutLength.TotalMinutes, 1);
                                        ws.Cells[row, column++].Value = Math.Round(totalBoutCounts, 0);

                                        day_totalBoutsStarting[dayOfWeek - 1] += totalBoutsStarting;
                                        day_totalBoutTime[dayOfWeek - 1] += totalTimeInBouts.TotalMinutes;
                                        day_totalBoutCounts[dayOfWeek - 1] += totalBoutCounts;
                                    }

                                    if (parameters.cutPointCalculated)
                                    {
                                        //Cut point fields
                                        for (int j = 0; j < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; j++)
                                        {
                                            // The day's epochs in each cut point times the epoch
                                            // seconds, converted to minutes. For example, 120
                                            // epochs × 60 s = 7200 s, written as 120 minutes.
                                            ws.Cells[row, column++].Value = TimeSpan.FromSeconds(scoringData[subject].cutPointData.DayBreakdown[i][j] * scoringData[subject].agdFile.EpochLengthInSeconds).TotalMinutes;
                                            day_totalCutPoints[dayOfWeek - 1][j] += TimeSpan.FromSeconds(scoringData[subject].cutPointData.DayBreakdown[i][j] * scoringData[subject].agdFile.EpochLengthInSeconds).TotalMinutes;
                                        }
                                    }

                                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                                    {
                                        if (pair.Value.Show)
                                        {
                                            // Values are read from DayStats[i].Stats by the
                                            // heading keys.
                                            ws.Cells[row, column++].Value = scoringData[subject].DayStats[i].Stats.GetStringFromName(pair.Key, true);
                                        }
                                    }

                                    //Build the day stats
                                    dayStats[dayOfWeek - 1].AddTotalsToStats(scoringData[subject].DayStats[i].Stats);

                                    // row advances only for written days, so skipped days leave no
                                    // gaps.
                                    row++;
                                }
                            }
                            //Add a border to the end of the row
                            ws.Cells[row - 1, 1, row - 1, column - 1].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                            
                        }
                    }
                    // endRow is the last data row before the weekday summary is added.
                    endRow = row - 1;
                    //add the daily breakdown at the top
                    row = 2;
                    // Summary rows are written from row 2, one per slot, in slot order 0 to 6
                    // (Monday to Sunday); DayNames counts from Sunday.
                    for (int i = 0; i < dayStats.Length; i++)
                    {
                        column = dailyColumn;
                        // (i + 1) % 7 turns slot order into DayNames order: slot 0 reads
                        // DayNames[1], Monday, and slot 6 reads DayNames[0], Sunday.
                        ws.Cells[row, column++].Value = DateTimeFormatInfo.CurrentInfo.DayNames[(i + 1) % 7];
                        // The number i + 1 matches the Day of Week Num values in the data rows,
                        // where Monday is 1 and Sunday is 7.
                        ws.Cells[row, column++].Value = i + 1;
                        if (parameters.eeCalculated)
                        {
                            ws.Cells[row, column++].Value = Math.Round(day_totalkcals[i], 1);
                        }
                        if (parameters.metCalculated)
                        {
                            // The weekday MET value is averaged over the rows that fed the slot.
                            // Math.Max(1, …) makes a slot with no rows show 0.
                            ws.Cells[row, column++].Value = Math.Round(day_totalMET[i] / Math.Max(1, day_rowsMET[i]), 1);
                        }
                        if (parameters.boutCalculated)
                        {
                            ws.Cells[row, column++].Value = day_totalBoutsStarting[i];
                            ws.Cells[row, column++].Value = Math.Round(day_totalBoutTime[i], 1);
                            // The average bout time is guarded the same way: 0 when the weekday
                            // had no bouts.
                            ws.Cells[row, column++].Value = day_totalBoutsStarting[i] > 0 ? Math.Round(day_totalBoutTime[i] / day_totalBoutsStarting[i], 1) : 0;
                            ws.Cells[row, column++].Value = Math.Round(day_totalBoutCounts[i], 1);
                        }
                        if (parameters.cutPointCalculated)
                        {
                            //Cut points
                            for (int j = 0; j < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; j++)
                            {
                                ws.Cells[row, column++].Value = Math.Round(day_totalCutPoints[i][j], 1);
                            }
                        }
                        foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                        {
                            if (pair.Value.Show)
                            {
                                ws.Cells[row, column++].Value = dayStats[i].GetStringFromName(pair.Key, true);
                            }
                        }



                        row++;
                    }
                    // When there are fewer than 7 data rows, endRow is pushed to row 8 so the
                    // autofit covers the weekday table.
                    if (endRow < row - 1)
                    {
                        endRow = row - 1;
                    }
                    // As on the Hourly sheet, the autofit skips the blank separator column between
                    // the data and the side table.
                    ws.Cells[1, 1, endRow, dailyColumn - 2].AutoFitColumns();
                    ws.Cells[1, dailyColumn, endRow, column - 1].AutoFitColumns();

                    // The Summary sheet has one row per processed subject with whole-dataset
                    // figures taken straight from the subject's precomputed fields. It has no
                    // wear-time filtering and no side table.
                    ws = pck.Workbook.Worksheets.Add("Summary");
                    row = 1;
                    column = 1;
                    ws.Cells[row, column++].Value = "Subject";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Name of the subject", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Epoch";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("Epoch length in seconds", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Weight (" + units + ")";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The weight of the subject in " + units, "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Age";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The age of the subject in years", "BranoRen");
                    }
                    ws.Cells[row, column++].Value = "Gender";
                    if (addDefinitionComments)
                    {
                        var comment = ws.Cells[row, column - 1].AddComment("The gender of the subject", "BranoRen");
                    }
                    // Total, average daily and average hourly kCals. The data rows below write the
                    // same three values in this order.
                    if (parameters.eeCalculated)
                    {
                        ws.Cells[row, column++].Value = "kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("kCals for this dataset", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Average Daily kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("(kCals / calendar days) for this dataset", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Average Hourly kCals";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("(kCals / hours) for this dataset", "BranoRen");
                        }
                    }
                    if (parameters.metCalculated)
                    {
                        ws.Cells[row, column++].Value = "METs";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("MET rate for this dataset", "BranoRen");
                        }
                    }
                    if (parameters.boutCalculated)
                    {
                        ws.Cells[row, column++].Value = "Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Number of Bouts in this dataset", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Time in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Time of bouts in this dataset", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Avg Time per Bout";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Average length of time (in minutes) of bouts in this dataset", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Total Counts in Bouts";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Total counts in bouts in this dataset", "BranoRen");
                        }
                    }
                    if (parameters.cutPointCalculated)
                    {
                        //Add cut point data
                        for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                        {
                            ws.Cells[row, column++].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment("Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes", "BranoRen");
                            }
                        }
                    }
                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                    {
                        if (pair.Value.Show)
                        {
                            ws.Cells[row, column++].Value = pair.Key;
                            if (addDefinitionComments)
                            {
                                var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                                comment.Font.Bold = true;
                                comment.AutoFit = true;
                            }
                        }
                    }
                    //Set the style for the headings
                    using (ExcelRange rng = ws.Cells[1, 1, 1, column - 1])
                    {
                        rng.Style.Font.Bold = true;
                        rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                        rng.Style.Font.Color.SetColor(Color.Black);
                        rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                        rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                    }

                    // row starts at 1 and advances before each processed subject, so the first
                    // subject lands on row 2. After the loop, row holds the last written row,
                    // which the autofit uses.
                    for (int i = 0; i < scoringData.Count; i++)
                    {
                        if (scoringData[i].Processed)
                        {
                            string gender = "";
                            switch (scoringData[i].agdFile.Gender)
                            {
                                case Gender.Male:
                                    gender = "M";
                                    break;
                                case Gender.Female:
                                    gender = "F";
                                    break;
                                default:
                                    gender = "";
                                    break;
                            }
                            row++;
                            column = 1;
                            ws.Cells[row, column++].Value = scoringData[i].agdFile.SubjectName;
                            ws.Cells[row, column++].Value = scoringData[i].agdFile.EpochLengthInSeconds;
                            double weight = scoringData[i].agdFile.WeightInKG;
                            if (Properties.Settings.Default.EnglishUnits)
                            {
                                weight *= 2.204622622;
                            }
                            ws.Cells[row, column++].Value = Math.Round(weight, 0);
                            ws.Cells[row, column++].Value = scoringData[i].agdFile.Age;
                            ws.Cells[row, column++].Value = gender;
                            if (parameters.eeCalculated)
                            {
                                // These values are already computed in eeData, and this sheet only
                                // rounds them.
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].eeData.TotalkCals, 1);
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].eeData.AverageDailykCals, 1);
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].eeData.AverageHourlykCals, 1);
                            }
                            if (parameters.metCalculated)
                            {
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].metData.TotalMETRate, 2);
                            }
                            if (parameters.boutCalculated)
                            {
                                // The bout count is the length of boutStartTicks, while the Hourly
                                // and Daily sheets scan boutStartDateTime.
                                ws.Cells[row, column++].Value = scoringData[i].boutData.boutStartTicks.Count;
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].boutData.totalBoutTime.TotalMinutes, 1);
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].boutData.avgBoutTime.TotalMinutes, 1);
                                ws.Cells[row, column++].Value = Math.Round(scoringData[i].boutData.allCounts, 0);
                            }
                            if (parameters.cutPointCalculated)
                            {
                                for (int j = 0; j < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; j++)
                                {
                                    // Whole-dataset epochs per cut point times epoch seconds,
                                    // converted to minutes and left unrounded.
                                    ws.Cells[row, column++].Value = TimeSpan.FromSeconds(scoringData[i].cutPointData.TotalBreakdown[j] * scoringData[i].agdFile.EpochLengthInSeconds).TotalMinutes;
                                }
                            }
                            foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                            {
                                if (pair.Value.Show)
                                {
                                    // Whole-dataset stats from agdStats, read by the same heading
                                    // keys.
                                    ws.Cells[row, column++].Value = scoringData[i].agdStats.GetStringFromName(pair.Key, true);
                                }
                            }
                        }
                    }
                    // Autofits from row 1 to the last subject row. The column in use is the one
                    // left by the last row written, which matches the heading width because both
                    // follow the same flags.
                    ws.Cells[1, 1, row, column - 1].AutoFitColumns();

                    //Create a seperate worksheet of bouts
                    if (parameters.boutCalculated)
                    {
                        // One row per bout per subject, created only when bouts were calculated.
                        // The EE, MET and cut point columns are not repeated here.
                        ws = pck.Workbook.Worksheets.Add("Bout Details");
                        row = 1;
                        column = 1;
                        ws.Cells[row, column++].Value = "Subject";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Name of the subject", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Epoch";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Epoch length in seconds", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Weight (" + units + ")";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The weight of the subject in " + units, "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Age";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The age of the subject in years", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Gender";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The gender of the subject", "BranoRen");
                        }
                        // Start, end and length of each bout come before the shown scoring
                        // columns.
                        ws.Cells[row, column++].Value = "Bout Start";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The date and time of the start of a bout", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Bout End";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The date and time of the end of a bout", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Time in Bout";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The time of a bout in minutes", "BranoRen");
                        }
                        foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                        {
                            if (pair.Value.Show)
                            {
                                ws.Cells[row, column++].Value = pair.Key;
                                if (addDefinitionComments)
                                {
                                    var comment = ws.Cells[row, column - 1].AddComment(pair.Value.Definition, "BranoRen");
                                    comment.Font.Bold = true;
                                    comment.AutoFit = true;
                                }
                            }
                        }
                        //Set the style for the headings
                        using (ExcelRange rng = ws.Cells[1, 1, 1, column - 1])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                            rng.Style.Font.Color.SetColor(Color.Black);
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                        }


                        for (int i = 0; i < scoringData.Count; i++)
                        {
                            // Subjects with no bouts get no rows and no border.
                            if (scoringData[i].Processed && scoringData[i].boutData.boutStartDateTime.Count > 0)
                            {
                                string gender = "";
                                switch (scoringData[i].agdFile.Gender)
                                {
                                    case Gender.Male:
                                        gender = "M";
                                        break;
                                    case Gender.Female:
                                        gender = "F";
                                        break;
                                    default:
                                        gender = "";
                                        break;
                                }
                                // Weight is computed once per subject, outside the bout loop,
                                // because it is the same on every bout row.
                                double weight = scoringData[i].agdFile.WeightInKG;
                                if (Properties.Settings.Default.EnglishUnits)
                                {
                                    weight *= 2.204622622;
                                }
                                // boutStartDateTime, boutStopDateTime, boutLength and BoutStats
                                // share the index j, so they must have matching lengths.
                                for (int j = 0; j < scoringData[i].boutData.boutStartDateTime.Count; j++)
                                {
                                    row++;
                                    column = 1;
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.SubjectName;
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.EpochLengthInSeconds;
                                    ws.Cells[row, column++].Value = Math.Round(weight, 0);
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.Age;
                                    ws.Cells[row, column++].Value = gender;
                                    // Date and time are joined with a space into one text cell in
                                    // culture formats, not stored as an Excel date.
                                    ws.Cells[row, column++].Value = scoringData[i].boutData.boutStartDateTime[j].ToShortDateString() + " " +
                                                                    scoringData[i].boutData.boutStartDateTime[j].ToShortTimeString();
                                    ws.Cells[row, column++].Value = scoringData[i].boutData.boutStopDateTime[j].ToShortDateString() + " " +
                                                                    scoringData[i].boutData.boutStopDateTime[j].ToShortTimeString();
                                    // Bout length in minutes, rounded to one decimal. For example,
                                    // 12 minutes 30 seconds is written as 12.5.
                                    ws.Cells[row, column++].Value = Math.Round(scoringData[i].boutData.boutLength[j].TotalMinutes, 1);
                                    foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                                    {
                                        if (pair.Value.Show)
                                        {
                                            ws.Cells[row, column++].Value = scoringData[i].boutData.BoutStats[j].Stats.GetStringFromName(pair.Key, true);
                                        }
                                    }
                                }
                                // A border under the subject's last bout row separates it from the
                                // next subject.
                                ws.Cells[row, 1, row, column - 1].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                            }
                        }
                        // Autofits every written row, using the column count left by the last bout
                        // row.
                        ws.Cells[1, 1, row, column - 1].AutoFitColumns();
                    }

                
                    if (addWTV)
                    {
                        // One or more rows per processed subject describing the wear-time periods,
                        // using the same subject columns as the other sheets.
                        ws = pck.Workbook.Worksheets.Add("Wear Time Validation Details");
                        row = 1;
                        column = 1;
                        ws.Cells[row, column++].Value = "Subject";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Name of the subject", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Epoch";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("Epoch length in seconds", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Weight (" + units + ")";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The weight of the subject in " + units, "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Age";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The age of the subject in years", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Gender";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The gender of the subject", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Wear Time Start";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The start of a wear time", "BranoRen");
                        }
                        ws.Cells[row, column++].Value = "Wear Time End";
                        if (addDefinitionComments)
                        {
                            var comment = ws.Cells[row, column - 1].AddComment("The end of a wear time", "BranoRen");
                        }
                        //Set the style for the headings
                        using (ExcelRange rng = ws.Cells[1, 1, 1, column - 1])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                            rng.Style.Font.Color.SetColor(Color.Black);
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                        }


                        for (int i = 0; i < scoringData.Count; i++)
                        {
                            if (scoringData[i].Processed)
                            {
                                string gender = "";
                                switch (scoringData[i].agdFile.Gender)
                                {
                                    case Gender.Male:
                                        gender = "M";
                                        break;
                                    case Gender.Female:
                                        gender = "F";
                                        break;
                                    default:
                                        gender = "";
                                        break;
                                }
                                double weight = scoringData[i].agdFile.WeightInKG;
                                if (Properties.Settings.Default.EnglishUnits)
                                {
                                    weight *= 2.204622622;
                                }
                                // When wear-time periods exist, one row is written per period.
                                // Otherwise a single row spans the first to the last epoch, so
                                // every processed subject appears at least once.
                                if (scoringData[i].agdFile.wtvStartTicks.Count > 0)
                                {
                                    //Wtv data
                                    for (int j = 0; j < scoringData[i].agdFile.wtvStartTimes.Count; j++)
                                    {
                                        row++;
                                        column = 1;
                                        ws.Cells[row, column++].Value = scoringData[i].agdFile.SubjectName;
                                        ws.Cells[row, column++].Value = scoringData[i].agdFile.EpochLengthInSeconds;
                                        ws.Cells[row, column++].Value = Math.Round(weight, 0);
                                        ws.Cells[row, column++].Value = scoringData[i].agdFile.Age;
                                        ws.Cells[row, column++].Value = gender;
                                        ws.Cells[row, column++].Value = scoringData[i].agdFile.wtvStartTimes[j].ToShortDateString() + " " +
                                                                        scoringData[i].agdFile.wtvStartTimes[j].ToShortTimeString();
                                        ws.Cells[row, column++].Value = scoringData[i].agdFile.wtvStopTimes[j].ToShortDateString() + " " +
                                                                        scoringData[i].agdFile.wtvStopTimes[j].ToShortTimeString();
                                    }
                                }
                                else
                                {
                                    //No WTV data
                                    row++;
                                    column = 1;
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.SubjectName;
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.EpochLengthInSeconds;
                                    ws.Cells[row, column++].Value = Math.Round(weight, 0);
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.Age;
                                    ws.Cells[row, column++].Value = gender;
                                    // The fallback period covers the whole recording, from
                                    // FirstEpoch to LastEpoch.
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.FirstEpoch.ToShortDateString() + " " +
                                                                    scoringData[i].agdFile.FirstEpoch.ToShortTimeString();
                                    ws.Cells[row, column++].Value = scoringData[i].agdFile.LastEpoch.ToShortDateString() + " " +
                                                                    scoringData[i].agdFile.LastEpoch.ToShortTimeString();
                                }

                                // A border under the subject's last row, whether it is a wear-time
                                // row or the single fallback row.
                                ws.Cells[row, 1, row, column - 1].Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                            }
                        }
                        // Autofits up to the last written row.
                        ws.Cells[1, 1, row, column - 1].AutoFitColumns();
                    }

                    if (addDefinitionWorksheet)
                    {
                        // Two columns of static text: column name and definition. The optional
                        // groups follow the same flags as the other sheets, but the wear-time rows
                        // are appended either way.
                        ws = pck.Workbook.Worksheets.Add("Definitions");
                        row = 1;
                        column = 1;
                        ws.Cells[row, 1].Value = "Column Name";
                        // (row++) writes the definition and then advances, so each name and
                        // definition pair takes exactly one row.
                        ws.Cells[(row++), 2].Value = "Definition";
                        //Set the style for the headings
                        using (ExcelRange rng = ws.Cells[1, 1, 1, 2])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                            rng.Style.Font.Color.SetColor(Color.Black);
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Medium;
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
                        }

                        ws.Cells[row, 1].Value = "Subject";
                        ws.Cells[(row++), 2].Value = "Name of the subject";
                        ws.Cells[row, 1].Value = "Epoch";
                        ws.Cells[(row++), 2].Value = "Epoch length in seconds";
                        ws.Cells[row, 1].Value = "Weight";
                        ws.Cells[(row++), 2].Value = "The weight of the subject in " + units;
                        ws.Cells[row, 1].Value = "Age";
                        ws.Cells[(row++), 2].Value = "The age of the subject in years";
                        ws.Cells[row, 1].Value = "Gender";
                        ws.Cells[(row++), 2].Value = "The gender of the subject";
                        // Date, Hour and day-of-week rows are listed even though Summary and Bout
                        // Details lack those columns. Their texts repeat the header comment texts.
                        ws.Cells[row, 1].Value = "Date";
                        ws.Cells[(row++), 2].Value = "Date in local format";
                        ws.Cells[row, 1].Value = "Hour";
                        ws.Cells[(row++), 2].Value = "Hour in local format";
                        ws.Cells[row, 1].Value = "Day of Week";
                        ws.Cells[(row++), 2].Value = "Day of the week name in local format";
                        ws.Cells[row, 1].Value = "Day of Week Num";
                        ws.Cells[(row++), 2].Value = "Day of the week number: 1=monday, 2=tuesday, etc.";
                        if (parameters.eeCalculated)
                        {
                            ws.Cells[row, 1].Value = "kCals";
                            ws.Cells[(row++), 2].Value = "kCals during this hour";
                        }
                        if (parameters.metCalculated)
                        {
                            ws.Cells[row, 1].Value = "METs";
                            ws.Cells[(row++), 2].Value = "MET rate for a period of time";
                        }
                        if (parameters.boutCalculated)
                        {
                            // The bout group also defines the three Bout Details columns, because
                            // that sheet exists whenever bouts are calculated.
                            ws.Cells[row, 1].Value = "Bouts";
                            ws.Cells[(row++), 2].Value = "Number of Bouts starting in a period of time";
                            ws.Cells[row, 1].Value = "Total Time in Bouts";
                            ws.Cells[(row++), 2].Value = "Time of bouts during a period of time";
                            ws.Cells[row, 1].Value = "Avg Time per Bout";
                            ws.Cells[(row++), 2].Value = "Average length of time (in minutes) of bouts during a period of time";
                            ws.Cells[row, 1].Value = "Total Counts in Bouts";
                            ws.Cells[(row++), 2].Value = "Total counts in bouts during a period of time";
                            ws.Cells[row, 1].Value = "Bout Start";
                            ws.Cells[(row++), 2].Value = "The date and time of the start of a bout";
                            ws.Cells[row, 1].Value = "Bout End";
                            ws.Cells[(row++), 2].Value = "The date and time of the end of a bout";
                            ws.Cells[row, 1].Value = "Time in Bout";
                            ws.Cells[(row++), 2].Value = "The time of a bout in minutes";
                            
                        }
                        if (parameters.cutPointCalculated)
                        {
                            // One definition row per cut point in the same selected set, using the
                            // same wording as the header comments.
                            for (int i = 0; i < MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints.Count; i++)
                            {
                                ws.Cells[row, 1].Value = MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name;
                                ws.Cells[(row++), 2].Value = "Length of time in " + MiscOperators.CutPointSets[Properties.Settings.Default.CutPointSetIndex].CutPoints[i].Name + " in minutes";
                            }
                        }
                        // Scoring column definitions come from the same dictionary entries and
                        // Show flags as the headings.
                        foreach (KeyValuePair<string, ColumnShowColumnNumber> pair in MiscOperators.DataScoringColumns)
                        {
                            if (pair.Value.Show)
                            {
                                ws.Cells[row, 1].Value = pair.Key;
                                ws.Cells[row, 2].Value = pair.Value.Definition;
                                row++;
                            }
                        }
                        // These two rows are added whether or not the wear-time sheet was created.
                        ws.Cells[row, 1].Value = "Wear Time Start";
                        ws.Cells[(row++), 2].Value = "The start of a wear time";
                        ws.Cells[row, 1].Value = "Wear Time End";
                        ws.Cells[(row++), 2].Value = "The end of a wear time";
                        // row - 1 because the last post-increment leaves row one past the final
                        // definition.
                        ws.Cells[1, 1, row - 1, 2].AutoFitColumns();

                    }
                    //Set some document properties
                    pck.Workbook.Properties.Title = "Daily View";
                    // The author is set to the name of the Windows account running the process.
                    pck.Workbook.Properties.Author = WindowsIdentity.GetCurrent().Name;
                    // Fixed text stored in the workbook's file properties. It appears on no
                    // worksheet.
                    pck.Workbook.Properties.Comments = "This sample demonstrates how to create an Excel 2007 workbook using EPPlus";

                    //Set the company property for the workbook
                    pck.Workbook.Properties.Company = "BranoRen";


                    //Save the new workbook. 
                    pck.Save();
                }
            }
        }


    }
}
