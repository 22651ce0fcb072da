/*
 * Clips a borderless form to a fixed outline built from rectangles, so the form's corners are cut
 * away and it takes a non-rectangular shape. One of two hard-coded outlines is chosen by a flag.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ElbeTix
{
    public class BitmapRegion
    {
        

        public BitmapRegion()
        {
        }
        /// <summary>
        /// Does nothing for a null control or for a control that is not a Form. Otherwise the
        /// form's Region is replaced with the chosen outline.
        /// </summary>
        public static void CreateControlRegion(Control control, bool isMainForm)
        {
            if (control == null)
                return;

            if (control is Form)
            {
                Form fControl = (Form)control;
                GraphicsPath pControl = CalculateControlGraphicsPath(isMainForm);
                fControl.Region = new Region(pControl);
            }
        }

        /// <summary>
        /// Stacks one-pixel rows, each starting a little further in from the edge, above one tall
        /// body rectangle, so the top corners look rounded. The union of the rows is the visible
        /// area.
        /// </summary>
        static GraphicsPath CalculateControlGraphicsPath(bool isMainForm)
        {
            GraphicsPath path = new GraphicsPath();
            if (isMainForm)
            {
                // Row 0 covers x 5 to 615 and row 3 covers x 1 to 619, so each row narrows toward
                // the top edge. The body then spans the full 621 pixels from y 5 to 529.
                path.AddRectangle(new Rectangle(5, 0, 611, 1));
                path.AddRectangle(new Rectangle(3, 1, 615, 1));
                path.AddRectangle(new Rectangle(2, 2, 617, 1));
                path.AddRectangle(new Rectangle(1, 3, 619, 1));
                path.AddRectangle(new Rectangle(1, 4, 619, 1));
                path.AddRectangle(new Rectangle(0, 5, 621, 525));
            }
            else
            {
                // The smaller outline uses four stepped rows and a 512-pixel-wide body that
                // reaches y 167.
                path.AddRectangle(new Rectangle(5, 0, 502, 1));
                path.AddRectangle(new Rectangle(2, 1, 508, 1));
                path.AddRectangle(new Rectangle(1, 2, 510, 1));
                path.AddRectangle(new Rectangle(1, 3, 510, 1));
                path.AddRectangle(new Rectangle(0, 4, 512, 164));
            }
            return path;
        }
    }
}
