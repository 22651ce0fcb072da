using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// Skin progress bar: a BackgroundColor channel filled up to Value (0-100) with a StartColor to EndColor gradient,
    /// edged in HighlightColor.
    /// </summary>
    public class AveProgressBar : Control
    {
        private int mValue;

        public Color BackgroundColor { get; set; } = Color.White;
        public Color StartColor { get; set; } = Color.FromArgb(125, 200, 255);
        public Color EndColor { get; set; } = Color.FromArgb(0, 90, 190);
        public Color HighlightColor { get; set; } = Color.White;

        public int Value
        {
            get { return mValue; }
            set
            {
                mValue = Math.Max(0, Math.Min(100, value));
                this.Invalidate();
            }
        }

        public AveProgressBar()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            using (Brush back = new SolidBrush(BackgroundColor))
                e.Graphics.FillRectangle(back, r);
            int width = r.Width * mValue / 100;
            if (width > 0 && r.Height > 0)
            {
                Rectangle bar = new Rectangle(r.X, r.Y, width, r.Height);
                using (Brush fill = new LinearGradientBrush(bar, StartColor, EndColor, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(fill, bar);
            }
            using (Pen edge = new Pen(HighlightColor))
                e.Graphics.DrawRectangle(edge, r);
        }
    }
}
