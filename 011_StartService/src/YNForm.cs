/*
 * A borderless yes/no dialog that stays on top, with images loaded from embedded resources. The OK
 * and NO handlers compare the public message label with two fixed prompts: for those they set the
 * static isNext, and for any other text they close, OK also setting FrmMain.canclose. Holding the
 * left mouse button drags the form. BitmapRegion trims the top corners of this and other forms,
 * choosing the shape by name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElbeTix;
using System.Globalization;
using System.Resources;
using System.Reflection;

using StartService.MivaRa;

namespace StartService
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class YNForm : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label YNForm_LB_ErrorMessage;
        public System.Windows.Forms.PictureBox pictureBox1;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Shared by every YNForm; only the two recognized prompts change it, so a value set by one
        /// dialog stays until it is changed again.
        /// </summary>
        public static bool isNext = true;//当有yes 或 no 时会触发是否继续安装，此方法为了控制是否继续安装。
        /// <summary>
        /// Drag start in form coordinates; isFirst marks that it must be recorded, and toBlock
        /// makes the drag skip every other move event.
        /// </summary>
        private Point prevLeftClick;
        private bool isFirst = true;
        private bool toBlock = true;
        Assembly assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// Must be set before the form loads; while it is null, Load fails inside its try and the
        /// designer images stay.
        /// </summary>
        public static ResourceManager rm = null;
        /// <summary>
        /// Left null, so lookups through rm use the current UI culture.
        /// </summary>
        CultureInfo culture;

        private ElbeTix.AveButton YNForm_BT_OK;
        private ElbeTix.AveButton YNForm_BT_NO;




        public YNForm()
        {
            InitializeComponent();
            BitmapRegion.CreateControlRegion(this, "YNForm");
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
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(YNForm));
            this.YNForm_LB_ErrorMessage = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.YNForm_BT_NO = new ElbeTix.AveButton();
            this.YNForm_BT_OK = new ElbeTix.AveButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            this.YNForm_LB_ErrorMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.YNForm_LB_ErrorMessage.Click += new System.EventHandler(this.YNForm_LB_ErrorMessage_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(27, 32);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(53, 51);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
           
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
            this.Controls.Add(this.pictureBox1);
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
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.YNForm_MouseMove);
            this.Load += new System.EventHandler(this.YNForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Resource names come from rm; a failed lookup or missing stream throws, and the catch
        /// keeps any images already replaced.
        /// </summary>
        private void YNForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                //Set background image

                this.BackgroundImage = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0097", culture)));


                //Set OK and NO button image
                this.YNForm_BT_OK.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0098", culture)));
                this.YNForm_BT_NO.Image  = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0099", culture)));
            }
            catch
            { 
                //Use default outfit
            }
        }

        /// <summary>
        /// IndexOf &gt; 0 matches the first prompt only after at least one leading character, so
        /// text that starts with it falls through; the second prompt must match exactly.
        /// </summary>
        private void YNForm_BT_OK_Click(object sender, System.EventArgs e)
        {
            if (YNForm_LB_ErrorMessage.Text.IndexOf("NorreZo manager is not available now. Do you want to continue?") > 0)
            {
                isNext = true;
                this.Close();
                return;
            }
            if (YNForm_LB_ErrorMessage.Text == "Warning: Enabling Extension Archiver requires an IIS restart to install.Your SharePoint environment will be unavailable during this process.Do you still want to proceed? if you select 'NO',you should restart IIS later to make sure all features in Extension Archiver are available.")
            {
                isNext = true;
                this.Close();
                return;
            }
            else
            {
                this.Close();
                FrmMain.canclose = true;
            }
        }

        private void YNForm_LB_ErrorMessage_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Same tests with isNext false; any other text only closes the form.
        /// </summary>
        private void YNForm_BT_NO_Click(object sender, System.EventArgs e)
        {
            if (YNForm_LB_ErrorMessage.Text.IndexOf("NorreZo manager is not available now. Do you want to continue?") > 0)
            {
                isNext = false;
                this.Close();
                return;
            }
            if (YNForm_LB_ErrorMessage.Text == "Warning: Enabling Extension Archiver requires an IIS restart to install.Your SharePoint environment will be unavailable during this process.Do you still want to proceed? if you select 'NO',you should restart IIS later to make sure all features in Extension Archiver are available.")
            {
                isNext = false;
                this.Close();
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Mouse coordinates are relative to the moving form, so the offset from prevLeftClick is
        /// the shift: a grab at (10,10) with the pointer at (14,12) moves the form by (4,2).
        /// Releasing the button resets the grab point.
        /// </summary>
        private void YNForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isFirst)
                {
                    prevLeftClick = new Point(e.X, e.Y);
                    isFirst = false;
                }
                else
                {
                    if (!toBlock)
                    {
                        this.Location = new Point(this.Location.X + e.X - prevLeftClick.X, this.Location.Y + e.Y - prevLeftClick.Y);
                    }
                    toBlock = !toBlock;
                }
            }
            else
            {
                isFirst = true;
            }
        }

    }

    public class BitmapRegion
    {

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BitmapRegion()
        {
        }

        /// <summary>
        /// Ignores null and any control that is not a Form.
        /// </summary>
        public static void CreateControlRegion(Control control, string isMainForm)
        {
            if (control == null)
            {
                return;
            }
            if (control is Form)
            {
                Form f = (Form)control;

                System.Drawing.Drawing2D.GraphicsPath graphicsPath = CalculateControlGraphicsPath(isMainForm);
                f.Region = new System.Drawing.Region(graphicsPath);
            }
        }

        /// <summary>
        /// CalculateControlGraphicsPath
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath CalculateControlGraphicsPath(string isMainForm)
        {
            // Create GraphicsPath for our bitmap calculation
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            // Each row is centred: for "YNForm" row 0 is 5 + 502 + 5 = 512, the form width, and
            // the other shapes total 621 and 523 the same way. Any other name leaves the path, and
            // so the region, empty.
            if (isMainForm == "ServerInstallation")
            {
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(5, 0, 611, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(3, 1, 615, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(2, 2, 617, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(1, 3, 619, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(1, 4, 619, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(0, 5, 621, 525));
            }
            else if (isMainForm == "ErrorForm" || isMainForm == "YNForm")
            {
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(5, 0, 502, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(2, 1, 508, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(1, 2, 510, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(1, 3, 510, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(0, 4, 512, 165));
            }
            else if (isMainForm == "ServerError")
            {
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(4, 0, 515, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(3, 1, 517, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(2, 2, 519, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(1, 3, 521, 1));
                graphicsPath.AddRectangle(new System.Drawing.Rectangle(0, 4, 523, 204));
            }
            return graphicsPath;
        }

    }
}
