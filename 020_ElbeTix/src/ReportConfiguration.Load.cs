/*
 * Sets up the report-database page of the configuration form when it loads, choosing one of three
 * modes from flags on ServerInstallation. Control texts and images are first filled from a
 * resource manager. Then one of three paths runs. A fresh SQL Server setup gets default values. An
 * existing SQL Server setup has its hosts, database names, users and decrypted passwords read back
 * from the job properties file. A built-in database setup has its data folder read from the
 * report-database properties file. Every path ends by calling FreshBlanks_RCSQLDB and
 * FreshBlanks_RCSQLDBAudit.
 */
using System;
using System.Collections;
using System.Resources;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using LogonUserW;
using ChangeDatabaseLocation;

namespace ElbeTix
{
    public partial class ReportConfiguration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Load handler that fills the controls in a fixed order: localized text, then
        /// mode-specific values, then the two FreshBlanks calls, which see whatever the chosen
        /// branch left in the controls.
        /// </summary>
        private void ErrorForm_Load(object sender, System.EventArgs e)
        {

            // Both panels are moved to fixed positions before either is shown, so whichever panel
            // the branch below makes visible appears in the same area of the form.
            ReportBuiltInPanel.Location = new Point(32, 127);
            ReportSQLPanel.Location = new Point(22, 109);
            // The same-computer checkbox mirrors the shared ServerInstallation flag before any
            // branch reads or changes other controls.
            cb_SameCom.Checked = ServerInstallation.SameComputer;
            // Every resource lookup sits in one try with an empty catch, so the first failing key
            // or null resource stream stops this block and leaves every later control in it with
            // its designer text.
            try
            {
                this.BackgroundImage = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0100", culture)));
                buttonCancel.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0004", culture)));
                // The authentication lists are cleared before the two localized options are added
                // below, so each list holds exactly two items and index 0 or 1 picks between them.
                RCSQLDBAuthentication.Items.Clear();
                RCSQLDBAuditAuthentication.Items.Clear();
                RCSQLlabel2.Text = rm.GetString("L0081", culture);
                RCSQLlabel3.Text = rm.GetString("L0123", culture);
                RCSQLlabel4.Text = rm.GetString("L0102", culture);
                RCSQLlabel14.Text = rm.GetString("L0097", culture);
                RCSQLlabel5.Text = rm.GetString("L0098", culture);
                RCSQLlabel6.Text = rm.GetString("L0084", culture);
                RCSQLlabel7.Text = rm.GetString("L0085", culture);
                UsealiasnameDB.Text = rm.GetString("L0103", culture);
                UsealiasnameDBAudit.Text = rm.GetString("L0103", culture);
                RCSQLDBNameTest.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                RCSQLDBAuditNameTest.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                RCSQLURLTest.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                RCSQLlabel8.Text = rm.GetString("L0104", culture);
                Usethesamehost.Text = rm.GetString("L0105", culture);
                RCSQLlabel9.Text = rm.GetString("L0123", culture);
                RCSQLlabel10.Text = rm.GetString("L0102", culture);
                RCSQLlabel15.Text = rm.GetString("L0097", culture);
                RCSQLlabel11.Text = rm.GetString("L0098", culture);
                RCSQLlabel12.Text = rm.GetString("L0084", culture);
                RCSQLlabel13.Text = rm.GetString("L0104", culture);
                // Item order matters: SelectedIndex values set later, either 0 or the result of
                // CheckSqlJdbcurlMethod, refer to these positions.
                RCSQLDBAuthentication.Items.Add(rm.GetString("L0106", culture));
                RCSQLDBAuthentication.Items.Add(rm.GetString("L0107", culture));
                RCSQLDBAuditAuthentication.Items.Add(rm.GetString("L0106", culture));
                RCSQLDBAuditAuthentication.Items.Add(rm.GetString("L0107", culture));
                label1.Text = rm.GetString("L0108", culture);
                label2.Text = rm.GetString("L0109", culture);
                label6.Text = rm.GetString("L0110", culture);
                label3.Text = rm.GetString("L0097", culture);
                label4.Text = rm.GetString("L0098", culture);
                label5.Text = rm.GetString("L0084", culture);
                label8.Text = rm.GetString("L0111", culture);
                label7.Text = rm.GetString("L0112", culture);
                panelSetupPath_BT_Change.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0113", culture)));
                SPIntegrated.Text = rm.GetString("L0119", culture);
                label15.Text = rm.GetString("L0120", culture);
                label10.Text = rm.GetString("L0097", culture);
                label11.Text = rm.GetString("L0121", culture);
                label13.Text = rm.GetString("L0084", culture);
                cb_SameCom.Text = rm.GetString("L0133", culture);
            }
            catch
            {
            }
            // Three cases, tested in this order: job service on with no report DB yet gives a
            // fresh SQL setup; IsReportDB equal to "1" reloads an existing SQL setup, whatever
            // JobService is; anything else, including IsReportDB "0" with JobService not "1", is
            // treated as the built-in database.
            if ((ServerInstallation.JobService == "1") && (ServerInstallation.IsReportDB == "0"))
            {
                // Fresh setup: all SQL fields are enabled and shown, and they start with default
                // names and the first authentication option for both databases.
                RCSQLDBHost.Enabled = true;
                RCSQLDBName.Enabled = true;
                RCSQLDBAuditHost.Enabled = true;
                RCSQLDBAuditName.Enabled = true;
                RCSQLlabel4.Visible = true;
                RCSQLDBAuthentication.Visible = true;
                UsealiasnameDB.Visible = true;
                RCSQLlabel10.Visible = true;
                RCSQLDBAuditAuthentication.Visible = true;
                UsealiasnameDBAudit.Visible = true;
                RCSQLDBNameTest.Visible = true;
                RCSQLDBAuditNameTest.Visible = true;
                Usethesamehost.Visible = true;
                RCSQLDBName.Text = "NorreZo_ReportDB1";
                RCSQLDBAuditName.Text = "NorreZo_ReportDB2";
                RCSQLDBAuthentication.SelectedIndex = 0;
                RCSQLDBAuditAuthentication.SelectedIndex = 0;
                ReportServiceDB_BuiltIn.Enabled = true;
                ReportServiceDB_SQL.Enabled = true;
                ReportBuiltInPanel.Visible = true;
                // Default data folder for the built-in database, made by appending a relative
                // folder directly to the install path.
                textBox1.Text = GetParameter.installpath() + "ZeusReportDB\\data";
                // When the report service flag is "0" and this is not a path update, the built-in
                // choice is unchecked and locked, which leaves SQL Server as the only option.
                if (ServerInstallation.ReportService == "0" && ServerInstallation.isUpdatePath == false)
                {
                    ReportServiceDB_BuiltIn.Checked = false;
                    ReportServiceDB_BuiltIn.Enabled = false;
                    ReportServiceDB_SQL.Checked = true;
                }
            }
            else if (ServerInstallation.IsReportDB == "1")
            {
                // Existing SQL setup: only the SQL panel is shown, and the built-in radio button
                // is unchecked without being disabled.
                ReportSQLPanel.Visible = true;
                ReportBuiltInPanel.Visible = false;
                ReportServiceDB_BuiltIn.Checked = false;
                ReportServiceDB_SQL.Checked = true;
                ReportServiceDB_SQL.Enabled = true;
                try
                {
                    // These locals gather values from separate property lines, because a user name
                    // and its domain arrive on different lines and are joined only after the whole
                    // file has been read.
                    string strline_configdb = "";
                    string config_domain = "";
                    string configDomainname = "";
                    string config_usenamne = "";
                    string config_domain_SP = "";
                    string configDomainname_SP = "";
                    string config_usenamne_SP = "";
                    string config_SPpassword = "";
                    string datadb = "";
                    string budhost = "";
                    string config_Password = "";
                    // If the properties file is missing, the controls keep their designer values,
                    // and those values are what get copied into the fields afterward.
                    if (System.IO.File.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties") == true)
                    {
                        System.IO.StreamReader objReader = System.IO.File.OpenText(GetParameter.installpath() + "\\ZeusJob\\etc\\zeus-job.properties");
                        while ((strline_configdb = objReader.ReadLine()) != null)
                        {
                            // Each line is split on every '=', so a value containing '=' spreads
                            // over several elements. The JDBC URL parsing relies on this, and the
                            // password lines work around it by taking the full text after the
                            // first '='. Keys are compared exactly, with no trimming.
                            string[] arr = strline_configdb.Split('=');
                            if (arr[0] == "Zeus.Report.SqlServer.ConfigDB.AliasName")
                            {
                                JobAliasName = arr[1];
                            }
                            if (arr[0] == "Zeus.Report.SqlServer.WarehouseDB.AliasName")
                            {
                                AuditAliasName = arr[1];
                            }
                            // ConfigDB JDBC URL line: the authentication index, host, instance,
                            // database name and DomainInfo are all cut out of the '='-separated
                            // pieces, each taken up to its next ';'.
                            if (arr[0] == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                            {
                                try
                                {
                                    // The returned index must be 0 or 1 to match the two items.
                                    // Any other value throws, and the catch below logs the error
                                    // and skips the rest of this line.
                                    RCSQLDBAuthentication.SelectedIndex = RegeXCheck.CheckSqlJdbcurlMethod(strline_configdb);

                                    // Two layouts are handled. If arr[2] has at least three ':'
                                    // the host starts arr[2] and the later fields sit one index
                                    // further on. Otherwise the host follows "://" inside arr[1].
                                    if (arr[2].Split(':').Length > 3)
                                    {
                                        budhost = arr[2].Substring(0, arr[2].IndexOf(";"));
                                        // Colons escaped as "\:" in the properties format are
                                        // restored, so a host with port such as db1\:1433 becomes
                                        // db1:1433.
                                        if (budhost.IndexOf("\\:") > 0)
                                        {
                                            budhost = budhost.Replace("\\:", ":");
                                        }
                                        JobInstanceName = arr[4].Substring(0, arr[4].IndexOf(";"));
                                        if (JobInstanceName != "")
                                        {
                                            // A non-empty instance name is appended with a
                                            // backslash, so host db1 and instance SQL1 show as
                                            // db1\SQL1.
                                            RCSQLDBHost.Text = budhost + "\\" + JobInstanceName;
                                        }
                                        else
                                        {
                                            RCSQLDBHost.Text = budhost;
                                        }
                                        RCSQLDBName.Text = arr[3].Substring(0, arr[3].IndexOf(";"));
                                        // DomainInfo is read only from this ConfigDB URL, yet
                                        // later it prefixes both the ConfigDB and the WarehouseDB
                                        // user names.
                                        DomainInfo = arr[5].Substring(0, arr[5].IndexOf(";"));
                                    }
                                    else
                                    {

                                        string sqlurlconbud = arr[1].Substring(arr[1].IndexOf("://") + 3);
                                        budhost = sqlurlconbud.Substring(0, sqlurlconbud.IndexOf(";"));
                                        if (budhost.IndexOf("\\:") > 0)
                                        {
                                            budhost = budhost.Replace("\\:", ":");
                                        }
                                        // A missing ';' makes IndexOf return -1 and Substring
                                        // throw. The catch then logs the error, and fields already
                                        // assigned from this line keep their new values.
                                        JobInstanceName = arr[3].Substring(0, arr[3].IndexOf(";"));
                                        if (JobInstanceName != "")
                                        {
                                            RCSQLDBHost.Text = budhost + "\\" + JobInstanceName;
                                        }
                                        else
                                        {
                                            RCSQLDBHost.Text = budhost;
                                        }
                                        sqlurlconbud.Substring(sqlurlconbud.IndexOf("/") + 1);
                                        RCSQLDBName.Text = arr[2].Substring(0, arr[2].IndexOf(";"));
                                        DomainInfo = arr[4].Substring(0, arr[4].IndexOf(";"));
                                    }

                                }
                                catch (Exception etc)
                                {
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L040", ServerInstallation.culture), etc);
                                }
                            }
                            // WarehouseDB JDBC URL line, parsed in the same two layouts as the
                            // ConfigDB URL, except that no domain is read from it.
                            if (arr[0] == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                            {
                                try
                                {
                                    // Same rule as for the ConfigDB list: the index must be 0 or
                                    // 1, or the catch below logs and skips this line.
                                    RCSQLDBAuditAuthentication.SelectedIndex = RegeXCheck.CheckSqlJdbcurlMethod(strline_configdb);
                                    if (arr[2].Split(':').Length > 3)
                                    {
                                        datadb = arr[2].Substring(0, arr[2].IndexOf(";"));
                                        AuditInstanceName = arr[4].Substring(0, arr[4].IndexOf(";"));
                                        if (datadb.IndexOf("\\:") > 0)
                                        {
                                            datadb = datadb.Replace("\\:", ":");
                                        }
                                        if (AuditInstanceName != "")
                                        {
                                            RCSQLDBAuditHost.Text = datadb + "\\" + AuditInstanceName;
                                        }
                                        else
                                        {
                                            RCSQLDBAuditHost.Text = datadb;
                                        }
                                        RCSQLDBAuditName.Text = arr[3].Substring(0, arr[3].IndexOf(";"));
                                    }
                                    else
                                    {
                                        // Fallback layout: the host is cut from the text after
                                        // "://" in arr[1], with the instance in arr[3] and the
                                        // database name in arr[2].
                                        string sqlurlconaud = arr[1].Substring(arr[1].IndexOf("://") + 3);
                                        datadb = sqlurlconaud.Substring(0, sqlurlconaud.IndexOf(";"));
                                        AuditInstanceName = arr[3].Substring(0, arr[3].IndexOf(";"));
                                        if (datadb.IndexOf("\\:") > 0)
                                        {
                                            datadb = datadb.Replace("\\:", ":");
                                        }
                                        if (AuditInstanceName != "")
                                        {
                                            RCSQLDBAuditHost.Text = datadb + "\\" + AuditInstanceName;
                                        }
                                        else
                                        {
                                            RCSQLDBAuditHost.Text = datadb;
                                        }

                                        sqlurlconaud.Substring(sqlurlconaud.IndexOf("/") + 1);
                                        RCSQLDBAuditName.Text = arr[2].Substring(0, arr[2].IndexOf(";"));
                                    }

                                }
                                catch (Exception etcj)
                                {
                                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L041", ServerInstallation.culture), etcj);
                                }
                            }
                            if (arr[0] == "Zeus.Report.SqlServer.ConfigDB.Username")
                            {
                                config_usenamne = arr[1];
                            }
                            if (arr[0] == "Zeus.Report.SqlServer.WarehouseDB.Username")
                            {
                                config_usenamne_SP = arr[1];
                            }
                            // Password lines are read only when the first piece after '=' is
                            // non-empty. The whole remainder after the first '=' is taken, and
                            // "\=" escapes are restored before decrypting, because the stored
                            // value can itself contain '='.
                            if (arr[0] == "Zeus.Report.SqlServer.ConfigDB.Password" && arr[1] != "")
                            {
                                config_Password = strline_configdb.Substring(strline_configdb.IndexOf("=") + 1);
                                string Reconfig_Password = config_Password.Replace("\\=", "=");
                                // A new CyvaZa instance is created for each password and its
                                // Decrypt result goes straight into the password box. A Decrypt
                                // exception reaches the outer catch and ends the reading of the
                                // file.
                                CyvaZa aesc_report = new CyvaZa();
                                RCSQLDBPassword.Text = aesc_report.Decrypt(Reconfig_Password);
                            }
                            if (arr[0] == "Zeus.Report.SqlServer.WarehouseDB.Password" && arr[1] != "")
                            {
                                config_SPpassword = strline_configdb.Substring(strline_configdb.IndexOf("=") + 1);
                                string Reconfig_SPPassword = config_SPpassword.Replace("\\=", "=");
                                CyvaZa aesc_repor_sp = new CyvaZa();
                                RCSQLDBAuditPassword.Text = aesc_repor_sp.Decrypt(Reconfig_SPPassword);
                            }
                            // Report-service URL: escaped colons are restored. A non-blank URL
                            // also ticks UseSQLReporting, while a blank one leaves that checkbox
                            // unchanged.
                            if (arr[0] == "Zeus.Report.SqlReportService.WebService.Url")
                            {
                                arr[1] = arr[1].Replace("\\:", ":");
                                RCSQLURL.Text = arr[1];
                                if (arr[1].Trim() != "")
                                {
                                    UseSQLReporting.Checked = true;
                                }
                            }
                            if (arr[0] == "Zeus.Report.SqlReportService.Domain")
                            {
                                config_domain = arr[1];
                            }
                            if (arr[0] == "Zeus.Report.SqlReportService.Username")
                            {
                                configDomainname = arr[1];
                            }
                            // Report-service password: unlike the database passwords, it is
                            // skipped when the value is only whitespace, because of the Trim
                            // check.
                            if (arr[0] == "Zeus.Report.SqlReportService.Password" && arr[1].Trim() != "")
                            {
                                config_Password = strline_configdb.Substring(strline_configdb.IndexOf("=") + 1);
                                string Reconfig_Password = config_Password.Replace("\\=", "=");
                                CyvaZa aesc_report = new CyvaZa();
                                RCURLPassword.Text = aesc_report.Decrypt(Reconfig_Password);
                            }
                            if (arr[0] == "Zeus.Report.SqlReportService.Integrated")
                            {
                                // Only the exact value true, after trimming, ticks SPIntegrated.
                                // Any other value, including True, unticks it.
                                if (arr[1].Trim() == "true")
                                {
                                    SPIntegrated.Checked = true;
                                }
                                else
                                {
                                    SPIntegrated.Checked = false;
                                }
                            }
                            // Document-library URL, with "\:" restored to ":". Anything after a
                            // further '=' in the URL is dropped by the split.
                            if (arr[0] == "Zeus.Report.SqlReportService.Integrated.DocLib.Url")
                            {
                                arr[1] = arr[1].Replace("\\:", ":");
                                DLURL.Text = arr[1];
                            }
                            if (arr[0] == "Zeus.Report.SqlReportService.Integrated.Domain")
                            {
                                config_domain_SP = arr[1];
                            }
                            if (arr[0] == "Zeus.Report.SqlReportService.Integrated.Username")
                            {
                                configDomainname_SP = arr[1];
                            }
                            // Integrated-mode password, decrypted the same way as the other
                            // passwords and shown in DLPassword.
                            if (arr[0] == "Zeus.Report.SqlReportService.Integrated.Password" && arr[1].Trim() != "")
                            {
                                config_Password = strline_configdb.Substring(strline_configdb.IndexOf("=") + 1);
                                string Reconfig_Password = config_Password.Replace("\\=", "=");
                                CyvaZa aesc_report = new CyvaZa();
                                DLPassword.Text = aesc_report.Decrypt(Reconfig_Password);
                            }
                        }
                        objReader.Close();
                        // This runs after the whole file has been read, so a non-empty alias,
                        // decrypted with Des and a fixed key, replaces whatever host the JDBC URL
                        // put in the host box.
                        if (JobAliasName != "")
                        {
                            RCSQLDBHost.Text = new Des().Decrypt(JobAliasName, "<DESKEY>");
                        }
                        if (AuditAliasName != "")
                        {
                            RCSQLDBAuditHost.Text = new Des().Decrypt(AuditAliasName, "<DESKEY>");
                        }
                        if (config_domain.Trim() != "" && configDomainname.Trim() != "")
                        {
                            RCURLUser.Text = config_domain + "\\" + configDomainname;
                        }
                        if (config_domain_SP.Trim() != "" && configDomainname_SP.Trim() != "")
                        {
                            DLUser.Text = config_domain_SP + "\\" + configDomainname_SP;
                        }
                        // A domain taken from the ConfigDB URL prefixes both database users.
                        // Without one, each user name is shown bare.
                        if (DomainInfo != "")
                        {
                            RCSQLDBUser.Text = DomainInfo + "\\" + config_usenamne;
                            RCSQLDBAuditUser.Text = DomainInfo + "\\" + config_usenamne_SP;
                        }
                        else
                        {
                            RCSQLDBUser.Text = config_usenamne;
                            RCSQLDBAuditUser.Text = config_usenamne_SP;
                        }
                    }
                }
                catch (Exception ET)
                {
                    // Failures outside the per-URL try blocks, such as a matched key with no '='
                    // or a Decrypt error, land here. The rest of the file, the alias decryption
                    // and the joining of users are then all skipped.
                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L042", ServerInstallation.culture), ET);
                }
                // The credentials and URLs now shown in the controls are copied into class fields,
                // whether they came from the file or were left over when reading failed.
                JobRCUser = RCSQLDBUser.Text;
                JobRCPassword = RCSQLDBPassword.Text;
                AuditRCUser = RCSQLDBAuditUser.Text;
                AuditRCPassword = RCSQLDBAuditPassword.Text;
                RCUrl = RCSQLURL.Text;
                RCUrlUser = RCURLUser.Text;
                RCUrlPassword = RCURLPassword.Text;
                DLUrl = DLURL.Text;
                DLUrlUser = DLUser.Text;
                DLUrlPassword = DLPassword.Text;
            }
            else ///built-in db
            {
                // Built-in database: its panel is shown but disabled, and the change button gets a
                // different image from the one set in the resource block above.
                ReportSQLPanel.Visible = false;
                ReportBuiltInPanel.Visible = true;
                ReportBuiltInPanel.Enabled = false;
                panelSetupPath_BT_Change.Image = Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0114", culture)));
                ReportServiceDB_BuiltIn.Checked = true;
                ReportServiceDB_BuiltIn.Enabled = true;
                ReportServiceDB_SQL.Checked = false;
                // The data folder is read only when the report-database properties file exists.
                // Otherwise textBox1 keeps its designer text.
                if (System.IO.File.Exists(GetParameter.installpath() + "\\ZeusReportDB\\etc\\zeus-reportDB.properties") == true)
                {
                    string configDB = "";
                    System.IO.StreamReader objReader = System.IO.File.OpenText(GetParameter.installpath() + "\\ZeusReportDB\\etc\\zeus-reportDB.properties");
                    ArrayList content = new ArrayList();
                    try
                    {
                        while ((configDB = objReader.ReadLine()) != null)
                        {
                            string[] arr = configDB.Split('=');
                            // Unlike in the job file, the key is trimmed before it is compared.
                            // Only the piece up to any next '=' is used as the value.
                            if (arr[0].Trim() == "derby.system.home")
                            {
                                // Doubled backslashes from the properties format are collapsed, so
                                // C:\\Report\\data becomes C:\Report\data.
                                textBox1.Text = arr[1].Replace("\\\\", "\\");
                            }
                        }
                        objReader.Close();
                    }
                    catch (Exception etch)
                    {
                        // On a read error the reader is closed here as well, because the Close in
                        // the try is skipped once an exception is thrown.
                        objReader.Close();
                        ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L043", ServerInstallation.culture), etch);
                    }
                }
            }
            // Both FreshBlanks methods run after every branch, so they see the control values left
            // by whichever mode was chosen.
            FreshBlanks_RCSQLDB();
            FreshBlanks_RCSQLDBAudit();
        }
    }

}
