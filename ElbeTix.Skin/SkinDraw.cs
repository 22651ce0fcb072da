using System.Drawing;

namespace ElbeTix
{
    /// <summary>
    /// Draws frames of the skin's image strips.
    /// </summary>
    public class SkinDraw
    {
        /// <summary>
        /// Draws frame number <paramref name="frame"/> (1-based) of the strip into rect; a strip without an image draws nothing.
        /// </summary>
        public static void DrawRect1(Graphics g, ImageObject image, Rectangle rect, int frame)
        {
            if (image == null || image.img == null || frame < 1 || frame > image.Count)
            {
                return;
            }
            Rectangle source = new Rectangle((frame - 1) * image.Width, 0, image.Width, image.Height);
            g.DrawImage(image.img, rect, source, GraphicsUnit.Pixel);
        }
    }
}
