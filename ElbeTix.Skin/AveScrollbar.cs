using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// Skin vertical scroll bar: a ChannelColor channel between the up and down arrow images, with a thumb built from the
    /// thumb images at the place of Value between Minimum and Maximum.
    /// </summary>
    public class AveScrollbar : UserControl
    {
        private int mValue;

        public Color ChannelColor { get; set; } = Color.LightSkyBlue;
        public Image UpArrowImage { get; set; }
        public Image DownArrowImage { get; set; }
        public Image ThumbTopImage { get; set; }
        public Image ThumbTopSpanImage { get; set; }
        public Image ThumbMiddleImage { get; set; }
        public Image ThumbBottomSpanImage { get; set; }
        public Image ThumbBottomImage { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 10;

        public int Value
        {
            get { return mValue; }
            set
            {
                mValue = Math.Max(Minimum, Math.Min(Maximum, value));
                this.Invalidate();
            }
        }

        public AveScrollbar()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int arrow = this.Width;
            using (Brush channel = new SolidBrush(ChannelColor))
                g.FillRectangle(channel, 0, arrow, this.Width, Math.Max(0, this.Height - 2 * arrow));
            if (UpArrowImage != null) g.DrawImage(UpArrowImage, 0, 0, arrow, arrow);
            if (DownArrowImage != null) g.DrawImage(DownArrowImage, 0, this.Height - arrow, arrow, arrow);
            int track = this.Height - 3 * arrow;
            if (track <= 0) return;
            int range = Math.Max(1, Maximum - Minimum);
            int top = arrow + track * (mValue - Minimum) / range;
            Rectangle thumb = new Rectangle(0, top, this.Width, arrow);
            Image[] parts = { ThumbTopImage, ThumbTopSpanImage, ThumbMiddleImage, ThumbBottomSpanImage, ThumbBottomImage };
            int partHeight = Math.Max(1, thumb.Height / parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] != null) g.DrawImage(parts[i], thumb.X, thumb.Y + i * partHeight, thumb.Width, partHeight);
            }
            using (Pen edge = new Pen(SystemColors.ControlDark))
                g.DrawRectangle(edge, thumb.X, thumb.Y, thumb.Width - 1, thumb.Height - 1);
        }
    }
}
