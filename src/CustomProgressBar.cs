/*
 * Every property setter stores its value and calls Invalidate, and OnPaint rebuilds the bar,
 * border and percentage from the fields on each paint, so nothing is cached between paints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomProgressBar
{
    /// <summary>
    /// A flat progress bar: a bar in ProgressBarColor as wide as Value's share of Minimum to
    /// Maximum, inside a ProgressBarBorderColor border, with the percentage when PercentageVisible.
    /// </summary>
    public class CustomProgressBar : Control
    {
        private int minimum;
        private int maximum = 100;
        private int value;
        private bool percentageVisible;
        private Color progressBarBorderColor = Color.Gray;
        private Color progressBarColor = Color.Green;
        private Font progressFont;

        public CustomProgressBar()
        {
            // OnPaint does all the drawing, double buffering avoids flicker, and ResizeRedraw
            // repaints on every resize so the bar width is rescaled to the new size.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // Captures the font current at construction, so later changes to Font do not reach the
            // percentage text.
            progressFont = Font;
        }

        public int Minimum { get { return minimum; } set { minimum = value; Invalidate(); } }
        public int Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
        public int Value { get { return value; } set { this.value = value; Invalidate(); } }
        public bool PercentageVisible { get { return percentageVisible; } set { percentageVisible = value; Invalidate(); } }
        public Color ProgressBarBorderColor { get { return progressBarBorderColor; } set { progressBarBorderColor = value; Invalidate(); } }
        public Color ProgressBarColor { get { return progressBarColor; } set { progressBarColor = value; Invalidate(); } }
        public Font ProgressFont { get { return progressFont; } set { progressFont = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int range = maximum - minimum;
            // The long cast keeps the product from overflowing int; Width 200, range 0 to 100 and
            // Value 25 give 200*25/100 = 50 pixels, and a range of zero or less draws no bar.
            int width = range > 0 ? (int)((long)ClientSize.Width * (value - minimum) / range) : 0;
            using (Brush bar = new SolidBrush(progressBarColor))
                e.Graphics.FillRectangle(bar, 0, 0, width, ClientSize.Height);
            // Drawn after the fill so the border stays on top; the -1 keeps the one-pixel outline
            // inside the client area.
            using (Pen border = new Pen(progressBarBorderColor))
                e.Graphics.DrawRectangle(border, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            // Integer division truncates, so Value 2 of 0 to 3 shows 66%.
            if (percentageVisible && range > 0)
                TextRenderer.DrawText(e.Graphics, (100 * (value - minimum) / range) + "%", progressFont, ClientRectangle, ForeColor);
        }
    }
}
