/*
 * A borderless message dialog with one public label that callers fill and an OK button that closes
 * it. On load it swaps in a localized background image from the assembly's manifest resources and
 * keeps the designer image if that fails; a mouse-move handler lets the user drag it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
namespace ElbeTix
{
	public class WarningForm : Form
	{
		private Point prevLeftClick;
		public Label ErrorForm_LB_ErrorMessage;
		private AveButton ErrorForm_BT_OK;
		private Assembly assembly = Assembly.GetExecutingAssembly();
		private bool isFirst = true;
		private bool toBlock = true;
        private CultureInfo culture;
        /// <summary>
        /// Static, so building any instance replaces it for all instances.
        /// </summary>
        public static ResourceManager rm;

        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Any language other than exactly "Japanese" uses the English resources.
		/// </summary>
		public WarningForm()
		{
            if (Form1.Language == "Japanese")
            {
                rm = new ResourceManager("ElbeTix.MivaRa.Japanese", typeof(Form1).Assembly);
            }
            else
            {
                rm = new ResourceManager("ElbeTix.MivaRa.English", typeof(Form1).Assembly);
            }
            InitializeComponent();
			BitmapRegion.CreateControlRegion(this, "ErrorForm");
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WarningForm));
            this.ErrorForm_LB_ErrorMessage = new System.Windows.Forms.Label();
            this.ErrorForm_BT_OK = new AveButton();
            this.SuspendLayout();

            this.ErrorForm_LB_ErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.ErrorForm_LB_ErrorMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ErrorForm_LB_ErrorMessage.ForeColor = System.Drawing.Color.White;
            this.ErrorForm_LB_ErrorMessage.Location = new System.Drawing.Point(70, 26);
            this.ErrorForm_LB_ErrorMessage.Name = "ErrorForm_LB_ErrorMessage";
            this.ErrorForm_LB_ErrorMessage.Size = new System.Drawing.Size(430, 103);
            this.ErrorForm_LB_ErrorMessage.TabIndex = 0;

            this.ErrorForm_BT_OK.BackColor = System.Drawing.Color.Transparent;
            this.ErrorForm_BT_OK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ErrorForm_BT_OK.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ErrorForm_BT_OK.ButtonText = "";
            this.ErrorForm_BT_OK.CornerRadius = 5;
            this.ErrorForm_BT_OK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ErrorForm_BT_OK.GlowColor = System.Drawing.Color.White;
            this.ErrorForm_BT_OK.HighlightColor = System.Drawing.Color.Transparent;
            this.ErrorForm_BT_OK.Image = ((System.Drawing.Image)(resources.GetObject("ErrorForm_BT_OK.Image")));
            this.ErrorForm_BT_OK.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ErrorForm_BT_OK.ImageSize = new System.Drawing.Size(74, 22);
            this.ErrorForm_BT_OK.Location = new System.Drawing.Point(204, 132);
            this.ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
            this.ErrorForm_BT_OK.Size = new System.Drawing.Size(80, 24);
            this.ErrorForm_BT_OK.TabIndex = 0;
            this.ErrorForm_BT_OK.TabStop = false;
            this.ErrorForm_BT_OK.Click += new System.EventHandler(this.ErrorForm_BT_OK_Click);
            // ErrorForm
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(512, 164);
            this.Controls.Add(this.ErrorForm_LB_ErrorMessage);
            this.Controls.Add(this.ErrorForm_BT_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WarningForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ErrorForm";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ErrorForm_MouseMove);
            this.ResumeLayout(false);
		}
		/// <summary>
		/// The manifest resource name comes from string L0087; a missing name or stream is
		/// swallowed and the designer background stays.
		/// </summary>
		private void ErrorForm_Load(System.Object sender, EventArgs e)
		{
			Stream emgstream;
			try
			{
				emgstream = assembly.GetManifestResourceStream(rm.GetString("L0087", culture));
				this.BackgroundImage = Image.FromStream(emgstream);
			}
			catch
			{
			}
		}
		private void ErrorForm_BT_OK_Click(System.Object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Anchors on the first left-button move, then shifts the form by the pointer's offset on
		/// every second move; releasing the button resets only the anchor.
		/// </summary>
		private void ErrorForm_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				this.isFirst = true;
				return;
			}
			if (this.isFirst)
			{
				this.prevLeftClick = new Point(e.X, e.Y);
				this.isFirst = false;
				return;
			}
			if (!this.toBlock)
			{
				this.Location = new Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
			}
			this.toBlock = !this.toBlock;
		}
	}
}
