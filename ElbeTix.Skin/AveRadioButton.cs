using System.Drawing;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// Skin radio button: a RadioButton that may sit on a transparent background.
    /// </summary>
    public class AveRadioButton : RadioButton
    {
        public AveRadioButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }
    }
}
