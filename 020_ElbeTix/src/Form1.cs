/*
 * Entry point for the installer: Main ensures the process runs elevated, picks the UI language
 * from the current culture, then runs the ServerInstallation form. Form1 itself only builds a
 * borderless window, and of its controls only button1 is added to it.
 */
namespace ElbeTix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Form1 : Form
    {
        private Container components;
        /// <summary>
        /// Static, so one value is shared process-wide; it stays "English" unless Main matches a
        /// Japanese culture.
        /// </summary>
        public static string Language = "English";
        private SkinImage aveSkinControl;
        private AveRadioButton panelAveLicense_aveRadioButton1;
        private AveScrollbar panelAveLicense_aveScrollbar;
        private AveProgressBar panelAgentConfig2_progressBar;
        private Button button1;
        private AveCheckBox panelAgentConfig2_CBItemLevel;


        public Form1()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.aveSkinControl = new ElbeTix.SkinImage();
            this.panelAveLicense_aveRadioButton1 = new ElbeTix.AveRadioButton();
            this.panelAveLicense_aveScrollbar = new ElbeTix.AveScrollbar();
            this.panelAgentConfig2_CBItemLevel = new ElbeTix.AveCheckBox();
            this.panelAgentConfig2_progressBar = new ElbeTix.AveProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // aveSkinControl
            // 
            this.aveSkinControl.Scheme = ElbeTix.Schemes.Xp;
            // 
            // panelAveLicense_aveRadioButton1
            // 
            this.panelAveLicense_aveRadioButton1.BackColor = System.Drawing.Color.Transparent;
            this.panelAveLicense_aveRadioButton1.Location = new System.Drawing.Point(0, 0);
            this.panelAveLicense_aveRadioButton1.Name = "panelAveLicense_aveRadioButton1";
            this.panelAveLicense_aveRadioButton1.TabIndex = 0;
            // 
            // panelAveLicense_aveScrollbar
            // 
            this.panelAveLicense_aveScrollbar.ChannelColor = System.Drawing.Color.LightSkyBlue;
            this.panelAveLicense_aveScrollbar.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.DownArrowImage")));
            this.panelAveLicense_aveScrollbar.LargeChange = 10;
            this.panelAveLicense_aveScrollbar.Location = new System.Drawing.Point(0, 0);
            this.panelAveLicense_aveScrollbar.Maximum = 100;
            this.panelAveLicense_aveScrollbar.Minimum = 0;
            this.panelAveLicense_aveScrollbar.Name = "panelAveLicense_aveScrollbar";
            this.panelAveLicense_aveScrollbar.Size = new System.Drawing.Size(16, 90);
            this.panelAveLicense_aveScrollbar.SmallChange = 1;
            this.panelAveLicense_aveScrollbar.TabIndex = 0;
            this.panelAveLicense_aveScrollbar.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.ThumbBottomImage")));
            this.panelAveLicense_aveScrollbar.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.ThumbBottomSpanImage")));
            this.panelAveLicense_aveScrollbar.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.ThumbMiddleImage")));
            this.panelAveLicense_aveScrollbar.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.ThumbTopImage")));
            this.panelAveLicense_aveScrollbar.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.ThumbTopSpanImage")));
            this.panelAveLicense_aveScrollbar.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("panelAveLicense_aveScrollbar.UpArrowImage")));
            this.panelAveLicense_aveScrollbar.Value = 0;
            // 
            // panelAgentConfig2_CBItemLevel
            // 
            this.panelAgentConfig2_CBItemLevel.BackColor = System.Drawing.Color.Transparent;
            this.panelAgentConfig2_CBItemLevel.Location = new System.Drawing.Point(0, 0);
            this.panelAgentConfig2_CBItemLevel.Name = "panelAgentConfig2_CBItemLevel";
            this.panelAgentConfig2_CBItemLevel.TabIndex = 0;
            // 
            // panelAgentConfig2_progressBar
            // 
            this.panelAgentConfig2_progressBar.BackColor = System.Drawing.Color.Transparent;
            this.panelAgentConfig2_progressBar.Location = new System.Drawing.Point(0, 0);
            this.panelAgentConfig2_progressBar.Name = "panelAgentConfig2_progressBar";
            this.panelAgentConfig2_progressBar.Size = new System.Drawing.Size(264, 32);
            this.panelAgentConfig2_progressBar.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(400, 448);
            this.button1.Name = "button1";
            this.button1.TabIndex = 29;
            this.button1.Text = "button1";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(664, 488);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        [STAThread]
        private static void Main()
        {
            try
            {
                // A non-elevated process asks for an elevated restart and exits; exceptions here
                // are swallowed, so startup then continues unelevated.
                if (!VistaSecurity.IsAdmin())
                {
                    VistaSecurity.RestartElevated();
                    return;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                string cultureName = System.Globalization.CultureInfo.CurrentCulture.DisplayName;
                // DisplayName is localized, so both the English and the Japanese spellings are
                // checked.
                if (cultureName == "Japanese (Japan)" || cultureName == "日本語 (日本)")
                {
                    Language = "Japanese";
                }
            }
            catch (Exception)
            {

            }

            Application.Run(new ServerInstallation());
        }
    }
}
