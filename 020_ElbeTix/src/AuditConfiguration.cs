/*
 * A borderless dialog that shows the audit database connection settings from ServerInstallation
 * and lets the user enter a username and password. The constructor picks a Japanese or English
 * ResourceManager from Form1.Language and stores it in the static rm before InitializeComponent
 * builds the controls. The Load handler then uses rm to swap in localized images and label texts
 * and fills the boxes. The username and password are kept in the public statics AuditDBUser and
 * AuditDBPassword, which outlive the form instance. Dragging with the left button moves the
 * window, and a set of helpers applies visibility and enabled changes on the control's own thread.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace ElbeTix
{
    public class AuditConfiguration : Form
    {
        /// <summary>
        /// Drag state: isFirst is true until the first left-button move of a drag records the grab
        /// point. After that, toBlock flips on every move, so only every other event actually moves
        /// the window.
        /// </summary>
        bool isFirst = true;
        bool toBlock = true;
        private Point prevLeftClick;
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        public static bool isSQL = false;

        private AveButton ErrorForm_BT_OK;
        private AveButton buttonCancel;
        private System.Windows.Forms.TextBox DatabaseUser;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label panelSQLConfig_label6;
        private System.Windows.Forms.TextBox DatabasePassword;
        private System.Windows.Forms.TextBox DatabaseServerHost;
        private System.Windows.Forms.TextBox DatabaseName;
        private System.Windows.Forms.Label panelSQLConfig_label3;
        private System.Windows.Forms.Label panelSQLConfig_label4;
        private System.Windows.Forms.Label panelSQLConfig_label5;

        /// <summary>
        /// Cancel clears IsSQLType, and Load sets IsLoad after it fills the fields; both are
        /// static, so they reflect the last instance that ran.
        /// </summary>
        public static bool IsSQLType = false;
        public static bool IsLoad = false;
        /// <summary>
        /// Each delegate matches the signature of one Set helper below, so that helper can post
        /// itself back to the control's thread with the same arguments.
        /// </summary>
        public delegate void ButtonVisibleSet(bool en, AveButton b);
        public delegate void CheckBoxVisibleSet(bool en, AveCheckBox ch);
        public delegate void CombBoxEnableSet(bool en, System.Windows.Forms.ComboBox c);
        public delegate void CombBoxVisibleSet(bool en, System.Windows.Forms.ComboBox c);
        public delegate void LabelSet(bool en, System.Windows.Forms.Label l);
        public delegate void MyDelegate9(bool en);
        public delegate void TextBoxEnableSet(bool en, System.Windows.Forms.TextBox t);
        public delegate void TextBoxVisibleSet(bool en, System.Windows.Forms.TextBox t);
        System.Threading.Thread SQLCopy;
        System.Threading.Thread loadpic;
        /// <summary>
        /// Static, so the entered credentials stay readable after the form is closed; Load fills
        /// them and OK fills them again.
        /// </summary>
        public static string AuditDBUser = "";
        public static string AuditDBPassword = "";
        public static string AuditInstanceName;
        public static string AuditDBinstanceName;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Static and reassigned by every constructor, so all instances share whichever language
        /// was chosen most recently.
        /// </summary>
        public static System.Resources.ResourceManager rm = null;
        CultureInfo culture;
        public static string AuditAliasName;
        private Label label1;
        private Label label2;

        /// <summary>
        /// rm must be set before Load runs, because Load reads every localized image name and label
        /// text through it.
        /// </summary>
        public AuditConfiguration()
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
            BitmapRegion.CreateControlRegion(this, "AdvancedConfiguration");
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

        #region 必選
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditConfiguration));
            this.DatabaseUser = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panelSQLConfig_label6 = new System.Windows.Forms.Label();
            this.DatabasePassword = new System.Windows.Forms.TextBox();
            this.DatabaseServerHost = new System.Windows.Forms.TextBox();
            this.DatabaseName = new System.Windows.Forms.TextBox();
            this.panelSQLConfig_label3 = new System.Windows.Forms.Label();
            this.panelSQLConfig_label4 = new System.Windows.Forms.Label();
            this.panelSQLConfig_label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonCancel = new AveButton();
            this.ErrorForm_BT_OK = new AveButton();
            this.SuspendLayout();
            // 
            // DatabaseUser
            // 
            this.DatabaseUser.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatabaseUser.Location = new System.Drawing.Point(229, 205);
            this.DatabaseUser.Name = "DatabaseUser";
            this.DatabaseUser.Size = new System.Drawing.Size(176, 21);
            this.DatabaseUser.TabIndex = 37;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(25, 212);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(183, 16);
            this.label14.TabIndex = 55;
            this.label14.Text = "Example:Username:";
            // 
            // panelSQLConfig_label6
            // 
            this.panelSQLConfig_label6.BackColor = System.Drawing.Color.Transparent;
            this.panelSQLConfig_label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelSQLConfig_label6.ForeColor = System.Drawing.Color.White;
            this.panelSQLConfig_label6.Location = new System.Drawing.Point(24, 146);
            this.panelSQLConfig_label6.Name = "panelSQLConfig_label6";
            this.panelSQLConfig_label6.Size = new System.Drawing.Size(271, 16);
            this.panelSQLConfig_label6.TabIndex = 53;
            this.panelSQLConfig_label6.Text = "Audit Database:";
            // 
            // DatabasePassword
            // 
            this.DatabasePassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatabasePassword.Location = new System.Drawing.Point(229, 238);
            this.DatabasePassword.Name = "DatabasePassword";
            this.DatabasePassword.PasswordChar = '*';
            this.DatabasePassword.Size = new System.Drawing.Size(176, 21);
            this.DatabasePassword.TabIndex = 39;
            // 
            // DatabaseServerHost
            // 
            this.DatabaseServerHost.Enabled = false;
            this.DatabaseServerHost.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatabaseServerHost.Location = new System.Drawing.Point(229, 171);
            this.DatabaseServerHost.Name = "DatabaseServerHost";
            this.DatabaseServerHost.Size = new System.Drawing.Size(176, 21);
            this.DatabaseServerHost.TabIndex = 33;
            // 
            // DatabaseName
            // 
            this.DatabaseName.Enabled = false;
            this.DatabaseName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DatabaseName.Location = new System.Drawing.Point(229, 270);
            this.DatabaseName.Name = "DatabaseName";
            this.DatabaseName.Size = new System.Drawing.Size(176, 21);
            this.DatabaseName.TabIndex = 40;
            // 
            // panelSQLConfig_label3
            // 
            this.panelSQLConfig_label3.BackColor = System.Drawing.Color.Transparent;
            this.panelSQLConfig_label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelSQLConfig_label3.ForeColor = System.Drawing.Color.White;
            this.panelSQLConfig_label3.Location = new System.Drawing.Point(25, 270);
            this.panelSQLConfig_label3.Name = "panelSQLConfig_label3";
            this.panelSQLConfig_label3.Size = new System.Drawing.Size(126, 16);
            this.panelSQLConfig_label3.TabIndex = 38;
            this.panelSQLConfig_label3.Text = "Audit Database:";
            // 
            // panelSQLConfig_label4
            // 
            this.panelSQLConfig_label4.BackColor = System.Drawing.Color.Transparent;
            this.panelSQLConfig_label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelSQLConfig_label4.ForeColor = System.Drawing.Color.White;
            this.panelSQLConfig_label4.Location = new System.Drawing.Point(25, 238);
            this.panelSQLConfig_label4.Name = "panelSQLConfig_label4";
            this.panelSQLConfig_label4.Size = new System.Drawing.Size(150, 16);
            this.panelSQLConfig_label4.TabIndex = 36;
            this.panelSQLConfig_label4.Text = "Password:";
            // 
            // panelSQLConfig_label5
            // 
            this.panelSQLConfig_label5.BackColor = System.Drawing.Color.Transparent;
            this.panelSQLConfig_label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelSQLConfig_label5.ForeColor = System.Drawing.Color.White;
            this.panelSQLConfig_label5.Location = new System.Drawing.Point(24, 172);
            this.panelSQLConfig_label5.Name = "panelSQLConfig_label5";
            this.panelSQLConfig_label5.Size = new System.Drawing.Size(204, 16);
            this.panelSQLConfig_label5.TabIndex = 34;
            this.panelSQLConfig_label5.Text = "Database Server Host:";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(81, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(275, 16);
            this.label1.TabIndex = 65;
            this.label1.Text = "MS SQL (Audit Service Database)";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(25, 195);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(204, 16);
            this.label2.TabIndex = 66;
            this.label2.Text = "Username:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonCancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonCancel.ButtonText = null;
            this.buttonCancel.CornerRadius = ((byte)(6));
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.GlowColor = System.Drawing.Color.White;
            this.buttonCancel.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonCancel.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonCancel.Location = new System.Drawing.Point(355, 440);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 24);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
            this.ErrorForm_BT_OK.ImageSize = new System.Drawing.Size(90, 26);
            this.ErrorForm_BT_OK.Location = new System.Drawing.Point(119, 440);
            this.ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
            this.ErrorForm_BT_OK.Size = new System.Drawing.Size(83, 24);
            this.ErrorForm_BT_OK.TabIndex = 0;
            this.ErrorForm_BT_OK.TabStop = false;
            this.ErrorForm_BT_OK.Click += new System.EventHandler(this.ErrorForm_BT_OK_Click);
            // 
            // AuditConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(575, 479);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DatabaseUser);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.panelSQLConfig_label6);
            this.Controls.Add(this.DatabasePassword);
            this.Controls.Add(this.DatabaseServerHost);
            this.Controls.Add(this.DatabaseName);
            this.Controls.Add(this.panelSQLConfig_label3);
            this.Controls.Add(this.panelSQLConfig_label4);
            this.Controls.Add(this.panelSQLConfig_label5);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.ErrorForm_BT_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AuditConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AdvancedConfiguration";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ErrorForm_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The keys name manifest resources and texts in the chosen language. culture is left null,
        /// so GetString falls back to the current UI culture. Any failure, such as a missing key or
        /// stream, is swallowed: assignments already made stay, and the rest keep their designer
        /// images and texts.
        /// </summary>
        private void ErrorForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.BackgroundImage = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0095", culture)));
                buttonCancel.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0004", culture)));
                #region SQL界面
                label1.Text = rm.GetString("L0099", culture);
                panelSQLConfig_label6.Text = rm.GetString("L0086", culture);
                panelSQLConfig_label5.Text = rm.GetString("L0082", culture);
                label2.Text = rm.GetString("L0097", culture);
                label14.Text = rm.GetString("L0098", culture);
                panelSQLConfig_label4.Text = rm.GetString("L0084", culture);
                panelSQLConfig_label3.Text = rm.GetString("L0085", culture);
                #endregion
            }
            catch
            { }

            // Host and database name are disabled by InitializeComponent and are enabled only when
            // ServerInstallation supplies an empty value, so just the missing ones can be typed
            // in.
            DatabaseServerHost.Text = ServerInstallation.AuditSQLHostName;
            DatabaseName.Text = ServerInstallation.AuditSQLDataName;
            DatabaseUser.Text = ServerInstallation.AuditSQLDataUser;
            DatabasePassword.Text = ServerInstallation.AuditSQLDataPassword;

            // Copied now so the statics hold the loaded credentials even if the user leaves
            // through Cancel, which does not touch them.
            AuditDBUser = DatabaseUser.Text;
            AuditDBPassword = DatabasePassword.Text;

            if (DatabaseServerHost.Text == "")
            {
                DatabaseServerHost.Enabled = true;

            }
            if (DatabaseName.Text == "")
            {

                DatabaseName.Enabled = true;
            }

            IsLoad = true;
        }

        /// <summary>
        /// Only user and password are copied back; text typed into the host or database name boxes
        /// is not stored by this form.
        /// </summary>
        private void ErrorForm_BT_OK_Click(object sender, EventArgs e)
        {
            AuditDBUser = DatabaseUser.Text;
            AuditDBPassword = DatabasePassword.Text;
            Close();
        }

        /// <summary>
        /// Example: with grab point (10,10) and Location (100,100), a moving event at (15,12) sets
        /// Location to (105,102). e is relative to the form, so afterwards the cursor is back at
        /// the grab point. A move without the left button resets isFirst, so the next drag takes a
        /// new grab point. toBlock is not reset, so its parity carries over between drags.
        /// </summary>
        private void ErrorForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isFirst)
                {
                    this.prevLeftClick = new Point(e.X, e.Y);
                    this.isFirst = false;
                    return;
                }
                else
                {
                    if (!this.toBlock)
                    {
                        Location = new Point(Location.X + e.X - this.prevLeftClick.X, Location.Y + e.Y - this.prevLeftClick.Y);
                    }
                    this.toBlock = !this.toBlock;
                    return;
                }
            }
            this.isFirst = true;
            return;
        }

        void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only the flag is cleared; AuditDBUser and AuditDBPassword keep the values copied in
            // Load.
            IsSQLType = false;
            this.Close();
        }
        /// <summary>
        /// Off the control's thread, the helper posts itself through BeginInvoke with the same
        /// arguments and returns without waiting. On that thread, it sets the value directly. The
        /// helpers below follow the same pattern.
        /// </summary>
        private void SetLabel(bool en, Label l)
        {
            if (l.InvokeRequired)
            {
                LabelSet Sc = new LabelSet(SetLabel);
                l.BeginInvoke(Sc, new object[] { en, l });
            }
            else
            {
                l.Visible = en;
            }
        }
        /// <summary>
        /// Same pattern as SetLabel, applied to a TextBox's Enabled property.
        /// </summary>
        private void SetTextBoxEnable(bool en, TextBox t)
        {
            if (t.InvokeRequired)
            {
                TextBoxEnableSet Sc = new TextBoxEnableSet(SetTextBoxEnable);
                t.BeginInvoke(Sc, new object[] { en, t });
            }
            else
            {
                t.Enabled = en;
            }
        }
        /// <summary>
        /// Same pattern, applied to a TextBox's Visible property.
        /// </summary>
        private void SetTextBoxVisible(bool en, TextBox t)
        {
            if (t.InvokeRequired)
            {
                TextBoxVisibleSet Sc = new TextBoxVisibleSet(SetTextBoxVisible);
                t.BeginInvoke(Sc, new object[] { en, t });
            }
            else
            {
                t.Visible = en;
            }
        }
        /// <summary>
        /// Same pattern, applied to a ComboBox's Enabled property.
        /// </summary>
        private void SetCombBoxEnable(bool en, ComboBox c)
        {
            if (c.InvokeRequired)
            {
                CombBoxEnableSet Sc = new CombBoxEnableSet(SetCombBoxEnable);
                c.BeginInvoke(Sc, new object[] { en, c });
            }
            else
            {
                c.Enabled = en;
            }
        }
        /// <summary>
        /// Same pattern, applied to a ComboBox's Visible property.
        /// </summary>
        private void SetCombBoxVisible(bool en, ComboBox c)
        {
            if (c.InvokeRequired)
            {
                CombBoxVisibleSet Sc = new CombBoxVisibleSet(SetCombBoxVisible);
                c.BeginInvoke(Sc, new object[] { en, c });
            }
            else
            {
                c.Visible = en;
            }
        }
        /// <summary>
        /// Same pattern, applied to an AveButton's Visible property.
        /// </summary>
        private void SetButtonVisible(bool en, AveButton b)
        {
            if (b.InvokeRequired)
            {
                ButtonVisibleSet Sc = new ButtonVisibleSet(SetButtonVisible);
                b.BeginInvoke(Sc, new object[] { en, b });
            }
            else
            {
                b.Visible = en;
            }
        }
        /// <summary>
        /// Same pattern, applied to an AveCheckBox's Visible property.
        /// </summary>
        private void SetCheckBoxVisible(bool en, AveCheckBox ch)
        {
            if (ch.InvokeRequired)
            {
                CheckBoxVisibleSet Sc = new CheckBoxVisibleSet(SetCheckBoxVisible);
                ch.BeginInvoke(Sc, new object[] { en, ch });
            }
            else
            {
                ch.Visible = en;
            }
        }

    }
}
