/*
 * Clips a borderless form to a named outline whose top corners are cut away in small steps while
 * the rest stays rectangular. CreateControlRegion asks CalculateControlGraphicsPath for the
 * outline matching the name and assigns it as the form's Region, which limits both painting and
 * mouse hits. The outlines use fixed pixel sizes, so each form must keep the size its outline
 * expects.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElbeTix
{
    public class BitmapRegion
    {
        public BitmapRegion()
        {
        }

        /// <summary>
        /// Creates the control region.
        /// </summary>
        /// <param name="control">The control to mask.</param>
        public static void CreateControlRegion(Control control, String isMainForm)
        {
            // A null control is ignored, and any control that is not a Form is left unchanged. The
            // name is compared exactly, including case.
            if (control == null)
            {
                return;
            }
            if (control is System.Windows.Forms.Form)
            {
                System.Windows.Forms.Form frm = (System.Windows.Forms.Form)control;
                GraphicsPath gp = CalculateControlGraphicsPath(isMainForm);
                frm.Region = new Region(gp);
            }
        }

        /// <summary>
        /// Builds the outline as a union of rectangles: four or five rows one pixel high, each
        /// wider than the one above, sitting over one tall body rectangle. For Form1, row 0 spans x
        /// 5 to 616 and the body spans x 0 to 621, starting at y 5 and running 600 rows. That trims
        /// five pixels at each end of row 0, three at row 1, two at row 2 and one at rows 3 and 4.
        /// An unmatched name returns an empty path, and the region built from it covers no pixels.
        /// </summary>
        private static GraphicsPath CalculateControlGraphicsPath(String isMainForm)
        {
            GraphicsPath gp = new GraphicsPath();
            if (isMainForm == "Form1")
            {
                gp.AddRectangle(new Rectangle(5, 0, 612, 1));
                gp.AddRectangle(new Rectangle(3, 1, 616, 1));
                gp.AddRectangle(new Rectangle(2, 2, 618, 1));
                gp.AddRectangle(new Rectangle(1, 3, 620, 1));
                gp.AddRectangle(new Rectangle(1, 4, 620, 1));
                gp.AddRectangle(new Rectangle(0, 5, 622, 600));
            }
            else if (isMainForm == "ErrorForm" || isMainForm == "YNForm")
            {
                gp.AddRectangle(new Rectangle(5, 0, 502, 1));
                gp.AddRectangle(new Rectangle(2, 1, 508, 1));
                gp.AddRectangle(new Rectangle(1, 2, 510, 1));
                gp.AddRectangle(new Rectangle(1, 3, 510, 1));
                gp.AddRectangle(new Rectangle(0, 4, 512, 165));
            }
            else if (isMainForm == "Form2")
            {
                gp.AddRectangle(new Rectangle(5, 0, 391, 1));
                gp.AddRectangle(new Rectangle(3, 1, 395, 1));
                gp.AddRectangle(new Rectangle(2, 2, 397, 1));
                gp.AddRectangle(new Rectangle(1, 3, 399, 1));
                gp.AddRectangle(new Rectangle(1, 4, 399, 1));
                gp.AddRectangle(new Rectangle(0, 5, 401, 300));
            }
            else if (isMainForm == "restartService")
            {
                gp.AddRectangle(new Rectangle(5, 0, 471, 1));
                gp.AddRectangle(new Rectangle(3, 1, 475, 1));
                gp.AddRectangle(new Rectangle(2, 2, 477, 1));
                gp.AddRectangle(new Rectangle(1, 3, 479, 1));
                gp.AddRectangle(new Rectangle(1, 4, 479, 1));
                gp.AddRectangle(new Rectangle(0, 5, 481, 440));
            }
            else if (isMainForm == "AdvancedConfiguration")
            {
                gp.AddRectangle(new Rectangle(5, 0, 565, 1));
                gp.AddRectangle(new Rectangle(3, 1, 569, 1));
                gp.AddRectangle(new Rectangle(2, 2, 571, 1));
                gp.AddRectangle(new Rectangle(1, 3, 573, 1));
                gp.AddRectangle(new Rectangle(1, 4, 573, 1));
                gp.AddRectangle(new Rectangle(0, 5, 575, 479));
            }
            else if (isMainForm == "RCConfiguration")
            {
                gp.AddRectangle(new Rectangle(5, 0, 565, 1));
                gp.AddRectangle(new Rectangle(3, 1, 569, 1));
                gp.AddRectangle(new Rectangle(2, 2, 571, 1));
                gp.AddRectangle(new Rectangle(1, 3, 573, 1));
                gp.AddRectangle(new Rectangle(1, 4, 573, 1));
                gp.AddRectangle(new Rectangle(0, 5, 575, 709));
            }
            return gp;
        }
    }
}
