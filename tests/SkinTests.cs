using System.Windows.Forms;
using ElbeTix;
using Xunit;

namespace Program.Tests
{
    public class SkinTests
    {
        [Fact]
        public void SkinControlsPaintWithoutSkinArt()
        {
            using (var form = new Form())
            {
                var checkBox = new AveCheckBox { Text = "check", Checked = true };
                var button = new AveButton { ButtonText = "OK", Top = 30 };
                var bar = new AveProgressBar { Value = 60, Top = 60 };
                form.Controls.AddRange(new Control[] { checkBox, button, bar });
                form.Show();
                foreach (Control control in form.Controls)
                {
                    control.Invalidate();
                    control.Update();
                }
                Application.DoEvents();
                Assert.Null(SkinImage.checkbox.img);
            }
        }
    }
}
