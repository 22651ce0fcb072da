/*
 * Holds a bitmap loaded from an embedded resource of this assembly, treated as a horizontal strip
 * of Count equal frames. Width is one frame's width.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
namespace ElbeTix
{
    public class ImageObject
    {
        public Bitmap img;
        public int Width;
        public int Height;
        public int Count;
        public Rectangle lr;
        /// <summary>
        /// The resource is matched by its exact name. If it is missing, img stays null and Width
        /// and Height stay 0. When the image exists, Count must be non-zero. For example, a
        /// 52-pixel-wide strip with 4 frames gives a Width of 13.
        /// </summary>
        public ImageObject(string str, int count, Rectangle r)
        {
            Count = count;
            lr = r;
            img = GetResBitmap(str);
            if (img != null)
            {
                Width = img.Width / Count;
                Height = img.Height;
            }
        }
        ~ImageObject()
        {
            if (img != null)
                img.Dispose();
        }
        /// <summary>
        /// Linear, case-sensitive search of the manifest resource names. It returns null when no
        /// name matches.
        /// </summary>
        protected Stream FindStream(string str)
        {
            Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            string[] names = asm.GetManifestResourceNames();

            foreach (string sn in names)
            {
                if (sn == str)
                    return asm.GetManifestResourceStream(sn);
            }
            return null;
        }
        protected Bitmap GetResBitmap(string str)
        {
            Stream st = FindStream(str);
            if (st == null)
                return null;
            return new Bitmap(st);
        }
    }
}
