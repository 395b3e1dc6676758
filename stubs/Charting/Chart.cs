// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Chart throws under Mono: a plain
// chart that holds its chart areas, series, points and strip lines and paints them (pie, line,
// column, with its titles and the points' labels), so that DrawToBitmap captures it. Compiled into 005 in place of the framework's assembly.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Column, Pie, Area }

    public class Title
    {
        public Title(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
    }

    public class Axis
    {
        public Axis()
        {
            StripLines = new Collection<StripLine>();
            Minimum = Maximum = double.NaN;
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public Collection<StripLine> StripLines { get; private set; }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public ChartArea(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
    }

    public class DataPoint
    {
        public DataPoint()
        {
            YValues = new double[1];
        }

        public DataPoint(double x, double y) : this()
        {
            XValue = x;
            YValues[0] = y;
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
        public Font Font { get; set; }
        public string Label { get; set; }
        public Color LabelForeColor { get; set; }
        /// <summary>
        /// Kept but never shown in this stub; the framework shows tooltips on hover.
        /// </summary>
        public string ToolTip { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public DataPoint AddXY(double x, double y)
        {
            var point = new DataPoint(x, y);
            Add(point);
            return point;
        }

        public DataPoint AddY(double y)
        {
            return AddXY(Count, y);
        }
    }

    public class Series
    {
        public Series()
        {
            Points = new DataPointCollection();
            Color = Color.SteelBlue;
            IsVisibleInLegend = true;
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public bool IsVisibleInLegend { get; set; }
        public bool Enabled { get; set; } = true;
        public Color Color { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class NamedCollection<T> : Collection<T>
    {
        readonly Func<T, string> name;

        public NamedCollection(Func<T, string> name)
        {
            this.name = name;
        }

        /// <summary>
        /// A missing name throws InvalidOperationException from First in this stub; the framework's
        /// named collections throw ArgumentException.
        /// </summary>
        public T this[string key] { get { return this.First(item => name(item) == key); } }
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new NamedCollection<ChartArea>(a => a.Name);
            Series = new NamedCollection<Series>(s => s.Name);
            Titles = new Collection<Title>();
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public NamedCollection<ChartArea> ChartAreas { get; private set; }
        public NamedCollection<Series> Series { get; private set; }
        public Collection<Title> Titles { get; private set; }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle plot = Rectangle.Inflate(ClientRectangle, -4, -4);
            string title = string.Join(" ", Titles.Select(t => t.Text));
            if (title.Length > 0)
            {
                e.Graphics.DrawString(title, Font, Brushes.Black, plot.X, plot.Y);
                plot = Rectangle.FromLTRB(plot.Left, plot.Top + Font.Height + 2, plot.Right, plot.Bottom);
            }
            if (plot.Width <= 0 || plot.Height <= 0)
                return;
            // Every series is painted into the same plot rectangle, so series of different chart
            // areas overlap instead of being laid out apart as the framework does.
            foreach (Series series in Series.Where(s => s.Enabled && s.Points.Count > 0))
            {
                if (series.ChartType == SeriesChartType.Pie)
                    PaintPie(e.Graphics, series, plot);
                else
                    PaintXY(e.Graphics, series, plot, ChartAreas.FirstOrDefault(a => a.Name == series.ChartArea) ?? ChartAreas.FirstOrDefault());
            }
        }

        /// <summary>
        /// Point labels are never drawn on slices in this stub, unlike the framework.
        /// </summary>
        void PaintPie(Graphics graphics, Series series, Rectangle plot)
        {
            double total = series.Points.Sum(p => Math.Max(0, p.YValues[0]));
            int side = Math.Min(plot.Width, plot.Height);
            var circle = new Rectangle(plot.X + (plot.Width - side) / 2, plot.Y + (plot.Height - side) / 2, side, side);
            float start = -90;
            foreach (DataPoint point in series.Points)
            {
                float sweep = total > 0 ? (float)(360 * Math.Max(0, point.YValues[0]) / total) : 0;
                using (var brush = new SolidBrush(point.Color.IsEmpty ? series.Color : point.Color))
                    if (sweep > 0)
                        graphics.FillPie(brush, circle, start, sweep);
                start += sweep;
            }
        }

        void PaintXY(Graphics graphics, Series series, Rectangle plot, ChartArea area)
        {
            double minX = series.Points.Min(p => p.XValue), maxX = series.Points.Max(p => p.XValue);
            double minY = Math.Min(0, series.Points.Min(p => p.YValues[0])), maxY = series.Points.Max(p => p.YValues[0]);
            if (area != null)
            {
                if (!double.IsNaN(area.AxisX.Minimum)) minX = area.AxisX.Minimum;
                if (!double.IsNaN(area.AxisX.Maximum)) maxX = area.AxisX.Maximum;
                if (!double.IsNaN(area.AxisY.Minimum)) minY = area.AxisY.Minimum;
                if (!double.IsNaN(area.AxisY.Maximum)) maxY = area.AxisY.Maximum;
            }
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            Func<double, float> x = v => (float)(plot.X + (v - minX) / spanX * plot.Width);
            Func<double, float> y = v => (float)(plot.Bottom - (v - minY) / spanY * plot.Height);
            // Only X-axis strip lines are painted; AxisY.StripLines is held but ignored here,
            // while the framework paints both.
            if (area != null)
                foreach (StripLine strip in area.AxisX.StripLines)
                    using (var brush = new SolidBrush(strip.BackColor))
                        graphics.FillRectangle(brush, x(strip.IntervalOffset), plot.Y, Math.Max(1, x(strip.IntervalOffset + strip.StripWidth) - x(strip.IntervalOffset)), plot.Height);
            using (var pen = new Pen(series.Color))
            using (var brush = new SolidBrush(series.Color))
            {
                PointF? last = null;
                float width = Math.Max(1, (float)(plot.Width / Math.Max(series.Points.Count, spanX + 1)));
                foreach (DataPoint point in series.Points)
                {
                    var at = new PointF(x(point.XValue), y(point.YValues[0]));
                    // Point and Area series are drawn as plain lines in this stub, without the
                    // framework's markers or filled area.
                    if (series.ChartType == SeriesChartType.Column)
                        graphics.FillRectangle(brush, at.X - width / 2, at.Y, width, y(0) - at.Y);
                    // Labels are always black in the chart's font, ignoring LabelForeColor and the
                    // point's Font, and a labelled point gets no line segment, unlike the
                    // framework.
                    if (!string.IsNullOrEmpty(point.Label))
                        graphics.DrawString(point.Label, Font, Brushes.Black, at.X - width / 2, Math.Max(plot.Y, at.Y - Font.Height));
                    else if (last != null)
                        graphics.DrawLine(pen, last.Value, at);
                    last = at;
                }
            }
        }
    }
}
