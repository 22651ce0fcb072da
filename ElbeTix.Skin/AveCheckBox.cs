/*
 * Check box that draws its glyph from a skinned image strip in place of the system glyph. The
 * mouse handlers keep a hover/pressed state and invalidate the control. OnPaint combines that
 * state with Enabled and CheckState to pick a frame, which it passes to SkinDraw. When no skin
 * image is loaded, the standard painting is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElbeTix
{
    public class AveCheckBox : CheckBox
    {
        /// <summary>
        /// Visual state used as the base frame index in OnPaint.
        /// </summary>
        State state = State.Normal;
        public AveCheckBox()
            : base()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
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
            // Buttons other than the left are ignored completely, so base.OnMouseDown and its
            // MouseDown handlers are not called for them.
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;
            state = State.MouseDown;
            this.Invalidate();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                state = State.Normal;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (SkinImage.checkbox.img == null)
            {
                base.OnPaint(e);
                return;
            }

            // Frame index: the cast state value, or 4 when disabled, plus 4 for Checked or 8 for
            // Indeterminate. For example, a disabled checked box uses frame 8 and a disabled
            // indeterminate one uses frame 12.
            int i = (int)state;
            if (!this.Enabled)
                i = 4;
            if (this.CheckState == CheckState.Checked)
                i += 4;
            if (this.CheckState == CheckState.Indeterminate)
                i += 8;

            Rectangle displayRect = this.ClientRectangle;
            Rectangle rect2 = displayRect;
            Graphics g = e.Graphics;

            // The base paints the text and standard glyph first, and the skin frame is then drawn
            // over the glyph area.
            base.OnPaint(e);

            //check button rect
            int LW = SystemInformation.MenuCheckSize.Width;
            // The glyph is a square of menu-check size, centred vertically. With a height of 20
            // and a size of 13, it spans y 3 to 16. Any alignment other than MiddleLeft puts it at
            // the right edge.
            if (this.CheckAlign == ContentAlignment.MiddleLeft)
                rect2 = Rectangle.FromLTRB(0, (rect2.Height - LW) / 2, LW, (rect2.Height + LW) / 2);
            else
                rect2 = Rectangle.FromLTRB(rect2.Right - LW - 1, (rect2.Height - LW) / 2, rect2.Right, (rect2.Height + LW) / 2);
            SkinDraw.DrawRect1(g, SkinImage.checkbox, rect2, i);
        }

    }
}
