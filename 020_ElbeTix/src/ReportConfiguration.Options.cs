/*
 * Event handlers for the report configuration form: they switch panels, enable fields and copy or
 * clear the audit database connection fields. The two Usethesamehost handlers mirror the main
 * host, authentication, user and password into the audit fields, or reset them. Static fields,
 * plus ServerInstallation.SameComputer, carry the user's choices to other classes. The folder
 * button fills textBox1 with a data path.
 */
namespace ElbeTix
{
    using System;
    using System.Data.SqlClient;
    using System.Management;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;

    public partial class ReportConfiguration : Form
    {
        /// <summary>
        /// Static, so these flags are shared by every instance of the form and readable from other
        /// classes; IsSPIntegrated is kept in step with the SPIntegrated checkbox.
        /// </summary>
        public static bool isCopySQL = false;
        public static bool IsRCSQL = false;
        public static bool IsSPIntegrated = false;
        public static string DomainInfo = "";

        /// <summary>
        /// Pairs a boolean state with the button it applies to; the other delegates below follow
        /// the same pattern for other control types.
        /// </summary>
        public delegate void ButtonVisibleSet(bool en, AveButton b);

        private void Usethesamehost_CheckedChanged(object sender, EventArgs e)
        {
            // The copy is a one-time snapshot: later edits to the main RCSQLDB fields are not
            // mirrored into the audit fields. Refresh repaints each control at once.
            if(this.Usethesamehost.Checked)
            {
                this.RCSQLDBAuditHost.Text = this.RCSQLDBHost.Text;
                this.RCSQLDBAuditHost.Refresh();

                // Copying the index rather than the text keeps the same choice only if both combo
                // boxes list the same options in the same order.
                this.RCSQLDBAuditAuthentication.SelectedIndex = this.RCSQLDBAuthentication.SelectedIndex;
                this.RCSQLDBAuditAuthentication.Refresh();

                this.RCSQLDBAuditUser.Text = this.RCSQLDBUser.Text;
                this.RCSQLDBAuditUser.Refresh();

                this.RCSQLDBAuditPassword.Text = this.RCSQLDBPassword.Text;
                this.RCSQLDBAuditPassword.Refresh();
            }
            else
            {
                this.RCSQLDBAuditHost.Text = "";
                this.RCSQLDBAuditHost.Refresh();

                // Resetting to index 0 selects the first option and needs the list to hold at
                // least one item, or WinForms throws ArgumentOutOfRangeException.
                this.RCSQLDBAuditAuthentication.SelectedIndex = 0;
                this.RCSQLDBAuditAuthentication.Refresh();

                this.RCSQLDBAuditUser.Text = "";
                this.RCSQLDBAuditUser.Refresh();

                this.RCSQLDBAuditPassword.Text = "";
                this.RCSQLDBAuditPassword.Refresh();
            }

        }

        public delegate void CheckBoxVisibleSet(bool en, AveCheckBox ch);

        public delegate void CombBoxEnableSet(bool en, ComboBox c);

        public delegate void CombBoxVisibleSet(bool en, ComboBox c);

        public delegate void LabelSet(bool en, Label l);

        public delegate void MyDelegate9(bool en);

        private void UseSQLReporting_CheckedChanged(object sender, System.EventArgs e)
        {
            // The whole report configuration panel is shown only while UseSQLReporting is checked.
            ReportConfigurationPanel.Visible = UseSQLReporting.Checked;

            this.FreshBlanks_RCSQLDBAudit();
        }

        private void ReportServiceDB_BuiltIn_CheckedChanged(object sender, EventArgs e)
        {
            // Only the checked transition is handled; the panel swap for an uncheck is left to the
            // other radio button's handler.
            if (this.ReportServiceDB_BuiltIn.Checked)
            {
                this.ReportBuiltInPanel.Visible = true;
                this.ReportSQLPanel.Visible = false;
                this.ReportServiceDB_BuiltIn.Checked = true;
            }
        }

        private void ReportServiceDB_SQL_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ReportServiceDB_SQL.Checked)
            {
                this.ReportBuiltInPanel.Visible = false;
                this.ReportSQLPanel.Visible = true;
                // Unchecking ReportServiceDB_BuiltIn raises its own handler, which does nothing
                // because it acts only when checked.
                this.ReportServiceDB_BuiltIn.Checked = false;
            }
        }

        public delegate void PictureBoxVisibleSet(bool en, PictureBox pb);

        private void panelSetupPath_BT_Change_Click(object sender, System.EventArgs e)
        {
            // Cancelling the dialog leaves textBox1 unchanged.
            if (this.folderBrowserDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (folderBrowserDialog1.SelectedPath != "")
            {
                // A drive root such as "D:\" is 3 characters and already ends in a backslash, so a
                // default subfolder is appended: "D:\" becomes
                // "D:\Ralmeno\NorreZo5\Manager\ZeusReportDB\data".
                if (folderBrowserDialog1.SelectedPath.Length > 3)
                {
                    // A longer path such as "D:\Data" is used exactly as chosen, with no subfolder
                    // added.
                    textBox1.Text = folderBrowserDialog1.SelectedPath;
                }
                else
                {
                    textBox1.Text = folderBrowserDialog1.SelectedPath + "Ralmeno\\NorreZo5\\Manager\\ZeusReportDB\\data";
                }
            }
        }

        public delegate void TextBoxEnableSet(bool en, TextBox t);

        public delegate void TextBoxVisibleSet(bool en, TextBox t);

        /// <summary>
        /// Same copy-or-clear behaviour as Usethesamehost_CheckedChanged; either can serve as the
        /// checkbox's handler.
        /// </summary>
        private void Usethesamehost_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.Usethesamehost.Checked)
            {
                this.RCSQLDBAuditHost.Text = this.RCSQLDBHost.Text;
                this.RCSQLDBAuditHost.Refresh();

                this.RCSQLDBAuditAuthentication.SelectedIndex = this.RCSQLDBAuthentication.SelectedIndex;
                this.RCSQLDBAuditAuthentication.Refresh();

                this.RCSQLDBAuditUser.Text = this.RCSQLDBUser.Text;
                this.RCSQLDBAuditUser.Refresh();

                this.RCSQLDBAuditPassword.Text = this.RCSQLDBPassword.Text;
                this.RCSQLDBAuditPassword.Refresh();
            }
            else
            {
                this.RCSQLDBAuditHost.Text = "";
                this.RCSQLDBAuditHost.Refresh();

                this.RCSQLDBAuditAuthentication.SelectedIndex = 0;
                this.RCSQLDBAuditAuthentication.Refresh();

                this.RCSQLDBAuditUser.Text = "";
                this.RCSQLDBAuditUser.Refresh();

                this.RCSQLDBAuditPassword.Text = "";
                this.RCSQLDBAuditPassword.Refresh();
            }
        }

        private void SPIntegrated_CheckedChanged(object sender, EventArgs e)
        {
            // The DL URL, user and password fields can be edited only while SPIntegrated is
            // checked; their contents are kept when disabled.
            this.DLURL.Enabled = this.SPIntegrated.Checked;
            this.DLUser.Enabled = this.SPIntegrated.Checked;
            this.DLPassword.Enabled = this.SPIntegrated.Checked;
            IsSPIntegrated = this.SPIntegrated.Checked;
        }

        private void cb_SameCom_CheckedChanged(object sender, EventArgs e)
        {
            this.FreshBlanks_RCSQLDBAudit();
            // Audit fields are refreshed first, then the choice is published to
            // ServerInstallation's static SameComputer for use outside this form.
            ServerInstallation.SameComputer = this.cb_SameCom.Checked;
        }
    }
}
