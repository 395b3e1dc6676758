/*
 * Builds three one-day .agd subjects and a five-row reference CSV in a temp folder, then drives
 * the Main form's private comparison members through reflection. Subject c has an empty weight and
 * is set aside, so only a and b are counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>The Data Comparison tab on three made-up subjects and a five-row reference file.</summary>
    public class DataComparisonTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "comparison-" + Guid.NewGuid().ToString("N"));
        readonly List<string> files = new List<string>();

        public DataComparisonTests()
        {
            Directory.CreateDirectory(folder);
            // Two subjects with 200 and 400 counts every minute for a day, one without a weight.
            foreach (var s in new[] { new { Name = "a", Gender = "Male", Age = "35", Weight = "80", Counts = 200 }, new { Name = "b", Gender = "Female", Age = "60", Weight = "60", Counts = 400 },
                                      new { Name = "c", Gender = "Male", Age = "40", Weight = "", Counts = 100 } })
            {
                string file = Path.Combine(folder, s.Name + ".agd");
                AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "60" }, { "axisCount", "1" }, { "gender", s.Gender }, { "age", s.Age }, { "weightKg", s.Weight }, { "heightCm", "175" } },
                    Enumerable.Range(0, 1440).Select(m => new AGDEpoch { Time = new DateTime(2026, 4, 1).AddMinutes(m), Axis1 = s.Counts }));
                files.Add(file);
            }
            File.WriteAllLines(Path.Combine(folder, "reference.csv"), new[] { "gender,age,weight,height,cpm,kcal", "M,20,70,180,300,2500", "F,30,60,165,250,2100",
                "M,45,90,178,150,2300", "F,55,65,160,200,1900", "M,70,75,172,100,2000" });
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FiltersCountBothGroupsAndCalculateComparesTheirMeans()
        {
            List<ComparisonSubject> reference = DataComparison.LoadReference(Path.Combine(folder, "reference.csv"));
            // Gender 1 matches the three M rows. Gender 0 sets no gender, so the 25-50 age range
            // keeps only the rows aged 30 and 45.
            Assert.Equal(3, reference.Count(new ComparisonFilter { Gender = 1 }.Matches));
            Assert.Equal(2, reference.Count(new ComparisonFilter { Gender = 0, Age = Tuple.Create(25.0, 50.0) }.Matches));

            var main = new Main();
            // Reads a private instance field of the form by name.
            Func<string, object> field = name => typeof(Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            // The reference list is placed straight into the form's field instead of being loaded
            // by the form.
            typeof(Main).GetField("referencePopulation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, reference);
            typeof(Main).GetMethod("LoadComparisonSubjects", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { files });
            Assert.Equal("Total Subjects: 2", ((Label)field("lblNHANESTotalSubjects")).Text);
            Assert.Equal(new[] { "c.agd: no weight" }, (List<string>)field("insufficientData"));

            ((ComboBox)field("comboNHANESGender")).SelectedIndex = 1;
            ((CheckBox)field("chkDataComparisonApplyFilter")).Checked = true;
            // Index 1 selects the same code as Gender 1 above: a is the only male subject with a
            // weight, set against the three reference males.
            Assert.Equal("Your Subjects: 1", ((Label)field("lblDataComparisonYourSubjects")).Text);
            Assert.Equal("NHANES: 3", ((Label)field("lblDataComparisonNHANESSubjects")).Text);

            typeof(Main).GetMethod("cmdDataComparisonCalculate_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            var counts = (Chart)field("chartDataComparisonCounts");
            // The NHANES mean is the three male cpm values, (300 + 150 + 100) / 3 ≈ 183.33, and
            // the subjects' mean is a's 200 counts per minute; 6 is the decimal precision of the
            // comparison.
            Assert.Equal((300 + 150 + 100) / 3.0, counts.Series["NHANES"].Points[0].YValues[0], 6);
            Assert.Equal(200, counts.Series["Subjects"].Points[0].YValues[0], 6);
            // Disposes the form created for this test.
            main.Dispose();
        }
    }
}
