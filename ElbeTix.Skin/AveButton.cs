using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// Skin button: a rounded face in ButtonColor edged in BaseColor, lit with GlowColor while the mouse is over it and
    /// HighlightColor while pressed (grey when disabled), with its Image (scaled to ImageSize) and ButtonText on top.
    /// </summary>
    public class AveButton : Button
    {
        /// <summary>
        /// Set while a form is being restored, so the buttons paint without hover light until it is shown again.
        /// </summary>
        public static bool minimized = false;

        private State state = State.Normal;

        public Color BaseColor { get; set; } = Color.Black;
        public Color ButtonColor { get; set; } = Color.FromArgb(64, 64, 64);
        public Color GlowColor { get; set; } = Color.FromArgb(141, 189, 255);
        public Color HighlightColor { get; set; } = Color.White;
        public string ButtonText { get; set; }
        public int CornerRadius { get; set; } = 8;
        public Size ImageSize { get; set; } = new Size(24, 24);

        public AveButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            state = State.MouseOver;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            state = State.Normal;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            state = State.MouseDown;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            state = State.MouseOver;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            if (this.Parent != null)
            {
                this.InvokePaintBackground(this, e);
            }
            Color face = !this.Enabled ? Color.Gray
                : state == State.MouseDown ? HighlightColor
                : state == State.MouseOver && !minimized ? GlowColor : ButtonColor;
            using (GraphicsPath path = RoundedRectangle(r, CornerRadius))
            using (Brush brush = new SolidBrush(face))
            using (Pen pen = new Pen(BaseColor))
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }
            if (this.Image != null)
            {
                Size size = ImageSize.IsEmpty ? this.Image.Size : ImageSize;
                g.DrawImage(this.Image, Align(r, size, this.ImageAlign));
            }
            if (!string.IsNullOrEmpty(ButtonText))
            {
                TextRenderer.DrawText(g, ButtonText, this.Font, r, this.Enabled ? this.ForeColor : Color.Gray,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private static Rectangle Align(Rectangle r, Size size, ContentAlignment alignment)
        {
            int x = r.X + (r.Width - size.Width) / 2, y = r.Y + (r.Height - size.Height) / 2;
            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0) x = r.X;
            if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0) x = r.Right - size.Width;
            if ((alignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0) y = r.Y;
            if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0) y = r.Bottom - size.Height;
            return new Rectangle(new Point(x, y), size);
        }

        private static GraphicsPath RoundedRectangle(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Max(1, Math.Min(radius * 2, Math.Min(r.Width, r.Height)));
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
