/*
 * Builds the PLM report as one HTML string: a header table of patient details and totals, then one
 * table per sleep period with Left, Right and Both rows. Every data value goes through Cell, which
 * HTML-encodes it and formats doubles in the current culture, so the same model can print
 * differently on machines with different culture settings.
 */
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using ShawshankLibrary.Models;

namespace ShawshankLibrary.Reports
{
    /// <summary>HTML reports of the analysis models.</summary>
    public static class ReportGenerator
    {
        /// <summary>
        /// Null becomes an empty cell. Only a boxed double gets the "0.##" format, so 2.5 prints as
        /// 2.5 and 3.456 as 3.46, with the culture's decimal separator. Ints, strings and other
        /// values use their own ToString.
        /// </summary>
        static string Cell(object value)
        {
            return "<td>" + WebUtility.HtmlEncode(value is double ? ((double)value).ToString("0.##", CultureInfo.CurrentCulture) : (value ?? "").ToString()) + "</td>";
        }

        /// <summary>The PLM report: patient, devices, totals, and per period the Left / Right / Both rows.</summary>
        public static string RenderPLMReport(PLMModel model)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>PLM Report</title></head><body><h1>PLM Report</h1><table>");
            // Each row pairs a literal label with one value. The label goes out unencoded and the
            // value goes through Cell. The TimeSpan total is passed as its TotalHours double, so 7
            // h 30 min prints as 7.5.
            foreach (var row in new[]
            {
                new object[] { "Patient", model.PatientName }, new object[] { "Gender", model.Gender }, new object[] { "Date of birth", model.DOB.ToShortDateString() },
                new object[] { "Age", model.Age }, new object[] { "Left leg device", model.LeftLimbDeviceSN }, new object[] { "Right leg device", model.RightLimbDeviceSN },
                new object[] { "Sleep periods", model.TotalSleepPeriods }, new object[] { "Time in bed (hours)", model.TotalScoredPLMTime.TotalHours },
                new object[] { "PLM movements", model.TotalPLMMovements }, new object[] { "Average PLM per hour", model.AveragePLMI }, new object[] { "Notes", model.Notes }
            })
                html.Append("<tr><th align=\"left\">" + row[0] + "</th>" + Cell(row[1]) + "</tr>");
            html.Append("</table>");
            int number = 0;
            foreach (PLMModel.PLMSleepPeriod period in model.SleepPeriods)
            {
                // number is pre-incremented, so periods are numbered from 1. The "g" format gives
                // the short date and time of the current culture.
                html.Append("<h2>Period " + ++number + ": " + WebUtility.HtmlEncode(period.AnalysisStart.ToString("g") + " - " + period.AnalysisEnd.ToString("g")) + "</h2>");
                html.Append("<table border=\"1\"><tr><th></th><th>PLM per hour</th><th>Minutes of PLM</th><th>Bouts</th><th>Average bout (minutes)</th><th>Intensity (%)</th></tr>");
                // The anonymous array fixes the row order Left, Right, Both. Each row's five
                // values pass through Cell in the same order as the header columns written just
                // above.
                foreach (var limb in new[] { new { Name = "Left", Limb = period.LeftLimb }, new { Name = "Right", Limb = period.RightLimb }, new { Name = "Both", Limb = period.BothLimbs } })
                    html.Append("<tr><th>" + limb.Name + "</th>" + string.Concat(new object[] { limb.Limb.PLMPerHour, limb.Limb.MinutesOfPLM, limb.Limb.NumberOfPLMBouts,
                        limb.Limb.AvgPLMBoutLength, limb.Limb.PLMIntensityPercent }.Select(Cell)) + "</tr>");
                html.Append("</table>");
            }
            return html.Append("</body></html>").ToString();
        }
    }
}
