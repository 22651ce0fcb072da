using System.Drawing;

namespace ElbeTix
{
    /// <summary>
    /// The skin's image strips. The art is not in this repository, so each strip has no image and the controls draw
    /// their plain fallback.
    /// </summary>
    public class SkinImage
    {
        /// <summary>
        /// The check box strip: twelve frames (State 1-4, plus 4 when checked, plus 8 when indeterminate).
        /// </summary>
        public static ImageObject checkbox = new ImageObject("ElbeTix.Skin.checkbox.bmp", 12, new Rectangle(0, 0, 0, 0));

        public Schemes Scheme { get; set; }
    }
}
