/*
 * Shows a small window for one .gt3x path: a label with the full path and a button that asks where
 * to save, writes the raw text through FileConversions.GT3XToText, then closes the window.
 */
using System.IO;
using System.Windows.Forms;

namespace Shawshank
{
    /// <summary>The window that converts a .gt3x file (.GT3X -> .CSV): its raw text, at the file's sample rate.</summary>
    public class ExportGT3XPlus : Form
    {
        public ExportGT3XPlus(string filename)
        {
            Text = "Export " + Path.GetFileName(filename);
            Width = 420;
            Height = 140;
            var export = new Button { Text = "Export to .CSV...", Left = 20, Top = 40, Width = 160 };
            export.Click += (s, e) =>
            {
                // The dialog proposes the input's name with .csv; choosing a .dat name makes
                // GT3XToText separate values with spaces, because Separator goes by the output
                // extension.
                using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv|DAT files (*.dat)|*.dat", FileName = Path.ChangeExtension(Path.GetFileName(filename), ".csv") })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // An exception from the conversion leaves this handler before Close, so
                        // the window stays open.
                        FileConversions.GT3XToText(filename, dialog.FileName);
                        Close();
                    }
            };
            Controls.Add(new Label { Text = filename, Left = 20, Top = 10, Width = 380 });
            Controls.Add(export);
        }
    }
}
