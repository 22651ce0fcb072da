/*
 * Clips a borderless form to a fixed outline by turning a path of stacked rectangles into the
 * form's Region, so pixels outside it are not drawn. The caller picks one of two hard-coded
 * outlines by passing a key string.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace ChangeDatabaseLocation
{
    public class BitmapRegion
    {
        public BitmapRegion()
        {
        }
        /// <summary>
        /// Does nothing for null or for a control that is not a Form; only a Form gets its Region
        /// replaced.
        /// </summary>
        public static void CreateControlRegion(Control control,string isMainForm)
        {
            if (control == null)
            {
                return;
            }
            if (control is Form)
            {
                Form form = (Form)control;
                GraphicsPath gp = CalculateControlGraphicsPath(isMainForm);
                form.Region = new Region(gp);
            }
        }

        private static GraphicsPath CalculateControlGraphicsPath(string isMainForm)
        {
            GraphicsPath gp = new GraphicsPath();
            // Rows 0 to 4 narrow toward the top to round the upper corners. For this key, row 0
            // spans x 5 to 616, row 4 spans x 1 to 620, and the body from y 5 is 621 wide.
            if (isMainForm == "ChangeDatabase")
            {
                gp.AddRectangle(new Rectangle(5, 0, 611, 1));

                gp.AddRectangle(new Rectangle(3, 1, 615, 1));

                gp.AddRectangle(new Rectangle(2, 2, 617, 1));

                gp.AddRectangle(new Rectangle(1, 3, 619, 1));

                gp.AddRectangle(new Rectangle(1, 4, 619, 1));

                gp.AddRectangle(new Rectangle(0, 5, 621, 600));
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

            // A key that matches neither branch adds no rectangles and returns an empty path.
            return gp;
        }
    }
}
