/*
 * Writes the clinical report PDF. It reads the .agd file, groups its epochs by calendar date and,
 * for each day, adds up the minutes whose count rate falls in each band of the cut-point set, then
 * draws the lines onto pages with PDFsharp. PdfFonts must be the global font resolver before the
 * first XFont is made, which Write ensures by calling PdfFonts.Use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Shawshank
{
    /// <summary>PDFsharp's fonts on this machine: DejaVu Sans (Debian's fonts-dejavu-core), else Windows' Arial.</summary>
    public class PdfFonts : IFontResolver
    {
        /// <summary>
        /// Searched in order: the DejaVu folder first, then the Windows Fonts folder.
        /// </summary>
        static readonly string[] folders = { "/usr/share/fonts/truetype/dejavu", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts") };

        /// <summary>Installs the resolver once, before the first PDF.</summary>
        public static void Use()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfFonts();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            // Every family maps to one of two faces, so "Sans" and any other family name give the
            // same font, and italic is ignored.
            return new FontResolverInfo(isBold ? "Bold" : "Regular");
        }

        public byte[] GetFont(string faceName)
        {
            string[] names = faceName == "Bold" ? new[] { "DejaVuSans-Bold.ttf", "arialbd.ttf" } : new[] { "DejaVuSans.ttf", "arial.ttf" };
            // The first existing file wins, trying every name in the first folder before the
            // second folder.
            string file = folders.SelectMany(f => names.Select(n => Path.Combine(f, n))).FirstOrDefault(File.Exists);
            if (file == null)
                throw new FileNotFoundException("No font for PDFs: install fonts-dejavu-core.");
            return File.ReadAllBytes(file);
        }
    }

    /// <summary>Tools > Generate Clinical Report: the subject, the recording period and per day the minutes in each band of a cut-point set.</summary>
    public static class ClinicalReport
    {
        public static void Write(string agdFile, string pdfFile, MiscOperators.CutPointSet set)
        {
            var agd = new AGDdata(agdFile);
            var lines = new List<string>
            {
                "Subject: " + (agd.SubjectName.Length > 0 ? agd.SubjectName : Path.GetFileNameWithoutExtension(agdFile)),
                "Recording: " + agd.FirstEpoch.ToString("g") + " - " + agd.LastEpoch.ToString("g"),
                "Minutes in each band of " + set.Name + ":", ""
            };
            double epochMinutes = agd.EpochLengthInSeconds / 60;
            // Days are the calendar dates of the epoch times, and epochs arrive in time order, so
            // the day lines come out by date.
            foreach (var day in agd.ReadEpochs().GroupBy(e => e.Time.Date))
            {
                var minutes = new double[set.CutPoints.Count];
                foreach (AGDEpoch epoch in day)
                    minutes[set.IndexOf((set.VectorMagnitude ? epoch.VectorMagnitude : epoch.Axis1) / epochMinutes)] += epochMinutes;
                // Minutes are rounded to one decimal, and bands are printed in the set's order.
                lines.Add(day.Key.ToString("dddd d MMMM yyyy") + ": " + string.Join(", ", set.CutPoints.Select((c, i) => c.Name + " " + Math.Round(minutes[i], 1))));
            }
            PdfFonts.Use();
            var document = new PdfDocument();
            var font = new XFont("Sans", 11);
            PdfPage page = null;
            XGraphics graphics = null;
            double y = 0;
            foreach (string line in new[] { "Clinical Report" }.Concat(lines))
            {
                // A new page starts before the first line and whenever y passes 50 points above
                // the page bottom. Lines start at a 50-point top margin and are spaced 18 points
                // apart.
                if (page == null || y > page.Height.Point - 50)
                {
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = 50;
                }
                // The title line is drawn in 16-point bold; all other lines use the 11-point font.
                graphics.DrawString(line, line == "Clinical Report" ? new XFont("Sans", 16, XFontStyleEx.Bold) : font, XBrushes.Black, new XPoint(40, y));
                y += 18;
            }
            document.Save(pdfFile);
        }
    }
}
