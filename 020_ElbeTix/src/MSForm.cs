/*
 * A borderless message dialog: the caller writes the text into the public label
 * ErrorForm_LB_ErrorMessage, and the OK button closes the form. The constructor selects the
 * Japanese or English ResourceManager into the static rm and then builds the controls. Load uses
 * rm to replace the background image, and dragging with the left button moves the window.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace ElbeTix
{
    public class MSForm : Form
    {
        bool isFirst = true;
        bool toBlock = true;
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        private Point prevLeftClick;

        private AveButton ErrorForm_BT_OK;
        /// <summary>
        /// Public so the caller can set the message text; it is shown middle-left in a 419 by 84
        /// area.
        /// </summary>
        public System.Windows.Forms.Label ErrorForm_LB_ErrorMessage;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Static and reassigned by each constructor, so all instances share the language chosen
        /// most recently.
        /// </summary>
        public static System.Resources.ResourceManager rm;
        CultureInfo culture;
        public MSForm()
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 必选
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSForm));
			this.ErrorForm_LB_ErrorMessage = new System.Windows.Forms.Label();
			this.ErrorForm_BT_OK = new AveButton();
			this.SuspendLayout();
			// 
			// ErrorForm_LB_ErrorMessage
			// 
			this.ErrorForm_LB_ErrorMessage.BackColor = System.Drawing.Color.Transparent;
			this.ErrorForm_LB_ErrorMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ErrorForm_LB_ErrorMessage.ForeColor = System.Drawing.Color.White;
			this.ErrorForm_LB_ErrorMessage.Location = new System.Drawing.Point(81, 33);
			this.ErrorForm_LB_ErrorMessage.Name = "ErrorForm_LB_ErrorMessage";
			this.ErrorForm_LB_ErrorMessage.Size = new System.Drawing.Size(419, 84);
			this.ErrorForm_LB_ErrorMessage.TabIndex = 0;
			this.ErrorForm_LB_ErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ErrorForm_BT_OK
			// 
			this.ErrorForm_BT_OK.BackColor = System.Drawing.Color.Transparent;
			this.ErrorForm_BT_OK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
			this.ErrorForm_BT_OK.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
			this.ErrorForm_BT_OK.ButtonText = "";
			this.ErrorForm_BT_OK.CornerRadius = ((byte)(5));
			this.ErrorForm_BT_OK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ErrorForm_BT_OK.GlowColor = System.Drawing.Color.White;
			this.ErrorForm_BT_OK.HighlightColor = System.Drawing.Color.Transparent;
			this.ErrorForm_BT_OK.Image = ((System.Drawing.Image)(resources.GetObject("ErrorForm_BT_OK.Image")));
			this.ErrorForm_BT_OK.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ErrorForm_BT_OK.ImageSize = new System.Drawing.Size(74, 22);
			this.ErrorForm_BT_OK.Location = new System.Drawing.Point(207, 125);
			this.ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
			this.ErrorForm_BT_OK.Size = new System.Drawing.Size(80, 24);
			this.ErrorForm_BT_OK.TabIndex = 0;
			this.ErrorForm_BT_OK.TabStop = false;
			this.ErrorForm_BT_OK.Click += new System.EventHandler(this.ErrorForm_BT_OK_Click);
			// 
			// MSForm
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(512, 164);
			this.Controls.Add(this.ErrorForm_LB_ErrorMessage);
			this.Controls.Add(this.ErrorForm_BT_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MSForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MessageForm";
			this.Load += new System.EventHandler(this.ErrorForm_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ErrorForm_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// culture stays null, so the key is looked up for the current UI culture. Any failure
		/// leaves the designer background in place.
		/// </summary>
		private void ErrorForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.BackgroundImage = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0185", culture)));
			}
			catch
			{
			}
		}

        private void ErrorForm_BT_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same drag logic as AuditConfiguration: the first left-button move records the grab
        /// point, then every second move shifts the form by the cursor's offset from it. A move
        /// without the button starts a new drag.
        /// </summary>
        private void ErrorForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.isFirst)
                {
                    this.prevLeftClick = new Point(e.X, e.Y);
                    this.isFirst = false;
                    return;
                }
                else
                {
                    if (!this.toBlock)
                    {
                        this.Location = new Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
                    }
                    this.toBlock = !this.toBlock;
                    return;
                }
            }
            this.isFirst = true;
            return;
        }
    }
}
