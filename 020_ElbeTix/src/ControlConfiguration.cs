/*
 * A borderless dialog that shows the control service database connection stored in
 * ServerInstallation. The user can change the user name and password, while the host and database
 * name fields stay disabled. The constructor picks a language resource set, and the load handler
 * fills in localized texts and images and then the fields. The OK and Cancel handlers put their
 * results in static fields before closing, so the results outlive the form instance. The form has
 * no title bar, so its own mouse-move handler does the dragging.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Cryptography;
namespace ElbeTix
{
	public class ControlConfiguration : Form
	{
		private Point prevLeftClick;
		private AveButton ErrorForm_BT_OK;
		private AveButton buttonCancel;
		private TextBox DatabaseUser;
		private Label label14;
		private Label panelSQLConfig_label6;
		private TextBox DatabasePassword;
		private TextBox DatabaseServerHost;
		private TextBox DatabaseName;
		private Label panelSQLConfig_label3;
		private Label panelSQLConfig_label4;
		private Label panelSQLConfig_label5;
		public static bool isSQL = false;
		/// <summary>
		/// Cancel clears this; nothing in this form sets it.
		/// </summary>
		public static bool IsSQLType = false;
		/// <summary>
		/// Becomes true once the load handler has filled the fields.
		/// </summary>
		public static bool IsLoad = false;
		public static string JobInstanceName;
		public static string AuditDBinstanceName;
		/// <summary>
		/// The load handler copies the stored user and password here, and OK overwrites them with
		/// the edited text; Cancel leaves the loaded values.
		/// </summary>
		public static string ControlDBUser = "";
		public static string ControlDBPassword = "";
		public static string JobAliasName;
		private System.ComponentModel.Container components;
		private Label label1;
		private Label label2;
		/// <summary>
		/// Drag state for the mouse-move handler: isFirst means the next left-button move records
		/// the anchor point, and toBlock makes the form skip every other move.
		/// </summary>
		private bool isFirst = true;
		private bool toBlock = true;
		private Assembly assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// Never assigned, so it stays null and ResourceManager.GetString falls back to the current
        /// UI culture.
        /// </summary>
        private CultureInfo culture;
        /// <summary>
        /// Static, so each new instance replaces the manager for every instance.
        /// </summary>
        public static ResourceManager rm = null;
		/// <summary>
		/// Any Form1.Language other than exactly "Japanese" selects the English resource set.
		/// </summary>
		public ControlConfiguration()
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
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ControlConfiguration));
			this.DatabaseUser = new TextBox();
			this.label14 = new Label();
			this.panelSQLConfig_label6 = new Label();
			this.DatabasePassword = new TextBox();
			this.DatabaseServerHost = new TextBox();
			this.DatabaseName = new TextBox();
			this.panelSQLConfig_label3 = new Label();
			this.panelSQLConfig_label4 = new Label();
			this.panelSQLConfig_label5 = new Label();
			this.label1 = new Label();
			this.label2 = new Label();
			this.buttonCancel = new AveButton();
			this.ErrorForm_BT_OK = new AveButton();
			this.SuspendLayout();
			DatabaseUser.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			DatabaseUser.Location = new Point(229, 205);
			DatabaseUser.Name = "DatabaseUser";
			DatabaseUser.Size = new Size(176, 21);
			DatabaseUser.TabIndex = 37;
			label14.BackColor = Color.Transparent;
			label14.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label14.ForeColor = Color.White;
			label14.Location = new Point(25, 212);
			label14.Name = "label14";
			label14.Size = new Size(183, 16);
			label14.TabIndex = 55;
			label14.Text = "Example:Username:";
			panelSQLConfig_label6.BackColor = Color.Transparent;
			panelSQLConfig_label6.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			panelSQLConfig_label6.ForeColor = Color.White;
			panelSQLConfig_label6.Location = new Point(24, 146);
			panelSQLConfig_label6.Name = "panelSQLConfig_label6";
			panelSQLConfig_label6.Size = new Size(271, 16);
			panelSQLConfig_label6.TabIndex = 53;
			panelSQLConfig_label6.Text = "Configuration Database:";
			DatabasePassword.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			DatabasePassword.Location = new Point(229, 238);
			DatabasePassword.Name = "DatabasePassword";
			DatabasePassword.PasswordChar = '*';
			DatabasePassword.Size = new Size(176, 21);
			DatabasePassword.TabIndex = 39;
			DatabaseServerHost.Enabled = false;
			DatabaseServerHost.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			DatabaseServerHost.Location = new Point(229, 171);
			DatabaseServerHost.Name = "DatabaseServerHost";
			DatabaseServerHost.Size = new Size(176, 21);
			DatabaseServerHost.TabIndex = 33;
			DatabaseName.Enabled = false;
			DatabaseName.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			DatabaseName.Location = new Point(229, 270);
			DatabaseName.Name = "DatabaseName";
			DatabaseName.Size = new Size(176, 21);
			DatabaseName.TabIndex = 40;
			panelSQLConfig_label3.BackColor = Color.Transparent;
			panelSQLConfig_label3.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			panelSQLConfig_label3.ForeColor = Color.White;
			panelSQLConfig_label3.Location = new Point(25, 270);
			panelSQLConfig_label3.Name = "panelSQLConfig_label3";
			panelSQLConfig_label3.Size = new Size(126, 16);
			panelSQLConfig_label3.TabIndex = 38;
			panelSQLConfig_label3.Text = "Database:";
			panelSQLConfig_label4.BackColor = Color.Transparent;
			panelSQLConfig_label4.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			panelSQLConfig_label4.ForeColor = Color.White;
			panelSQLConfig_label4.Location = new Point(25, 238);
			panelSQLConfig_label4.Name = "panelSQLConfig_label4";
			panelSQLConfig_label4.Size = new Size(150, 16);
			panelSQLConfig_label4.TabIndex = 36;
			panelSQLConfig_label4.Text = "Password:";
			panelSQLConfig_label5.BackColor = Color.Transparent;
			panelSQLConfig_label5.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			panelSQLConfig_label5.ForeColor = Color.White;
			panelSQLConfig_label5.Location = new Point(24, 172);
			panelSQLConfig_label5.Name = "panelSQLConfig_label5";
			panelSQLConfig_label5.Size = new Size(204, 16);
			panelSQLConfig_label5.TabIndex = 34;
			panelSQLConfig_label5.Text = "Database Server Host:";
			label1.BackColor = Color.Transparent;
			label1.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label1.ForeColor = Color.White;
			label1.Location = new Point(81, 78);
			label1.Name = "label1";
			label1.Size = new Size(275, 16);
			label1.TabIndex = 65;
			label1.Text = "MS SQL (Control Service Database)";
			label2.BackColor = Color.Transparent;
			label2.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label2.ForeColor = Color.White;
			label2.Location = new Point(25, 195);
			label2.Name = "label2";
			label2.Size = new Size(204, 16);
			label2.TabIndex = 66;
			label2.Text = "Username:";
			buttonCancel.BackColor = Color.Transparent;
			buttonCancel.BaseColor = Color.FromArgb(119, 161, 228);
			buttonCancel.ButtonColor = Color.FromArgb(119, 161, 228);
			buttonCancel.ButtonText = null;
			buttonCancel.CornerRadius = 6;
			buttonCancel.Cursor = Cursors.Hand;
			buttonCancel.GlowColor = Color.White;
			buttonCancel.HighlightColor = Color.Transparent;
			buttonCancel.Image = (Image)componentResourceManager.GetObject("buttonCancel.Image");
			buttonCancel.ImageAlign = ContentAlignment.MiddleCenter;
			buttonCancel.ImageSize = new Size(90, 26);
			buttonCancel.Location = new Point(355, 440);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(83, 24);
			buttonCancel.TabIndex = 8;
			buttonCancel.TabStop = false;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			ErrorForm_BT_OK.BackColor = Color.Transparent;
			ErrorForm_BT_OK.BaseColor = Color.FromArgb(119, 161, 228);
			ErrorForm_BT_OK.ButtonColor = Color.FromArgb(119, 161, 228);
			ErrorForm_BT_OK.ButtonText = "";
			ErrorForm_BT_OK.CornerRadius = 5;
			ErrorForm_BT_OK.Cursor = Cursors.Hand;
			ErrorForm_BT_OK.GlowColor = Color.White;
			ErrorForm_BT_OK.HighlightColor = Color.Transparent;
			ErrorForm_BT_OK.Image = (Image)componentResourceManager.GetObject("ErrorForm_BT_OK.Image");
			ErrorForm_BT_OK.ImageAlign = ContentAlignment.MiddleCenter;
			ErrorForm_BT_OK.ImageSize = new Size(90, 26);
			ErrorForm_BT_OK.Location = new Point(119, 440);
			ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
			ErrorForm_BT_OK.Size = new Size(83, 24);
			ErrorForm_BT_OK.TabIndex = 0;
			ErrorForm_BT_OK.TabStop = false;
			ErrorForm_BT_OK.Click += new EventHandler(ErrorForm_BT_OK_Click);
			base.AutoScaleMode = AutoScaleMode.None;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackgroundImage = (Image)componentResourceManager.GetObject("$this.BackgroundImage");
			base.ClientSize = new Size(575, 479);
			base.Controls.Add(label2);
			base.Controls.Add(label1);
			base.Controls.Add(DatabaseUser);
			base.Controls.Add(label14);
			base.Controls.Add(panelSQLConfig_label6);
			base.Controls.Add(DatabasePassword);
			base.Controls.Add(DatabaseServerHost);
			base.Controls.Add(DatabaseName);
			base.Controls.Add(panelSQLConfig_label3);
			base.Controls.Add(panelSQLConfig_label4);
			base.Controls.Add(panelSQLConfig_label5);
			base.Controls.Add(buttonCancel);
			base.Controls.Add(ErrorForm_BT_OK);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "ControlConfiguration";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "AdvancedConfiguration";
			base.Load += new EventHandler(ErrorForm_Load);
			base.MouseMove += new MouseEventHandler(ErrorForm_MouseMove);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void ErrorForm_Load(object sender, EventArgs e)
		{
			// All lookups share one try block, so the first failing resource name or stream leaves
			// that item and every later label with its designer text, and the catch lets the
			// fields below still be filled. Example: if the button image fails, the background is
			// already replaced but all seven labels keep their defaults.
			try
			{
				this.BackgroundImage = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0095", culture)));
                this.buttonCancel.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0004", culture)));
				this.label1.Text = rm.GetString("L0096", culture);
                this.panelSQLConfig_label6.Text = rm.GetString("L0081", culture);
                this.panelSQLConfig_label5.Text = rm.GetString("L0082", culture);
                this.label2.Text = rm.GetString("L0097", culture);
                this.label14.Text = rm.GetString("L0098", culture);
                this.panelSQLConfig_label4.Text = rm.GetString("L0084", culture);
                this.panelSQLConfig_label3.Text = rm.GetString("L0085", culture);
			}
			catch
			{
			}
			// The user and password are copied to the statics right away, so closing through
			// Cancel still leaves the stored values there.
			this.DatabaseServerHost.Text = ServerInstallation.ControlSQLHostName;
			this.DatabaseName.Text = ServerInstallation.ControlSQLDataName;
			this.DatabaseUser.Text = ServerInstallation.ControlSQLDataUser;
			this.DatabasePassword.Text = ServerInstallation.ControlSQLDataPassword;
			ControlConfiguration.ControlDBUser = this.DatabaseUser.Text;
			ControlConfiguration.ControlDBPassword = this.DatabasePassword.Text;
			ControlConfiguration.IsLoad = true;
		}
		/// <summary>
		/// Takes the edited values as they are, even if empty, with no check before closing.
		/// </summary>
		private void ErrorForm_BT_OK_Click(object sender, EventArgs e)
		{
			ControlConfiguration.ControlDBUser = this.DatabaseUser.Text;
			ControlConfiguration.ControlDBPassword = this.DatabasePassword.Text;
			this.Close();
		}
		/// <summary>
		/// Moves the form by the pointer's offset from the anchor recorded on the first left-button
		/// move. Example: anchor (10,10) and pointer now at (15,12) inside the form, so the form
		/// shifts 5 right and 2 down and the pointer is back at (10,10) relative to it. Releasing
		/// the button resets isFirst but not toBlock.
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
			// Alternates, so only every second move event shifts the form; in the first drag the
			// move right after the anchor is skipped because toBlock starts true.
			this.toBlock = !this.toBlock;
		}
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			ControlConfiguration.IsSQLType = false;
			this.Close();
		}
		/// <summary>
		/// Each delegate matches one setter below, so BeginInvoke can call that setter again on the
		/// control's own thread.
		/// </summary>
		public delegate void LabelSet(bool en, Label l);
		public delegate void TextBoxEnableSet(bool en, TextBox t);
		public delegate void TextBoxVisibleSet(bool en, TextBox t);
		public delegate void CombBoxEnableSet(bool en, ComboBox c);
		public delegate void CombBoxVisibleSet(bool en, ComboBox c);
		public delegate void ButtonVisibleSet(bool en, AveButton b);
		public delegate void CheckBoxVisibleSet(bool en, AveCheckBox ch);
		public delegate void MyDelegate9(bool en);
		/// <summary>
		/// Called from a thread other than the control's creator, BeginInvoke queues this same call
		/// on the UI thread and returns at once without waiting; on the UI thread the property is
		/// set directly. The other setters follow the same pattern.
		/// </summary>
		private void SetLabel(bool en, Label l)
		{
			if (l.InvokeRequired)
			{
				l.BeginInvoke(new ControlConfiguration.LabelSet(this.SetLabel), new object[]
				{
					en,
					l
				});
				return;
			}
			l.Visible = en;
		}
		private void SetTextBoxEnable(bool en, TextBox t)
		{
			if (t.InvokeRequired)
			{
				t.BeginInvoke(new ControlConfiguration.TextBoxEnableSet(this.SetTextBoxEnable), new object[]
				{
					en,
					t
				});
				return;
			}
			t.Enabled = en;
		}
		private void SetTextBoxVisible(bool en, TextBox t)
		{
			if (t.InvokeRequired)
			{
				t.BeginInvoke(new ControlConfiguration.TextBoxVisibleSet(this.SetTextBoxVisible), new object[]
				{
					en,
					t
				});
				return;
			}
			t.Visible = en;
		}
		private void SetCombBoxEnable(bool en, ComboBox c)
		{
			if (c.InvokeRequired)
			{
				c.BeginInvoke(new ControlConfiguration.CombBoxEnableSet(this.SetCombBoxEnable), new object[]
				{
					en,
					c
				});
				return;
			}
			c.Enabled = en;
		}
		private void SetCombBoxVisible(bool en, ComboBox c)
		{
			if (c.InvokeRequired)
			{
				c.BeginInvoke(new ControlConfiguration.CombBoxVisibleSet(this.SetCombBoxVisible), new object[]
				{
					en,
					c
				});
				return;
			}
			c.Visible = en;
		}
		private void SetButtonVisible(bool en, AveButton b)
		{
			if (b.InvokeRequired)
			{
				b.BeginInvoke(new ControlConfiguration.ButtonVisibleSet(this.SetButtonVisible), new object[]
				{
					en,
					b
				});
				return;
			}
			b.Visible = en;
		}
		private void SetCheckBoxVisible(bool en, AveCheckBox ch)
		{
			if (ch.InvokeRequired)
			{
				ch.BeginInvoke(new ControlConfiguration.CheckBoxVisibleSet(this.SetCheckBoxVisible), new object[]
				{
					en,
					ch
				});
				return;
			}
			ch.Visible = en;
		}
	}
}
