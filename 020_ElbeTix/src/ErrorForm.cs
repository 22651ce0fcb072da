/*
 * Borderless modal dialog that shows an error text with an OK button that closes it. Callers fill
 * the public ErrorForm_LB_ErrorMessage label before ShowDialog. The constructor picks Japanese or
 * English resources from Form1.Language, lays out the controls, then clips the window to the
 * ErrorForm outline. Load swaps in a localized background image, and MouseMove lets the user drag
 * the window with the left button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Globalization;
namespace ElbeTix
{
    /// <summary>
    /// Summary description for ErrorForm.
    /// </summary>
    public class ErrorForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private Assembly assembly = Assembly.GetExecutingAssembly();
        private Boolean isFirst = true;
        private Boolean toBlock = true;
        private Point prevLeftClick;
        private AveButton ErrorForm_BT_OK;
        public System.Windows.Forms.Label ErrorForm_LB_ErrorMessage;
        /// <summary>
        /// Left null, so rm looks up strings in the current UI culture.
        /// </summary>
        private CultureInfo culture = null;
        /// <summary>
        /// Static, so it is shared by all instances and replaced whenever an ErrorForm is
        /// constructed.
        /// </summary>
        public static ResourceManager rm;

        public ErrorForm()
        {
            //
            // Required for Windows Form Designer support
            //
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.ErrorForm_LB_ErrorMessage = new System.Windows.Forms.Label();
            this.ErrorForm_BT_OK = new AveButton();
            this.SuspendLayout();
            // 
            // ErrorForm_LB_ErrorMessage
            // 
            this.ErrorForm_LB_ErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.ErrorForm_LB_ErrorMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ErrorForm_LB_ErrorMessage.ForeColor = System.Drawing.Color.White;
            this.ErrorForm_LB_ErrorMessage.Location = new System.Drawing.Point(96, 39);
            this.ErrorForm_LB_ErrorMessage.Name = "ErrorForm_LB_ErrorMessage";
            this.ErrorForm_LB_ErrorMessage.Size = new System.Drawing.Size(381, 78);
            this.ErrorForm_LB_ErrorMessage.TabIndex = 0;
            // 
            // ErrorForm_BT_OK
            // 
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
            this.ErrorForm_BT_OK.Location = new System.Drawing.Point(204, 121);
            this.ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
            this.ErrorForm_BT_OK.Size = new System.Drawing.Size(80, 24);
            this.ErrorForm_BT_OK.TabIndex = 0;
            this.ErrorForm_BT_OK.TabStop = false;
            this.ErrorForm_BT_OK.Click += new System.EventHandler(this.ErrorForm_BT_OK_Click);
            // 
            // ErrorForm
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(512, 164);
            this.Controls.Add(this.ErrorForm_LB_ErrorMessage);
            this.Controls.Add(this.ErrorForm_BT_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ErrorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ErrorForm";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ErrorForm_MouseMove);
            this.ResumeLayout(false);

        }
        #endregion
        private void ErrorForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Key L0049 names an embedded resource. If the key or the resource is missing, the
                // exception is swallowed and the designer background stays.
                this.BackgroundImage = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0049", culture)));
            }
            catch
            {
            }
        }
        private void ErrorForm_BT_OK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ErrorForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The first left-button move records the grab point in client coordinates. Later moves
            // shift the form by the cursor's offset from that point, which puts the grab point
            // back under the cursor. For a grab at (10, 10) and a move to (15, 12), the form moves
            // 5 right and 2 down. Because toBlock alternates, only every second event moves the
            // form, starting with the third. Any move without the left button resets the grab.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (isFirst)
                {
                    this.prevLeftClick = new Point(e.X, e.Y);
                    this.isFirst = false;
                }
                else
                {
                    if (!this.toBlock)
                    {
                        this.Location = new Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
                    }
                    this.toBlock = !this.toBlock;
                }
            }
            else
            {
                this.isFirst = true;
            }
        }
    }
}
