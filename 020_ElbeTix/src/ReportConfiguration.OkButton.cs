/*
 * Validates the report service settings entered on this form, tests the chosen SQL Server
 * databases, and rewrites the job and report-database properties files to match. It also records
 * the chosen report database type in the shared parameter document and then closes the form.
 * Everything runs in one click handler from top to bottom. A failed check or write shows an
 * ErrorForm or logs the error, then returns early, so the form stays open for correction. State is
 * shared through ServerInstallation static fields (IsReportDB, JobService, SameComputer, the
 * logger and culture) and through form fields such as JobRCUser, JobDBinstanceName and
 * AuditDBinstanceName. Each properties file is edited by reading all its lines into a list,
 * changing matching keys, and then overwriting the whole file.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Management;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using ChangeDatabaseLocation;

namespace ElbeTix
{
    /// <summary>
    /// Report service configuration form.
    /// </summary>
    public partial class ReportConfiguration : System.Windows.Forms.Form
    {/// <summary>
        /// OK Button Click Event Function
        /// </summary>
        private void ErrorForm_BT_OK_Click(object sender, System.EventArgs e)
        {
            // The reporting URL and credential checks run before any file is read or written, so a
            // blank required field stops the handler with nothing changed on disk. They apply only
            // when the SQL report database option is checked and UseSQLReporting is both enabled
            // and checked. With the built-in option, or with reporting off, these fields are not
            // required.
            if (this.ReportServiceDB_SQL.Checked)
            {
                if (UseSQLReporting.Enabled && UseSQLReporting.Checked)
                {
                    // With SPIntegrated checked, the DL URL, user and password boxes are checked
                    // in that order. The first one that is enabled but empty is reported, and the
                    // later ones are not examined on that click. A disabled box is skipped even
                    // when it is empty, so controls switched off elsewhere on the form never block
                    // OK.
                    if (this.SPIntegrated.Checked)
                    {
                        if (this.DLURL.Enabled && this.DLURL.Text == "")
                        {
                            // Every validation failure in this handler follows the same pattern. A
                            // new modal ErrorForm shows the localized message looked up from the
                            // resource manager with the current culture, focus moves to the
                            // offending control, and the method returns. Because this.Close() is
                            // the last statement of the handler, returning here keeps the
                            // configuration dialog open.
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0127", culture);
                            error.ShowDialog();
                            this.DLURL.Focus();
                            return;
                        }
                        if (this.DLUser.Enabled && this.DLUser.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0128", culture);
                            error.ShowDialog();
                            this.DLUser.Focus();
                            return;
                        }
                        if (this.DLPassword.Enabled && this.DLPassword.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0129", culture);
                            error.ShowDialog();
                            this.DLPassword.Focus();
                            return;
                        }
                    }
                    // The RC URL, user and password checks run whether or not SPIntegrated is
                    // checked, but only after the DL checks above have passed. As above, each box
                    // is checked only while it is enabled. The first empty one found is reported
                    // with its own resource message and gets focus.
                    if (this.RCSQLURL.Enabled && this.RCSQLURL.Text == "")
                    {
                        ErrorForm error = new ErrorForm();
                        error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0130", culture);
                        error.ShowDialog();
                        this.RCSQLURL.Focus();
                        return;
                    }
                    if (this.RCURLUser.Enabled && this.RCURLUser.Text == "")
                    {
                        ErrorForm error = new ErrorForm();
                        error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0131", culture);
                        error.ShowDialog();
                        this.RCURLUser.Focus();
                        return;
                    }
                    if (this.RCURLPassword.Enabled && this.RCURLPassword.Text == "")
                    {
                        ErrorForm error = new ErrorForm();
                        error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0132", culture);
                        error.ShowDialog();
                        this.RCURLPassword.Focus();
                        return;
                    }
                }
            }

            // The entire configuration block is skipped when IsReportDB already holds "2", the
            // value this handler writes below when the built-in option is chosen. In that state OK
            // only closes the form: no files are touched and no reports are published. Any other
            // value, including "0" and "1", enters the block.
            if (ServerInstallation.IsReportDB!="2")
            {
                // These form fields are copied from the text boxes before any of the database
                // checks below. They therefore hold the typed values even when a later check
                // returns early and leaves the form open. The copy happens whichever report
                // database option is selected, and whether or not the boxes are enabled.
                JobRCUser = this.RCSQLDBUser.Text;
                JobRCPassword = this.RCSQLDBPassword.Text;
                AuditRCUser = this.RCSQLDBAuditUser.Text;
                AuditRCPassword = this.RCSQLDBAuditPassword.Text;
                RCUrl = this.RCSQLURL.Text;
                RCUrlUser = this.RCURLUser.Text;
                RCUrlPassword = this.RCURLPassword.Text;
                DLUrl = this.DLURL.Text;
                DLUrlUser = this.DLUser.Text;
                DLUrlPassword = this.DLPassword.Text;
                JobRCHostName = this.RCSQLDBHost.Text;
                JobRCDataName = this.RCSQLDBName.Text;
                AuditRCHostName = this.RCSQLDBAuditHost.Text;
                AuditRCDataName = this.RCSQLDBAuditName.Text;

                // The full setup path needs JobService "1" and IsReportDB "0". The else-if further
                // down covers IsReportDB "1" with the SQL option checked, and only refreshes the
                // SameHost key there. Every other combination skips straight to report publishing
                // and to saving the ReportDB attribute.
                if (ServerInstallation.JobService == "1" && ServerInstallation.IsReportDB=="0")
                {

                    // When the SQL option is checked, the handler validates the job fields
                    // (RCSQLDB*) and the audit fields (RCSQLDBAudit*). It then tests both
                    // connections, writes them into the job properties file, and runs the two
                    // connect scripts. The else branch near the end configures the built-in
                    // database instead and never contacts SQL Server.
                    if (this.ReportServiceDB_SQL.Checked)
                    {
                        if (this.RCSQLDBHost.Enabled)
                        {
                            // The host checks apply only while the job host box is enabled. When
                            // it is disabled, the job side is also skipped by the connection test,
                            // the property rewrite and the connect script, because each of those
                            // is guarded by the same Enabled flag.
                            if (this.RCSQLDBHost.Text == "")
                            {
                                ErrorForm error = new ErrorForm();
                                error.ErrorForm_LB_ErrorMessage.Text = "Database Server Host is empty";
                                error.ShowDialog();
                                this.RCSQLDBHost.Focus();
                                return;
                            }
                            else
                            {
                                if (this.RCSQLDBHost.Text.IndexOf("127.0.0.1") != -1 || this.RCSQLDBHost.Text.IndexOf("localhost") != -1)
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0094", culture);
                                    error.ShowDialog();
                                    this.RCSQLDBHost.Focus();
                                    return;
                                }
                            }
                        }
                        // The user, password and database name checks each apply only to an
                        // enabled box. This guarantees that an enabled user box is never empty by
                        // the time the Windows-authentication test below runs. That is why its
                        // else-if on a non-empty user text covers every enabled case.
                        if (this.RCSQLDBUser.Enabled && this.RCSQLDBUser.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database User is empty";
                            error.ShowDialog();
                            this.RCSQLDBUser.Focus();
                            return;
                        }
                        if (this.RCSQLDBPassword.Enabled && this.RCSQLDBPassword.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database Password is empty";
                            error.ShowDialog();
                            this.RCSQLDBPassword.Focus();
                            return;
                        }
                        if (this.RCSQLDBName.Enabled && this.RCSQLDBName.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database is empty";
                            error.ShowDialog();
                            this.RCSQLDBName.Focus();
                            return;
                        }
                        // The audit host follows the same empty and loopback rules as the job
                        // host, including the L0094 message for loopback text. The audit checks
                        // run only after every job-side check has passed.
                        if (this.RCSQLDBAuditHost.Enabled)
                        {
                            if (this.RCSQLDBAuditHost.Text == "")
                            {
                                ErrorForm error = new ErrorForm();
                                error.ErrorForm_LB_ErrorMessage.Text = "Database Server Host is empty";
                                error.ShowDialog();
                                this.RCSQLDBAuditHost.Focus();
                                return;
                            }
                            else
                            {
                                if (this.RCSQLDBAuditHost.Text.IndexOf("127.0.0.1") != -1 || this.RCSQLDBAuditHost.Text.IndexOf("localhost") != -1)
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0094", culture);
                                    error.ShowDialog();
                                    this.RCSQLDBAuditHost.Focus();
                                    return;
                                }
                            }
                        }
                        // The audit user, password and database name checks mirror the job-side
                        // checks. They use the same literal English messages rather than resource
                        // strings, so the job and audit failures are told apart only by which box
                        // receives focus.
                        if (this.RCSQLDBAuditUser.Enabled && this.RCSQLDBAuditUser.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database User is empty";
                            error.ShowDialog();
                            this.RCSQLDBAuditUser.Focus();
                            return;
                        }
                        if (this.RCSQLDBAuditPassword.Enabled && this.RCSQLDBAuditPassword.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database Password is empty";
                            error.ShowDialog();
                            this.RCSQLDBAuditPassword.Focus();
                            return;
                        }
                        if (this.RCSQLDBAuditName.Enabled && this.RCSQLDBAuditName.Text == "")
                        {
                            ErrorForm error = new ErrorForm();
                            error.ErrorForm_LB_ErrorMessage.Text = "Database is empty";
                            error.ShowDialog();
                            this.RCSQLDBAuditName.Focus();
                            return;
                        }
                        // The live connection test for the job database runs inside a try block.
                        // The two catch clauses below decide what happens when SQL access throws.
                        // A plain false result from SQLcheck is handled inside the try by
                        // returning.
                        if (this.RCSQLDBHost.Enabled)
                        {
                            try
                            {
                                // The authentication combo's SelectedIndex is compared with the
                                // integer value of SQLAuthenticationMode.Windows. Any other index
                                // is treated as SQL Server authentication by the final else
                                // branch, which passes the user and password text directly.
                                if (this.RCSQLDBAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                {

                                    // A disabled user box under Windows authentication selects the
                                    // SQLcheck and GetSQLAliasName overloads that take no account
                                    // details at all. Only the host, database name and logger are
                                    // passed.
                                    if (!this.RCSQLDBUser.Enabled)
                                    {
                                        // A port is stripped from the host before testing. For
                                        // "dbhost:1500\INST", the text before ':' ("dbhost") is
                                        // joined to the text after '\' ("INST"), giving
                                        // "dbhost\INST". For "dbhost:1500", the result is
                                        // "dbhost". Text without ':' is passed unchanged.
                                        string host = this.RCSQLDBHost.Text.ToString();
                                        if (this.RCSQLDBHost.Text.IndexOf(":") != -1)
                                        {
                                            if (this.RCSQLDBHost.Text.IndexOf("\\") != -1)
                                            {
                                                host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":"));
                                            }
                                        }
                                        // With UsealiasnameDB checked, the alias resolved for the
                                        // host is stored in JobDBinstanceName. The JdbcUrl rewrite
                                        // below builds the job connection URL from this value
                                        // instead of from the host box, so this lookup must run
                                        // before the properties file is edited.
                                        if (this.UsealiasnameDB.Checked)
                                        {
                                            JobDBinstanceName = AveSQL.GetSQLAliasName(host, ServerInstallation.mylog);
                                        }
                                        // The two status pictures are toggled so that exactly one
                                        // of them is visible. On failure, focus moves to the
                                        // database name box and the handler returns before any
                                        // properties file is rewritten.
                                        if (AveSQL.SQLcheck(host, this.RCSQLDBName.Text, ServerInstallation.mylog))
                                        {
                                            this.panelSQLConfig_Pic_NorreZoRight.Visible = true;
                                            this.panelSQLConfig_Pic_NorreZoWrong.Visible = false;
                                        }
                                        else
                                        {
                                            this.panelSQLConfig_Pic_NorreZoRight.Visible = false;
                                            this.panelSQLConfig_Pic_NorreZoWrong.Visible = true;
                                            this.RCSQLDBName.Focus();
                                            return;
                                        }
                                    }
                                    else if (this.RCSQLDBUser.Enabled && this.RCSQLDBUser.Text != "")
                                    {
                                        // An account without a backslash is rejected with the
                                        // localized L0126 message before the text is split. This
                                        // keeps account[1] below within range.
                                        if (this.RCSQLDBUser.Text.ToString().IndexOf('\\') < 0)
                                        {
                                            ErrorForm error1 = new ErrorForm();
                                            error1.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0126", culture);
                                            error1.ShowDialog();
                                            this.RCSQLDBUser.Focus();
                                            return;
                                        }

                                        // Split on '\' separates the domain from the user. For
                                        // "DOM\svc", domain is "DOM" and username is "svc". For
                                        // "A\B\C", domain is "A", username is "B", and the third
                                        // part is ignored.
                                        string[] account = this.RCSQLDBUser.Text.ToString().Split('\\');
                                        string username = account[1];
                                        string domain = account[0];
                                        string password = this.RCSQLDBPassword.Text.ToString();

                                        string host = this.RCSQLDBHost.Text.ToString();
                                        if (this.RCSQLDBHost.Text.IndexOf(":") != -1)
                                        {
                                            if (this.RCSQLDBHost.Text.IndexOf("\\") != -1)
                                            {
                                                host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":"));
                                            }
                                        }
                                        if (this.UsealiasnameDB.Checked)
                                        {
                                            // The alias overload with credentials takes domain
                                            // before username, while the SQLcheck call below takes
                                            // username before domain. The argument order differs
                                            // between the two calls.
                                            JobDBinstanceName = AveSQL.GetSQLAliasName(host, domain, username, password, ServerInstallation.mylog);
                                        }
                                        if (AveSQL.SQLcheck(host, this.RCSQLDBName.Text, username, domain, password, ServerInstallation.mylog))
                                        {
                                            this.panelSQLConfig_Pic_NorreZoRight.Visible = true;
                                            this.panelSQLConfig_Pic_NorreZoWrong.Visible = false;
                                        }
                                        else
                                        {
                                            this.panelSQLConfig_Pic_NorreZoRight.Visible = false;
                                            this.panelSQLConfig_Pic_NorreZoWrong.Visible = true;
                                            this.RCSQLDBName.Focus();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // SQL Server authentication uses the same port-stripping rule
                                    // for the host. The raw user and password box texts are passed
                                    // to both the alias lookup and SQLcheck, with no domain split.
                                    string host = this.RCSQLDBHost.Text.ToString();
                                    if (this.RCSQLDBHost.Text.IndexOf(":") != -1)
                                    {
                                        if (this.RCSQLDBHost.Text.IndexOf("\\") != -1)
                                        {
                                            host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1);
                                        }
                                        else
                                        {
                                            host = this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf(":"));
                                        }
                                    }
                                    if (this.UsealiasnameDB.Checked)
                                    {
                                        JobDBinstanceName = AveSQL.GetSQLAliasName(host, this.RCSQLDBUser.Text, this.RCSQLDBPassword.Text, ServerInstallation.mylog);
                                    }
                                    if (AveSQL.SQLcheck(host, this.RCSQLDBName.Text, this.RCSQLDBUser.Text, this.RCSQLDBPassword.Text, ServerInstallation.mylog))
                                    {
                                        this.panelSQLConfig_Pic_NorreZoRight.Visible = true;
                                        this.panelSQLConfig_Pic_NorreZoWrong.Visible = false;
                                    }
                                    else
                                    {
                                        this.panelSQLConfig_Pic_NorreZoRight.Visible = false;
                                        this.panelSQLConfig_Pic_NorreZoWrong.Visible = true;
                                        this.RCSQLDBName.Focus();
                                        return;
                                    }
                                }
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), ex);
                                this.panelSQLConfig_Pic_NorreZoRight.Visible = false;
                                this.panelSQLConfig_Pic_NorreZoWrong.Visible = true;
                                try
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = ex.Message;
                                    error.ShowDialog();
                                }
                                catch { }
                            }
                            catch (Exception ex)
                            {
                                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), ex);
                                this.panelSQLConfig_Pic_NorreZoRight.Visible = false;
                                this.panelSQLConfig_Pic_NorreZoWrong.Visible = true;
                                try
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = ex.Message;
                                    error.ShowDialog();
                                }
                                catch { }
                            }
                        }
                        // The audit database test mirrors the job test. It uses the audit host,
                        // name, user, password and authentication boxes and the
                        // UsealiasnameDBAudit checkbox, and it writes to the separate AuditorRight
                        // and AuditorWrong pictures. A resolved alias goes into
                        // AuditDBinstanceName for the WarehouseDB JdbcUrl.
                        if (this.RCSQLDBAuditHost.Enabled)
                        {
                            try
                            {
                                if (this.RCSQLDBAuditAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                {
                                    // A disabled audit user box selects the overloads that take
                                    // only the host and database. The audit host gets the same ':'
                                    // and '\' stripping as the job host, for example
                                    // "whhost:1500\INST" becomes "whhost\INST".
                                    if (!this.RCSQLDBAuditUser.Enabled)
                                    {
                                        string host = this.RCSQLDBAuditHost.Text.ToString();
                                        if (this.RCSQLDBAuditHost.Text.IndexOf(":") != -1)
                                        {
                                            if (this.RCSQLDBAuditHost.Text.IndexOf("\\") != -1)
                                            {
                                                host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":"));
                                            }
                                        }
                                        if (this.UsealiasnameDBAudit.Checked)
                                        {
                                            AuditDBinstanceName = AveSQL.GetSQLAliasName(host, ServerInstallation.mylog);
                                        }
                                        // A false result shows the audit failure picture, moves
                                        // focus to the audit database name box, and returns before
                                        // the properties file is touched. At this point the job
                                        // test has already passed or was skipped.
                                        if (AveSQL.SQLcheck(host, this.RCSQLDBAuditName.Text, ServerInstallation.mylog))
                                        {
                                            this.panelSQLConfig_Pic_AuditorRight.Visible = true;
                                            this.panelSQLConfig_Pic_AuditorWrong.Visible = false;
                                        }
                                        else
                                        {
                                            this.panelSQLConfig_Pic_AuditorRight.Visible = false;
                                            this.panelSQLConfig_Pic_AuditorWrong.Visible = true;
                                            this.RCSQLDBAuditName.Focus();
                                            return;
                                        }
                                    }
                                    else if (this.RCSQLDBAuditUser.Enabled && this.RCSQLDBAuditUser.Text != "")
                                    {
                                        if (this.RCSQLDBAuditUser.Text.ToString().IndexOf('\\') < 0)
                                        {
                                            ErrorForm error1 = new ErrorForm();
                                            error1.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0126", culture);
                                            error1.ShowDialog();
                                            this.RCSQLDBAuditUser.Focus();
                                            return;
                                        }

                                        // As on the job side, the part before the first backslash
                                        // becomes the domain and the second part becomes the user.
                                        // For "DOM\wh", domain is "DOM" and username is "wh".
                                        string[] account = this.RCSQLDBAuditUser.Text.ToString().Split('\\');
                                        string username = account[1];
                                        string domain = account[0];
                                        string password = this.RCSQLDBAuditPassword.Text.ToString();

                                        string host = this.RCSQLDBAuditHost.Text.ToString();
                                        if (this.RCSQLDBAuditHost.Text.IndexOf(":") != -1)
                                        {
                                            if (this.RCSQLDBAuditHost.Text.IndexOf("\\") != -1)
                                            {
                                                host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":"));
                                            }
                                        }
                                        if (this.UsealiasnameDBAudit.Checked)
                                        {
                                            AuditDBinstanceName = AveSQL.GetSQLAliasName(host, domain, username, password, ServerInstallation.mylog);
                                        }
                                        if (AveSQL.SQLcheck(host, this.RCSQLDBAuditName.Text, username, domain, password, ServerInstallation.mylog))
                                        {
                                            this.panelSQLConfig_Pic_AuditorRight.Visible = true;
                                            this.panelSQLConfig_Pic_AuditorWrong.Visible = false;
                                        }
                                        else
                                        {
                                            this.panelSQLConfig_Pic_AuditorRight.Visible = false;
                                            this.panelSQLConfig_Pic_AuditorWrong.Visible = true;
                                            this.RCSQLDBAuditName.Focus();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // SQL authentication for the audit database passes the raw
                                    // audit user and password texts to the alias lookup and to
                                    // SQLcheck, after the same host port stripping.
                                    string host = this.RCSQLDBAuditHost.Text.ToString();
                                    if (this.RCSQLDBAuditHost.Text.IndexOf(":") != -1)
                                    {
                                        if (this.RCSQLDBAuditHost.Text.IndexOf("\\") != -1)
                                        {
                                            host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":")) + "\\" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1);
                                        }
                                        else
                                        {
                                            host = this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf(":"));
                                        }
                                    }
                                    if (this.UsealiasnameDBAudit.Checked)
                                    {
                                        AuditDBinstanceName = AveSQL.GetSQLAliasName(host, this.RCSQLDBAuditUser.Text, this.RCSQLDBAuditPassword.Text, ServerInstallation.mylog);
                                    }
                                    if (AveSQL.SQLcheck(host, this.RCSQLDBAuditName.Text, this.RCSQLDBAuditUser.Text, this.RCSQLDBAuditPassword.Text, ServerInstallation.mylog))
                                    {
                                        this.panelSQLConfig_Pic_AuditorRight.Visible = true;
                                        this.panelSQLConfig_Pic_AuditorWrong.Visible = false;
                                    }
                                    else
                                    {
                                        this.panelSQLConfig_Pic_AuditorRight.Visible = false;
                                        this.panelSQLConfig_Pic_AuditorWrong.Visible = true;
                                        this.RCSQLDBAuditName.Focus();
                                        return;
                                    }
                                }
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), ex);
                                this.panelSQLConfig_Pic_AuditorRight.Visible = false;
                                this.panelSQLConfig_Pic_AuditorWrong.Visible = true;
                                try
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = ex.Message;
                                    error.ShowDialog();
                                }
                                catch { }
                            }
                            catch (Exception ex)
                            {
                                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), ex);
                                this.panelSQLConfig_Pic_AuditorRight.Visible = false;
                                this.panelSQLConfig_Pic_AuditorWrong.Visible = true;
                                try
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = ex.Message;
                                    error.ShowDialog();
                                }
                                catch { }
                            }
                        }
                        // The job properties rewrite is guarded by the job host's Enabled flag,
                        // yet it also writes the WarehouseDB keys from the audit boxes. A disabled
                        // job host therefore leaves both the job and warehouse entries unchanged.
                        if (this.RCSQLDBHost.Enabled)
                        {
                            try
                            {
                                string line = "";
                                // When the properties file does not exist, nothing is written. The
                                // L048 success message below is logged anyway.
                                if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                                {
                                    StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                    ArrayList reportproperty = new ArrayList();
                                    // Blank lines and lines without '=' are copied unchanged,
                                    // which keeps the file's comments and layout in place. Only
                                    // key=value lines are split and may be edited.
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        if (line.Length == 0)
                                        {
                                            reportproperty.Add(line);
                                        }
                                        else
                                        {
                                            // Split('=') breaks a line at every '='. A value that
                                            // itself contains '=' arrives in several pieces, for
                                            // example "k=a=b" gives ["k","a","b"]. The rejoin step
                                            // or the JdbcUrl handling below has to put those
                                            // pieces back together.
                                            string[] value = line.Split('=');
                                            if (value.Length == 1)
                                            {
                                                reportproperty.Add(line);
                                            }
                                            else
                                            {
                                                // DatabaseType "1" marks the SQL Server setup. The
                                                // built-in branch writes "2" to the same key.
                                                if (value[0].Trim() == "Zeus.Report.DatabaseType")
                                                    value[1] = "1";
                                                // SameHost is written as "true" or "false" from
                                                // ServerInstallation.SameComputer. It is the same
                                                // rule the IsReportDB "1" branch applies later.
                                                if (value[0].Trim() == "Zeus.Report.SqlReportService.SameHost")
                                                {
                                                    if (ServerInstallation.SameComputer)
                                                        value[1] = "true";
                                                    else
                                                        value[1] = "false";
                                                }
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcDriver")
                                                    value[1] = "com.microsoft.sqlserver.jdbc.SQLServerDriver";
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcDriver")
                                                    value[1] = "com.microsoft.sqlserver.jdbc.SQLServerDriver";
                                                // When UsealiasnameDB is checked, the AliasName key
                                                // stores the job host text encrypted by Des.Encrypt
                                                // with the key literal given here. Otherwise the key
                                                // is blanked. The plain host text itself is not
                                                // written under this key.
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.AliasName")
                                                {
                                                    if (this.UsealiasnameDB.Checked)
                                                    {
                                                        Des desEncrypt = new Des();
                                                        value[1] = desEncrypt.Encrypt(this.RCSQLDBHost.Text, "<DESKEY>");
                                                    }
                                                    else
                                                        value[1] = "";
                                                }
                                                // The WarehouseDB alias key follows the same rule,
                                                // using the audit host box and UsealiasnameDBAudit.
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.AliasName")
                                                {
                                                    if (this.UsealiasnameDBAudit.Checked)
                                                    {
                                                        Des desEncrypt = new Des();
                                                        value[1] = desEncrypt.Encrypt(this.RCSQLDBAuditHost.Text, "<DESKEY>");
                                                    }
                                                    else
                                                        value[1] = "";
                                                }
                                                // An existing JdbcUrl line already contains '='
                                                // inside the URL (for example "databaseName="), so
                                                // its split has more than two parts. On the instance
                                                // paths below, a line with only two parts fails the
                                                // value.Length > 2 test. In that case line still
                                                // holds the text just read and is written back
                                                // unchanged.
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                                {
                                                    if (UsealiasnameDB.Checked)
                                                    {
                                                        // An alias with a backslash after its first
                                                        // character is read as server\instance. An alias
                                                        // without one, or one starting with '\', goes to the
                                                        // plain-server branch below.
                                                        if (JobDBinstanceName.Trim().LastIndexOf("\\") > 0 && JobDBinstanceName.Trim().LastIndexOf("\\") < JobDBinstanceName.Trim().Length)
                                                        {
                                                            if (value.Length > 2)
                                                            {
                                                                // Windows authentication adds
                                                                // ";integratedSecurity=true". The domain is left
                                                                // empty when the user box is disabled. Otherwise it
                                                                // is the text before the first '\' in the user box.
                                                                if (this.RCSQLDBAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                                {
                                                                    if (JobDBinstanceName.IndexOf(":") != -1)
                                                                    {
                                                                        if (!this.RCSQLDBUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!this.RCSQLDBUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // SQL authentication leaves the domain empty and
                                                                    // adds no integratedSecurity. The account is written
                                                                    // separately under the Username and Password keys
                                                                    // handled in the generic branch below.
                                                                    if (JobDBinstanceName.IndexOf(":") != -1)
                                                                    {
                                                                        line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=";
                                                                    }
                                                                    else
                                                                        line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Substring(0, JobDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + JobDBinstanceName.Substring(JobDBinstanceName.IndexOf("\\") + 1) + ";domain=";
                                                                }
                                                            }

                                                        }
                                                        else
                                                        {
                                                            if (this.RCSQLDBAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                            {
                                                                if (!this.RCSQLDBUser.Enabled)
                                                                {
                                                                    line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=;integratedSecurity=true";
                                                                }
                                                                else
                                                                    line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                            }
                                                            else
                                                                line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + JobDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without an alias, the URL is built from the raw
                                                        // host box text, not from the port-stripped host
                                                        // used in the connection test. For
                                                        // "dbhost:1500\INST", the server part is
                                                        // "dbhost:1500" and the instance is "INST".
                                                        if (this.RCSQLDBHost.Text.Trim().LastIndexOf("\\") > 0 && this.RCSQLDBHost.Text.Trim().LastIndexOf("\\") < this.RCSQLDBHost.Text.Trim().Length)
                                                        {
                                                            if (value.Length > 2)
                                                            {
                                                                if (this.RCSQLDBAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                                {
                                                                    if (this.RCSQLDBHost.Text.IndexOf(":") != -1)
                                                                    {
                                                                        if (!this.RCSQLDBUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!this.RCSQLDBUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (this.RCSQLDBHost.Text.IndexOf(":") != -1)
                                                                    {
                                                                        line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=";
                                                                    }
                                                                    else
                                                                        line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Substring(0, this.RCSQLDBHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=" + this.RCSQLDBHost.Text.Substring(this.RCSQLDBHost.Text.IndexOf("\\") + 1) + ";domain=";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (this.RCSQLDBAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                            {
                                                                if (!this.RCSQLDBUser.Enabled)
                                                                {
                                                                    line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=;integratedSecurity=true";
                                                                }
                                                                else
                                                                    line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=" + this.RCSQLDBUser.Text.Substring(0, this.RCSQLDBUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                            }
                                                            else
                                                                line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBHost.Text.Trim() + ";databaseName=" + this.RCSQLDBName.Text.ToString() + ";instance=;domain=";
                                                        }
                                                    }
                                                    // The JdbcUrl line is added here and the generic
                                                    // rejoin below is skipped. Without this skip, the
                                                    // '='-split pieces of the new URL would be handled
                                                    // by the default case a second time.
                                                    reportproperty.Add(line);
                                                }
                                                else if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                                {
                                                    // The WarehouseDB URL is built exactly like the
                                                    // ConfigDB URL. It uses AuditDBinstanceName when
                                                    // UsealiasnameDBAudit is checked, or the audit host
                                                    // box otherwise, together with the audit database
                                                    // name, authentication combo and user box.
                                                    if (UsealiasnameDBAudit.Checked)
                                                    {
                                                        // An audit alias such as "WHALIAS\INST" gives server
                                                        // "WHALIAS" and instance "INST". An alias without a
                                                        // backslash after its first character is used whole,
                                                        // with an empty instance.
                                                        if (AuditDBinstanceName.Trim().LastIndexOf("\\") > 0 && AuditDBinstanceName.Trim().LastIndexOf("\\") < AuditDBinstanceName.Trim().Length)
                                                        {
                                                            if (value.Length > 2)
                                                            {
                                                                if (this.RCSQLDBAuditAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                                {
                                                                    if (AuditDBinstanceName.IndexOf(":") != -1)
                                                                    {
                                                                        if (!this.RCSQLDBAuditUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!this.RCSQLDBAuditUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (AuditDBinstanceName.IndexOf(":") != -1)
                                                                    {
                                                                        line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=";
                                                                    }
                                                                    else
                                                                        line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Substring(0, AuditDBinstanceName.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + AuditDBinstanceName.Substring(AuditDBinstanceName.IndexOf("\\") + 1) + ";domain=";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (this.RCSQLDBAuditAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                            {
                                                                if (!this.RCSQLDBAuditUser.Enabled)
                                                                {
                                                                    line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=;integratedSecurity=true";
                                                                }
                                                                else
                                                                    line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                            }
                                                            else
                                                                line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + AuditDBinstanceName.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without an audit alias, the raw audit host box
                                                        // text is used. The server part is everything before
                                                        // its first backslash, so a port such as
                                                        // "whhost:1500" stays in the server part of the URL.
                                                        if (this.RCSQLDBAuditHost.Text.Trim().LastIndexOf("\\") > 0 && this.RCSQLDBAuditHost.Text.Trim().LastIndexOf("\\") < this.RCSQLDBAuditHost.Text.Trim().Length)
                                                        {
                                                            if (value.Length > 2)
                                                            {
                                                                if (this.RCSQLDBAuditAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                                {
                                                                    if (this.RCSQLDBAuditHost.Text.IndexOf(":") != -1)
                                                                    {
                                                                        if (!this.RCSQLDBAuditUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!this.RCSQLDBAuditUser.Enabled)
                                                                        {
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=;integratedSecurity=true";
                                                                        }
                                                                        else
                                                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (this.RCSQLDBAuditHost.Text.IndexOf(":") != -1)
                                                                    {
                                                                        line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=";
                                                                    }
                                                                    else
                                                                        line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Substring(0, this.RCSQLDBAuditHost.Text.IndexOf("\\")) + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=" + this.RCSQLDBAuditHost.Text.Substring(this.RCSQLDBAuditHost.Text.IndexOf("\\") + 1) + ";domain=";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // An audit host without an instance is trimmed and
                                                            // used whole. Windows authentication adds the audit
                                                            // user's domain prefix, or an empty domain when the
                                                            // audit user box is disabled.
                                                            if (this.RCSQLDBAuditAuthentication.SelectedIndex == (int)SQLAuthenticationMode.Windows)
                                                            {
                                                                if (!this.RCSQLDBAuditUser.Enabled)
                                                                {
                                                                    line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=;integratedSecurity=true";
                                                                }
                                                                else
                                                                    line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=" + this.RCSQLDBAuditUser.Text.Substring(0, this.RCSQLDBAuditUser.Text.IndexOf("\\")) + ";integratedSecurity=true";
                                                            }
                                                            else
                                                                line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:sqlserver://" + this.RCSQLDBAuditHost.Text.Trim() + ";databaseName=" + this.RCSQLDBAuditName.Text.ToString() + ";instance=;domain=";
                                                        }
                                                    }
                                                    // The WarehouseDB JdbcUrl line is added here and
                                                    // skips the generic handling below, in the same way
                                                    // as the ConfigDB URL.
                                                    reportproperty.Add(line);
                                                }
                                                else
                                                {
                                                    // Stored user names drop any domain prefix, so
                                                    // "DOM\svc" is written as "svc" and "sa" is written
                                                    // as is. The domain for Windows accounts goes only
                                                    // into the JdbcUrl domain attribute.
                                                    if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Username")
                                                    {
                                                        if (this.RCSQLDBUser.Text.IndexOf("\\") != -1)
                                                        {
                                                            value[1] = this.RCSQLDBUser.Text.Substring(this.RCSQLDBUser.Text.IndexOf("\\") + 1);
                                                        }
                                                        else
                                                            value[1] = this.RCSQLDBUser.Text.ToString();
                                                    }

                                                    if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Username")
                                                    {
                                                        if (this.RCSQLDBAuditUser.Text.IndexOf("\\") != -1)
                                                        {
                                                            value[1] = this.RCSQLDBAuditUser.Text.Substring(this.RCSQLDBAuditUser.Text.IndexOf("\\") + 1);
                                                        }
                                                        else
                                                            value[1] = this.RCSQLDBAuditUser.Text.ToString();
                                                    }
                                                    // Both password keys are rebuilt from the trimmed
                                                    // key and the GetParameter.EncryptPassword result of
                                                    // the matching password box. Any earlier value in
                                                    // the file is discarded.
                                                    switch (value[0].Trim())
                                                    {
                                                        case "Zeus.Report.SqlServer.ConfigDB.Password":
                                                            line = value[0].Trim() + "=" + GetParameter.EncryptPassword(this.RCSQLDBPassword.Text);
                                                            reportproperty.Add(line);
                                                            break;
                                                        case "Zeus.Report.SqlServer.WarehouseDB.Password":
                                                            line = value[0].Trim() + "=" + GetParameter.EncryptPassword(this.RCSQLDBAuditPassword.Text);
                                                            reportproperty.Add(line);
                                                            break;
                                                        default:
                                                            // The default case rejoins the key with its value
                                                            // pieces. The key is trimmed but the value is not,
                                                            // so " a = b=c" becomes "a= b=c". Values that
                                                            // contain '=' survive because every piece is
                                                            // appended again.
                                                            line = value[0].Trim();
                                                            for (int i = 1; i < value.Length; i++)
                                                            {
                                                                line = line + "=" + value[i];
                                                            }
                                                            reportproperty.Add(line);
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The reader is closed before the writer opens the same path
                                    // with append false, which truncates the file. Passing
                                    // Encoding.UTF8 makes StreamWriter write a UTF-8 byte order
                                    // mark at the start of the file.
                                    sr.Close();
                                    StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false, System.Text.Encoding.UTF8);
                                    try
                                    {
                                        for (int i = 0; i < reportproperty.Count; i++)
                                        {
                                            SW.WriteLine(reportproperty[i].ToString());
                                        }
                                        SW.Close();
                                    }
                                    catch (System.Exception ex)
                                    {
                                        SW.Close();
                                        ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L047", ServerInstallation.culture), ex);
                                        return;
                                    }
                                }
                                // L048 is logged after a successful rewrite, and also when the
                                // file was absent and nothing was written.
                                ServerInstallation.mylog.Info(ServerInstallation.log.GetString("L048", ServerInstallation.culture));
                            }
                            catch (System.Exception ex)
                            {

                                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L049", ServerInstallation.culture), ex);
                                return;
                            }
                        }
                        // The connect scripts run only after the properties file has been
                        // rewritten, so they see the new settings. Any exception they raise, such
                        // as a missing batch file making Process.Start throw, is logged under L028
                        // and ends the handler.
                        try
                        {
                            string returnMsg = "";
                            if (this.RCSQLDBHost.Enabled)
                            {
                                // The batch file runs hidden with only standard error redirected.
                                // StandardError is read to the end before WaitForExit, which stops
                                // the child from blocking on a full error pipe. Any non-empty
                                // error output counts as failure, and the exit code is not
                                // examined.
                                Process pro = new Process();
                                pro.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_report_config.bat";
                                pro.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";
                                pro.StartInfo.UseShellExecute = false;
                                pro.StartInfo.RedirectStandardError = true;
                                pro.StartInfo.CreateNoWindow = true;
                                pro.Start();
                                returnMsg = pro.StandardError.ReadToEnd();
                                pro.WaitForExit();
                                pro.Dispose();
                                // A config connection failure shows the script's error text and
                                // logs it under L028. Both database entries in the job properties
                                // file are then reset, so a failed setup does not leave
                                // half-applied connection details behind.
                                if (returnMsg != "")
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = "Can't connect to database server:" + returnMsg;
                                    error.ShowDialog();
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L028", ServerInstallation.culture) + ":" + returnMsg);
                                    // This reset blanks the ConfigDB AliasName and Username values
                                    // and empties its Password. The JdbcUrl is replaced with a
                                    // jTDS template that refers to the Host, Port and DBName keys
                                    // through ${...} placeholders. DatabaseType, SameHost and the
                                    // driver classes keep the values written by the first rewrite.
                                    if (this.RCSQLDBHost.Enabled)
                                    {
                                        try
                                        {
                                            string line = "";
                                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                                            {
                                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                                ArrayList reportproperty = new ArrayList();
                                                while ((line = sr.ReadLine()) != null)
                                                {
                                                    if (line.Length == 0)
                                                    {
                                                        reportproperty.Add(line);
                                                    }
                                                    else
                                                    {
                                                        string[] value = line.Split('=');
                                                        if (value.Length == 1)
                                                        {
                                                            reportproperty.Add(line);
                                                        }
                                                        else
                                                        {
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.AliasName")
                                                            {
                                                                value[1] = "";
                                                            }
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                                            {
                                                                // The template URL is written literally. The ${...}
                                                                // placeholders are not expanded by this handler.
                                                                line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:jtds:sqlserver://${Zeus.Report.SqlServer.ConfigDB.Host}:${Zeus.Report.SqlServer.ConfigDB.Port}/${Zeus.Report.SqlServer.ConfigDB.DBName};instance=;domain=";
                                                                reportproperty.Add(line);
                                                            }
                                                            else
                                                            {
                                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Username")
                                                                {
                                                                    value[1] = "";
                                                                }
                                                                switch (value[0].Trim())
                                                                {
                                                                    case "Zeus.Report.SqlServer.ConfigDB.Password":
                                                                        line = value[0].Trim() + "=";
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                    default:
                                                                        line = value[0].Trim();
                                                                        for (int i = 1; i < value.Length; i++)
                                                                        {
                                                                            line = line + "=" + value[i];
                                                                        }
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                sr.Close();
                                                // This writer has no encoding argument, so
                                                // StreamWriter uses UTF-8 without a byte order mark.
                                                // The rewrite above used Encoding.UTF8 and wrote
                                                // one.
                                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                                try
                                                {
                                                    for (int i = 0; i < reportproperty.Count; i++)
                                                    {
                                                        SW.WriteLine(reportproperty[i].ToString());
                                                    }
                                                    SW.Close();
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    SW.Close();
                                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L050", ServerInstallation.culture), ex);
                                                    return;
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L051", ServerInstallation.culture), ex);
                                            return;
                                        }
                                    }
                                    // When the audit host is enabled, the WarehouseDB entries are
                                    // reset in the same way: AliasName and Username are blanked,
                                    // Password is emptied, and JdbcUrl becomes the jTDS
                                    // placeholder template.
                                    if (this.RCSQLDBAuditHost.Enabled)
                                    {
                                        try
                                        {
                                            string line = "";
                                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                                            {
                                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                                ArrayList reportproperty = new ArrayList();
                                                while ((line = sr.ReadLine()) != null)
                                                {
                                                    if (line.Length == 0)
                                                    {
                                                        reportproperty.Add(line);
                                                    }
                                                    else
                                                    {
                                                        string[] value = line.Split('=');
                                                        if (value.Length == 1)
                                                        {
                                                            reportproperty.Add(line);
                                                        }
                                                        else
                                                        {
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.AliasName")
                                                            {
                                                                value[1] = "";
                                                            }
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                                            {
                                                                line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:jtds:sqlserver://${Zeus.Report.SqlServer.WarehouseDB.Host}:${Zeus.Report.SqlServer.WarehouseDB.Port}/${Zeus.Report.SqlServer.WarehouseDB.DBName};instance=;domain=";
                                                                reportproperty.Add(line);
                                                            }
                                                            else
                                                            {
                                                                if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Username")
                                                                {
                                                                    value[1] = "";
                                                                }
                                                                switch (value[0].Trim())
                                                                {
                                                                    case "Zeus.Report.SqlServer.WarehouseDB.Password":
                                                                        line = value[0].Trim() + "=";
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                    default:
                                                                        line = value[0].Trim();
                                                                        for (int i = 1; i < value.Length; i++)
                                                                        {
                                                                            line = line + "=" + value[i];
                                                                        }
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                sr.Close();
                                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                                try
                                                {
                                                    for (int i = 0; i < reportproperty.Count; i++)
                                                    {
                                                        SW.WriteLine(reportproperty[i].ToString());
                                                    }
                                                    SW.Close();
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    SW.Close();
                                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L050", ServerInstallation.culture), ex);
                                                    return;
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L051", ServerInstallation.culture), ex);
                                            return;
                                        }
                                    }
                                    // After the reset the handler returns. IsReportDB,
                                    // isRCBuildIn, IsRCSQL and the parameter document are left
                                    // unchanged, and the form stays open.
                                    return;
                                }
                            }
                            // The warehouse script runs only when the config script produced no
                            // error output or was skipped. If the job host is disabled, returnMsg
                            // is still the empty string it was initialised with.
                            if (this.RCSQLDBAuditHost.Enabled)
                            {
                                Process pro = new Process();
                                pro.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_report_warehouse.bat";
                                pro.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";
                                pro.StartInfo.UseShellExecute = false;
                                pro.StartInfo.RedirectStandardError = true;
                                pro.StartInfo.CreateNoWindow = true;
                                pro.Start();
                                returnMsg = pro.StandardError.ReadToEnd();
                                pro.WaitForExit();
                                pro.Dispose();
                                // A warehouse connection failure rolls back both the ConfigDB and
                                // the WarehouseDB entries, the same as a config failure. The
                                // config settings are reset even though their own script
                                // succeeded.
                                if (returnMsg != "")
                                {
                                    ErrorForm error = new ErrorForm();
                                    error.ErrorForm_LB_ErrorMessage.Text = "Can't connect to database server:" + returnMsg;
                                    error.ShowDialog();
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L028", ServerInstallation.culture) + ":" + returnMsg);
                                    if (this.RCSQLDBHost.Enabled)
                                    {
                                        try
                                        {
                                            string line = "";
                                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                                            {
                                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                                ArrayList reportproperty = new ArrayList();
                                                while ((line = sr.ReadLine()) != null)
                                                {
                                                    if (line.Length == 0)
                                                    {
                                                        reportproperty.Add(line);
                                                    }
                                                    else
                                                    {
                                                        string[] value = line.Split('=');
                                                        if (value.Length == 1)
                                                        {
                                                            reportproperty.Add(line);
                                                        }
                                                        else
                                                        {
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.AliasName")
                                                            {
                                                                value[1] = "";
                                                            }
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                                            {
                                                                line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:jtds:sqlserver://${Zeus.Report.SqlServer.ConfigDB.Host}:${Zeus.Report.SqlServer.ConfigDB.Port}/${Zeus.Report.SqlServer.ConfigDB.DBName};instance=;domain=";
                                                                reportproperty.Add(line);
                                                            }
                                                            else
                                                            {
                                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Username")
                                                                {
                                                                    value[1] = "";
                                                                }
                                                                switch (value[0].Trim())
                                                                {
                                                                    case "Zeus.Report.SqlServer.ConfigDB.Password":
                                                                        line = value[0].Trim() + "=";
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                    default:
                                                                        line = value[0].Trim();
                                                                        for (int i = 1; i < value.Length; i++)
                                                                        {
                                                                            line = line + "=" + value[i];
                                                                        }
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                sr.Close();
                                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                                try
                                                {
                                                    for (int i = 0; i < reportproperty.Count; i++)
                                                    {
                                                        SW.WriteLine(reportproperty[i].ToString());
                                                    }
                                                    SW.Close();
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    SW.Close();
                                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L050", ServerInstallation.culture), ex);
                                                    return;
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L051", ServerInstallation.culture), ex);
                                            return;
                                        }
                                    }
                                    if (this.RCSQLDBAuditHost.Enabled)
                                    {
                                        try
                                        {
                                            string line = "";
                                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                                            {
                                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                                ArrayList reportproperty = new ArrayList();
                                                while ((line = sr.ReadLine()) != null)
                                                {
                                                    if (line.Length == 0)
                                                    {
                                                        reportproperty.Add(line);
                                                    }
                                                    else
                                                    {
                                                        string[] value = line.Split('=');
                                                        if (value.Length == 1)
                                                        {
                                                            reportproperty.Add(line);
                                                        }
                                                        else
                                                        {
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.AliasName")
                                                            {
                                                                value[1] = "";
                                                            }
                                                            if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                                            {
                                                                line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:jtds:sqlserver://${Zeus.Report.SqlServer.WarehouseDB.Host}:${Zeus.Report.SqlServer.WarehouseDB.Port}/${Zeus.Report.SqlServer.WarehouseDB.DBName};instance=;domain=";
                                                                reportproperty.Add(line);
                                                            }
                                                            else
                                                            {
                                                                if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Username")
                                                                {
                                                                    value[1] = "";
                                                                }
                                                                switch (value[0].Trim())
                                                                {
                                                                    case "Zeus.Report.SqlServer.WarehouseDB.Password":
                                                                        line = value[0].Trim() + "=";
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                    default:
                                                                        line = value[0].Trim();
                                                                        for (int i = 1; i < value.Length; i++)
                                                                        {
                                                                            line = line + "=" + value[i];
                                                                        }
                                                                        reportproperty.Add(line);
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                sr.Close();
                                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                                try
                                                {
                                                    for (int i = 0; i < reportproperty.Count; i++)
                                                    {
                                                        SW.WriteLine(reportproperty[i].ToString());
                                                    }
                                                    SW.Close();
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    SW.Close();
                                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L050", ServerInstallation.culture), ex);
                                                    return;
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L051", ServerInstallation.culture), ex);
                                            return;
                                        }
                                    }
                                    return;
                                }
                            }
                            // L029 is logged only when neither script reported errors, or when
                            // both were skipped because their hosts were disabled.
                            ServerInstallation.mylog.Info(ServerInstallation.log.GetString("L029", ServerInstallation.culture));
                        }
                        catch (System.Exception ex)
                        {
                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L028", ServerInstallation.culture), ex);
                            return;
                        }
                        // The SQL setup is marked as not built-in only after both scripts passed.
                        // Any early return above leaves isRCBuildIn at its previous value.
                        ServerInstallation.isRCBuildIn = false;
                    }
                    else
                    {
                        // This is the built-in database path. The job properties file is pointed
                        // at Derby on this machine, and SQL Server connection details from the
                        // form are not used.
                        try
                        {
                            string line = "";
                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                            {
                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                ArrayList reportproperty = new ArrayList();
                                while ((line = sr.ReadLine()) != null)
                                {
                                    if (line.Length == 0)
                                    {
                                        reportproperty.Add(line);
                                    }
                                    else
                                    {
                                        string[] value = line.Split('=');
                                        if (value.Length == 1)
                                        {
                                            reportproperty.Add(line);
                                        }
                                        else
                                        {
                                            // DatabaseType "2" and the Apache Derby EmbeddedDriver
                                            // class replace the SQL Server values for both the
                                            // ConfigDB and WarehouseDB drivers.
                                            if (value[0].Trim() == "Zeus.Report.DatabaseType")
                                                value[1] = "2";
                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcDriver")
                                                value[1] = "org.apache.derby.jdbc.EmbeddedDriver";
                                            if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcDriver")
                                                value[1] = "org.apache.derby.jdbc.EmbeddedDriver";
                                            if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                            {
                                                line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:derby://" + GetParameter.GetLocalIP(ServerInstallation.mylog) + ":" + ServerInstallation.ReportDatabasePort + "/NorreZo_Report_ConfigDB;create=true";
                                                reportproperty.Add(line);
                                            }
                                            else if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                            {
                                                line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:derby://" + GetParameter.GetLocalIP(ServerInstallation.mylog) + ":" + ServerInstallation.ReportDatabasePort + "/NorreZo_Report_WarehouseDB;create=true";
                                                reportproperty.Add(line);
                                            }
                                            else
                                            {
                                                // Both user names are set to the same fixed literal.
                                                // They are not read from any box on the form.
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Username")
                                                    value[1] = "norrezo";
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Username")
                                                    value[1] = "norrezo";
                                                if (value[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Password")
                                                {
                                                    // Both password lines are written with a fixed
                                                    // literal value instead of text encrypted through
                                                    // GetParameter.EncryptPassword.
                                                    line = "Zeus.Report.SqlServer.ConfigDB.Password=ENCRYPTED_PASSWORD_PLACEHOLDER";
                                                    reportproperty.Add(line);
                                                }
                                                else if (value[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Password")
                                                {
                                                    line = "Zeus.Report.SqlServer.WarehouseDB.Password=ENCRYPTED_PASSWORD_PLACEHOLDER";
                                                    reportproperty.Add(line);
                                                }
                                                else
                                                {
                                                    // All other lines are rejoined with a trimmed key
                                                    // and untrimmed value pieces, the same as in the SQL
                                                    // path.
                                                    line = value[0].Trim();
                                                    for (int i = 1; i < value.Length; i++)
                                                    {
                                                        line = line + "=" + value[i];
                                                    }
                                                    reportproperty.Add(line);
                                                }
                                            }
                                        }
                                    }
                                }
                                sr.Close();
                                // The built-in rewrite also writes UTF-8 with a byte order mark. A
                                // write failure is logged under L053 and a read failure under
                                // L055, and either one returns before the report DB file is
                                // touched.
                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false, System.Text.Encoding.UTF8);
                                try
                                {
                                    for (int i = 0; i < reportproperty.Count; i++)
                                    {
                                        SW.WriteLine(reportproperty[i].ToString());
                                    }
                                    SW.Close();
                                }
                                catch (System.Exception ex)
                                {
                                    SW.Close();
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L053", ServerInstallation.culture), ex);
                                    return;
                                }
                            }
                            ServerInstallation.mylog.Info(ServerInstallation.log.GetString("L054", ServerInstallation.culture));
                        }
                        catch (System.Exception ex)
                        {

                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L055", ServerInstallation.culture), ex);
                            return;
                        }
                        // The second file is the report database properties file. Its
                        // derby.system.home key is set from textBox1, and all other lines are
                        // kept.
                        try
                        {
                            string line = "";
                            if (File.Exists(GetParameter.installpath() + "\\ZeusReportDB\\etc\\zeus-reportDB.properties"))
                            {
                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusReportDB\\etc\\zeus-reportDB.properties");
                                ArrayList reportproperty = new ArrayList();
                                while ((line = sr.ReadLine()) != null)
                                {
                                    if (line.Length == 0)
                                    {
                                        reportproperty.Add(line);
                                    }
                                    else
                                    {
                                        string[] value = line.Split('=');
                                        if (value.Length == 1)
                                        {
                                            reportproperty.Add(line);
                                        }
                                        else
                                        {
                                            // Backslashes are doubled because Java properties
                                            // files treat '\' as an escape character. For example,
                                            // C:\ReportData is written as C:\\ReportData.
                                            if (value[0].Trim() == "derby.system.home")
                                                value[1] = this.textBox1.Text.Replace("\\", "\\\\");
                                            line = value[0].Trim();
                                            for (int i = 1; i < value.Length; i++)
                                            {
                                                line = line + "=" + value[i];
                                            }
                                            reportproperty.Add(line);
                                        }
                                    }
                                }
                                sr.Close();
                                // Encoding.ASCII replaces any character outside ASCII with '?'. A
                                // path in textBox1 that contains such characters is therefore
                                // written in altered form.
                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusReportDB\\etc\\zeus-reportDB.properties", false, System.Text.Encoding.ASCII);
                                try
                                {
                                    for (int i = 0; i < reportproperty.Count; i++)
                                    {
                                        SW.WriteLine(reportproperty[i].ToString());
                                    }
                                    SW.Close();
                                }
                                catch (System.Exception ex)
                                {
                                    SW.Close();
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L056", ServerInstallation.culture), ex);
                                    return;
                                }
                            }
                            ServerInstallation.mylog.Info(ServerInstallation.log.GetString("L057", ServerInstallation.culture));
                        }
                        catch (System.Exception ex)
                        {
                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L056", ServerInstallation.culture), ex);
                            return;
                        }
                        // The built-in setup is marked only after both properties files were
                        // handled without an exception.
                        ServerInstallation.isRCBuildIn = true;
                    }
                    // IsRCSQL is set at the end of both the SQL path and the built-in path. Early
                    // returns above skip this assignment.
                    IsRCSQL = true;

                }
                else
                    if (ServerInstallation.JobService == "1" && ServerInstallation.IsReportDB == "1" && this.ReportServiceDB_SQL.Checked)
                    {
                        // With IsReportDB "1" and the SQL option checked, only the SameHost key is
                        // refreshed from ServerInstallation.SameComputer. No connection test or
                        // script is run on this path.
                        try
                        {
                            string line = "";
                            if (File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties"))
                            {
                                StreamReader sr = File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                                ArrayList reportproperty = new ArrayList();
                                while ((line = sr.ReadLine()) != null)
                                {
                                    if (line.Length == 0)
                                    {
                                        reportproperty.Add(line);
                                    }
                                    else
                                    {
                                        string[] value = line.Split('=');
                                        if (value.Length == 1)
                                        {
                                            reportproperty.Add(line);
                                        }
                                        else
                                        {
                                            if (value[0].Trim() == "Zeus.Report.SqlReportService.SameHost")
                                            {
                                                if (ServerInstallation.SameComputer)
                                                    value[1] = "true";
                                                else
                                                    value[1] = "false";
                                                // Only the SameHost line is rebuilt from trimmed
                                                // parts. Every other line, including values
                                                // containing '=', is added exactly as it was read,
                                                // with its original spacing.
                                                line = value[0].Trim() + "=" + value[1].Trim();
                                            }
                                            reportproperty.Add(line);
                                        }
                                    }
                                }
                                sr.Close();
                                StreamWriter SW = new StreamWriter(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties", false, System.Text.Encoding.UTF8);
                                try
                                {
                                    for (int i = 0; i < reportproperty.Count; i++)
                                    {
                                        SW.WriteLine(reportproperty[i].ToString());
                                    }
                                    SW.Close();
                                }
                                catch (System.Exception ex)
                                {
                                    SW.Close();
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L047", ServerInstallation.culture), ex);
                                    return;
                                }
                            }
                            ServerInstallation.mylog.Info(ServerInstallation.log.GetString("L048", ServerInstallation.culture));
                        }
                        catch (System.Exception ex)
                        {

                            ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L049", ServerInstallation.culture), ex);
                            return;
                        }
                    }
                // Publishing depends only on UseSQLReporting.Checked, not on its Enabled state,
                // unlike the validation at the top of the handler. It runs after whichever
                // properties path above completed without returning.
                if (this.UseSQLReporting.Checked)
                {
                    if (this.SPIntegrated.Checked)
                    {
                        // In SPIntegrated mode, the audit host and database name, the rdls folder
                        // under the install path, and the DL URL are passed to helper06.
                        // Publishing is skipped when helper06 is null.
                        if (helper06 != null)
                        {
                            helper06.PublishReports(this.RCSQLDBAuditHost.Text,this.RCSQLDBAuditName.Text,GetParameter.installpath() + "ZeusJob\\rdls\\", this.DLURL.Text);
                        }
                    }
                    else
                    {
                        // In the other mode, helper receives the rdls folder first and then the
                        // audit host and database name. Publishing is skipped when helper is null.
                        if (helper != null)
                        {
                            helper.PublishReports(GetParameter.installpath() + "ZeusJob\\rdls\\", this.RCSQLDBAuditHost.Text, this.RCSQLDBAuditName.Text);
                        }
                    }
                }
                // These steps are reached on every path that did not return early, including the
                // IsReportDB "1" path where the built-in option is checked and no properties file
                // was rewritten.
                ServerInstallation.IsConfigReportService = true;
                XmlElement rootElement = (XmlElement)GetParameter.Readdocave();
                // The ReportDB attribute is set on the first Parameter element in the document
                // returned by Readdocave. At least one such element must exist.
                XmlElement element = (XmlElement)rootElement.GetElementsByTagName("Parameter")[0];
                // Only "2" (built-in) or "1" (any other choice) is written here, never "0". The
                // in-memory IsReportDB is updated too. After "2" is set, a later OK click skips
                // the whole block guarded at the top.
                if (this.ReportServiceDB_BuiltIn.Checked)
                {
                    element.SetAttribute("ReportDB", "2");
                    ServerInstallation.IsReportDB = "2";
                }
                else
                {
                    element.SetAttribute("ReportDB", "1");
                    ServerInstallation.IsReportDB = "1";
                }
                // The attribute change is persisted by docsave only after the report settings
                // above have been applied.
                GetParameter.docsave();
            }
            // The form closes only when no check, test or write returned early. Every failure path
            // above leaves the dialog open.
            this.Close();
        }
    }
}
