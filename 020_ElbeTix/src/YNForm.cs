/*
 * A borderless, topmost yes/no dialog whose OK and NO handlers decide which static flag to set by
 * matching the text shown in the public label YNForm_LB_ErrorMessage. Results leave through the
 * static fields isNext and isCreate (and ServerInstallation.canclose), so they outlive the form
 * instance and are never reset here. The constructor picks the string table from Form1.Language,
 * and Load uses it to swap in localized images. Holding the left button and moving the mouse drags
 * the window, since it has no title bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace ElbeTix
{
	public class YNForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// isNext starts true and isCreate false; both are static, so a value set by one dialog
        /// stays visible to the next until it is overwritten.
        /// </summary>
        public static bool isNext = true;
        public static bool isCreate = false;
        private Point prevLeftClick;
        private AveButton YNForm_BT_OK;
        public System.Windows.Forms.Label YNForm_LB_ErrorMessage;
        private AveButton YNForm_BT_NO;
		private System.ComponentModel.Container components;
        public static System.Resources.ResourceManager rm = null;
        private CultureInfo culture;
        private bool isFirst = true;
        private bool toBlock = true;
        private Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        public YNForm()
        {
            // Only the exact string "Japanese" selects the Japanese table; any other value,
            // including null, falls back to English. rm is static, so each new dialog replaces it
            // for every instance.
            if (Form1.Language == "Japanese")
            {
                rm = new ResourceManager("ElbeTix.MivaRa.Japanese", typeof(Form1).Assembly);
            }
            else
            {
                rm = new ResourceManager("ElbeTix.MivaRa.English", typeof(Form1).Assembly);
            }
            InitializeComponent();
            BitmapRegion.CreateControlRegion(this, "YNForm");
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YNForm));
            this.YNForm_LB_ErrorMessage = new System.Windows.Forms.Label();
            this.YNForm_BT_NO = new ElbeTix.AveButton();
            this.YNForm_BT_OK = new ElbeTix.AveButton();
            this.SuspendLayout();
            // 
            // YNForm_LB_ErrorMessage
            // 
            this.YNForm_LB_ErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.YNForm_LB_ErrorMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.YNForm_LB_ErrorMessage.ForeColor = System.Drawing.Color.White;
            this.YNForm_LB_ErrorMessage.Location = new System.Drawing.Point(88, 44);
            this.YNForm_LB_ErrorMessage.Name = "YNForm_LB_ErrorMessage";
            this.YNForm_LB_ErrorMessage.Size = new System.Drawing.Size(390, 77);
            this.YNForm_LB_ErrorMessage.TabIndex = 0;
            this.YNForm_LB_ErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.YNForm_LB_ErrorMessage.Click += new System.EventHandler(this.YNForm_LB_ErrorMessage_Click);
            // 
            // YNForm_BT_NO
            // 
            this.YNForm_BT_NO.BackColor = System.Drawing.Color.Transparent;
            this.YNForm_BT_NO.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.YNForm_BT_NO.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.YNForm_BT_NO.ButtonText = "";
            this.YNForm_BT_NO.CornerRadius = 4;
            this.YNForm_BT_NO.GlowColor = System.Drawing.Color.White;
            this.YNForm_BT_NO.Image = ((System.Drawing.Image)(resources.GetObject("YNForm_BT_NO.Image")));
            this.YNForm_BT_NO.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.YNForm_BT_NO.ImageSize = new System.Drawing.Size(66, 21);
            this.YNForm_BT_NO.Location = new System.Drawing.Point(284, 126);
            this.YNForm_BT_NO.Name = "YNForm_BT_NO";
            this.YNForm_BT_NO.Size = new System.Drawing.Size(66, 21);
            this.YNForm_BT_NO.TabIndex = 1;
            this.YNForm_BT_NO.TabStop = false;
            this.YNForm_BT_NO.Click += new System.EventHandler(this.YNForm_BT_NO_Click);
            // 
            // YNForm_BT_OK
            // 
            this.YNForm_BT_OK.BackColor = System.Drawing.Color.Transparent;
            this.YNForm_BT_OK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.YNForm_BT_OK.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.YNForm_BT_OK.ButtonText = "";
            this.YNForm_BT_OK.CornerRadius = 4;
            this.YNForm_BT_OK.GlowColor = System.Drawing.Color.White;
            this.YNForm_BT_OK.Image = ((System.Drawing.Image)(resources.GetObject("YNForm_BT_OK.Image")));
            this.YNForm_BT_OK.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.YNForm_BT_OK.ImageSize = new System.Drawing.Size(66, 21);
            this.YNForm_BT_OK.Location = new System.Drawing.Point(156, 127);
            this.YNForm_BT_OK.Name = "YNForm_BT_OK";
            this.YNForm_BT_OK.Size = new System.Drawing.Size(66, 21);
            this.YNForm_BT_OK.TabIndex = 0;
            this.YNForm_BT_OK.TabStop = false;
            this.YNForm_BT_OK.Click += new System.EventHandler(this.YNForm_BT_OK_Click);
            // 
            // YNForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(512, 165);
            this.Controls.Add(this.YNForm_BT_NO);
            this.Controls.Add(this.YNForm_LB_ErrorMessage);
            this.Controls.Add(this.YNForm_BT_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YNForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "YNForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.YNForm_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.YNForm_MouseMove);
            this.ResumeLayout(false);
		}

        private void YNForm_Load(object sender, EventArgs e)
        {
            try
            {
                // culture is never assigned, so it is null and the lookup uses the current UI
                // culture. The empty catch keeps the designer images on any failure, such as a
                // missing key or stream, but images assigned before the failing line stay
                // replaced.
                this.BackgroundImage = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0097", this.culture)));
                this.YNForm_BT_OK.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0098", this.culture)));
                this.YNForm_BT_NO.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0099", this.culture)));
            }
            catch
            {
            }
        }

        private void YNForm_BT_OK_Click(object sender, EventArgs e)
        {
            // The test uses > 0, so it matches only when the phrase comes after at least one
            // leading character; text that starts with it falls through to the later branches.
            if (YNForm_LB_ErrorMessage.Text.IndexOf("NorreZo manager is not available now. Do you want to continue?") > 0)
            {
                isNext = true;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text == "Warning: Enabling Extension Archiver requires an IIS restart to install." +
                  "Your SharePoint environment will be unavailable during this process." +
                  "Do you still want to proceed? if you select 'NO',you should restart IIS later to make sure all features in Extension Archiver are available.")
            {
                isNext = true;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text.IndexOf("database") >= 0 ||
                     YNForm_LB_ErrorMessage.Text.IndexOf("データベース") >= 0)
            {
                isCreate = true;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text == "The running job(s) will fail if you configure the manager, are you sure you want to continue?")
            {
                isNext = true;
                Close();
                return;
            }
            else
            {
                // Any unmatched message closes the dialog and then sets
                // ServerInstallation.canclose; the NO handler leaves that flag alone.
                Close();
                ServerInstallation.canclose = true;
                return;
            }
        }

        private void YNForm_LB_ErrorMessage_Click(object sender, EventArgs e)
        {

        }
      
        private void YNForm_BT_NO_Click(object sender, EventArgs e)
        {
            // Mirrors the OK handler branch for branch but stores false, so each flag records
            // which button closed the dialog.
            if (YNForm_LB_ErrorMessage.Text.IndexOf("NorreZo manager is not available now. Do you want to continue?") > 0)
            {
                isNext = false;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text == "Warning: Enabling Extension Archiver requires an IIS restart to install." +
                   "Your SharePoint environment will be unavailable during this process." +
                   "Do you still want to proceed? if you select 'NO',you should restart IIS later to make sure all features in Extension Archiver are available.")
            {
                isNext = false;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text.IndexOf("database") >= 0 ||
                   YNForm_LB_ErrorMessage.Text.IndexOf("データベース") >= 0)
            {
                isCreate = false;
                Close();
                return;
            }
            else if (YNForm_LB_ErrorMessage.Text == "The running job(s) will fail if you configure the manager, are you sure you want to continue?")
            {
                isNext = false;
                Close();
                return;
            }
            else
            {
                Close();
                return;
            }
        }

        private void YNForm_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the first event records the cursor's client position
            // as the anchor, and after that only every second event moves the form by the cursor's
            // offset from it: anchor (10,10) and cursor (15,12) shift the window by (5,2).
            if (e.Button == MouseButtons.Left) {
                if (this.isFirst) {
                    this.prevLeftClick = new System.Drawing.Point(e.X, e.Y);
                    this.isFirst = false;
                    return;
                }
                if (this.toBlock == false) {
                    this.Location = new System.Drawing.Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
                }
                this.toBlock = (this.toBlock == false);
                return;
            }
            // Moving without the button clears the anchor so the next drag records a fresh one;
            // toBlock is not reset, so its parity carries into the next drag.
            this.isFirst = true;
        }
}

}
