/*
 * A Windows Forms control that paints its own progress bar. Setting Value calls Invalidate, and
 * OnPaint then fills the background, draws a BarColor rectangle whose width is Value percent of
 * the client width, and adds a border. Double buffering keeps the frequent repaints from
 * flickering.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Shawshank
{
    /// <summary>A progress bar painted in its own colour, hosted in the device grid.</summary>
    public class ColoredProgressBar : Control
    {
        int value;

        public ColoredProgressBar()
        {
            BarColor = Color.ForestGreen;
            DoubleBuffered = true;
        }

        public Color BarColor { get; set; }

        /// <summary>0 to 100.</summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
            using (var brush = new SolidBrush(BarColor))
                e.Graphics.FillRectangle(brush, 0, 0, ClientSize.Width * value / 100, ClientSize.Height);
            // Subtracting one from the width and height keeps the border inside the client area.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
