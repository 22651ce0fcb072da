/*
 * Validates and tests the connection settings on the report configuration form: the job database,
 * the audit database and the report web service URL. Each Test button handler checks its enabled
 * input fields in order. It stops at the first empty or loopback value with a modal ErrorForm and
 * puts focus on that field. Otherwise it starts two background threads, one showing a spinner
 * image and one running the test. The tests call AveSQL.SQLcheck or a deploy helper and report the
 * outcome by switching spinner, success and failure images through setters that marshal calls to
 * the UI thread. Host and authentication change handlers enable or clear the credential fields,
 * and that choice decides which SQLcheck overload the database tests use.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Text;
using System.Resources;
using System.Threading;
using System.Net;

using Microsoft.Win32;
using AveReportTemplateDeployment;

namespace ElbeTix
{
    /// <summary>
    /// Summary description for ReportConfiguration.
    /// </summary>
    public partial class ReportConfiguration : System.Windows.Forms.Form
    {
        #region RCmouseMove
        /// <summary>
        /// Moves the form while the left button is held. The first move event records the cursor
        /// position, in form coordinates, as an anchor. Later events shift Location by the cursor's
        /// offset from that anchor. Because the form follows the cursor, the offset falls back
        /// toward zero and the anchor stays valid for the whole drag. Example: anchor (10,10) and
        /// an event at (15,12) move the form 5 pixels right and 2 pixels down.
        /// </summary>
        private void ErrorForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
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
                    // toBlock flips on every event after the anchor is set, so only every other
                    // move event changes Location.
                    if (!toBlock)
                        Location = new Point(this.Location.X + e.X - prevLeftClick.X, this.Location.Y + e.Y - prevLeftClick.Y);

                    toBlock = !toBlock;
                }
                return;
            }

            // Any move without the left button re-arms the anchor. The next drag then starts from
            // a fresh point instead of jumping by the distance covered since the last drag.
            this.isFirst = true;
        }
        #endregion
        #region RCInterface
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The flag is cleared before Close, so it already reads false by the time the form has
            // closed through Cancel.
            IsRCSQL = false;
            this.Close();
        }
        /// <summary>
        /// Every Set* helper follows one pattern. Called off the UI thread, it posts itself to the
        /// control's thread with BeginInvoke, passing the same arguments, and returns at once.
        /// Called on the UI thread, it sets the property directly. A worker thread therefore cannot
        /// assume the change has happened when the call returns.
        /// </summary>
        private void SetLabel(bool en, Label l)
        {
            if (l.InvokeRequired)
            {
                LabelSet d = new LabelSet(SetLabel);
                // BeginInvoke is asynchronous, unlike the Invoke used by RunOnUI, so the worker
                // does not wait for the UI thread.
                l.BeginInvoke(d, new object[] { en, l });
            }
            else
            {
                l.Visible = en;
            }
        }
        private void SetTextBoxEnable(bool en, TextBox t)
        {
            if (t.InvokeRequired)
            {
                TextBoxEnableSet d = new TextBoxEnableSet(SetTextBoxEnable);
                t.BeginInvoke(d, new object[] { en, t });

            }
            else
            {
                t.Enabled = en;
            }
        }
        private void SetTextBoxVisible(bool en, TextBox t)
        {
            if (t.InvokeRequired)
            {
                TextBoxVisibleSet d = new TextBoxVisibleSet(SetTextBoxVisible);
                t.BeginInvoke(d, new object[] { en, t });


            }
            else
            {
                t.Visible = en;
            }
        }
        private void SetCombBoxEnable(bool en, ComboBox c)
        {
            if (c.InvokeRequired)
            {
                CombBoxEnableSet d = new CombBoxEnableSet(SetCombBoxEnable);
                c.BeginInvoke(d, new object[] { en, c });

            }
            else
            {
                c.Enabled = en;
            }
        }
        private void SetCombBoxVisible(bool en, ComboBox c)
        {
            if (c.InvokeRequired)
            {
                CombBoxVisibleSet d = new CombBoxVisibleSet(SetCombBoxVisible);
                c.BeginInvoke(d, new object[] { en, c });
            }
            else
            {
                c.Visible = en;
            }
        }
        private void SetButtonVisible(bool en, AveButton b)
        {
            if (b.InvokeRequired)
            {
                ButtonVisibleSet d = new ButtonVisibleSet(SetButtonVisible);
                b.BeginInvoke(d, new object[] { en, b });
            }
            else
            {
                b.Visible = en;
            }
        }
        private void SetCheckBoxVisible(bool en, AveCheckBox ch)
        {
            if (ch.InvokeRequired)
            {
                CheckBoxVisibleSet d = new CheckBoxVisibleSet(SetCheckBoxVisible);
                ch.BeginInvoke(d, new object[] { en, ch });
            }
            else
            {
                ch.Visible = en;
            }
        }

        private void panelDBServMedia_RB_DB_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region RCbutton
        #region RCButtonURLTest6
        /// <summary>
        /// Checks the fields in a fixed order: download URL, download user, download password, web
        /// service URL, service user, service password. A field is checked only while its control
        /// is enabled, so fields the form has disabled are skipped. The first failure shows a modal
        /// error, focuses that field and returns before any thread starts.
        /// </summary>
        private void RCSQLURLTest_Click(object sender, System.EventArgs e)
        {
            if ((DLURL.Enabled) && (DLURL.Text == ""))
            {
                ErrorForm errform = new ErrorForm();
                // L0116 to L0118 are resource keys looked up in rm for the current culture. The
                // message text lives in the resource file.
                errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0116", culture);
                errform.ShowDialog();
                this.DLURL.Focus();
                return;
            }


            if ((DLUser.Enabled) && (DLUser.Text == ""))
            {
                ErrorForm errform = new ErrorForm();
                errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0117", culture);
                errform.ShowDialog();
                this.DLUser.Focus();
                return;
            }


            if ((DLPassword.Enabled) && (DLPassword.Text == ""))
            {
                ErrorForm errform = new ErrorForm();
                errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0118", culture);
                errform.ShowDialog();
                this.DLPassword.Focus();
                return;
            }

            if (RCSQLURL.Enabled)
            {
                if (RCSQLURL.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Web Service URL is empty";
                    errform.ShowDialog();
                    this.RCSQLURL.Focus();
                    return;
                }
                else
                {
                    if (RCSQLURL.Text.IndexOf("127.0.0.1") > 0 || RCSQLURL.Text.IndexOf("localhost") > 0)
                    {
                        ErrorForm errform = new ErrorForm();
                        errform.ErrorForm_LB_ErrorMessage.Text = "Loopback addresses (127.0.0.x) and localhost are not supported. Please provide an IP address or a host name.";
                        errform.ShowDialog();
                        this.RCSQLURL.Focus();
                        return;
                    }
                }
            }

            if (RCURLUser.Enabled && RCURLUser.Text == "")
            {
                ErrorForm errform = new ErrorForm();
                errform.ErrorForm_LB_ErrorMessage.Text = "User is empty";
                errform.ShowDialog();
                RCURLUser.Focus();
                return;
            }

            if (RCURLPassword.Enabled && RCURLPassword.Text == "")
            {
                ErrorForm errform = new ErrorForm();
                errform.ErrorForm_LB_ErrorMessage.Text = "Password is empty";
                errform.ShowDialog();
                RCURLPassword.Focus();
                return;
            }


            // Two background threads start together. loadPic6 shows the spinner, and TestUrlDB
            // hides it and shows the result image. IsBackground lets the process exit without
            // waiting for them. The click handler returns at once, so the UI stays responsive
            // during the test.
            loadpic6 = new Thread(new ThreadStart(loadPic6));
            loadpic6.IsBackground = true;
            loadpic6.Start();
            Thread testURLthread = new Thread(new ThreadStart(TestUrlDB));
            testURLthread.IsBackground = true;
            testURLthread.Start();
        }
        #endregion
        #region RCButwtonJobDBName4
        /// <summary>
        /// Job database test button. It follows the same validate-then-spawn pattern as the URL
        /// test, over host, user, password and database name. An empty host, user, password or
        /// name, or a loopback host, stops with an error and focuses that field.
        /// </summary>
        private void RCSQLDBNameTest_Click(object sender, System.EventArgs e)
        {
            if (RCSQLDBHost.Enabled)
            {

                if (RCSQLDBHost.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database Server Host is empty";
                    errform.ShowDialog();
                    this.RCSQLDBHost.Focus();
                    return;
                }
                // The loopback check applies only while the host box is enabled. It uses the
                // localized L0094 message instead of a literal string.
                if ((RCSQLDBHost.Text.IndexOf("127.0.0.1") != -1) || (RCSQLDBHost.Text.IndexOf("localhost") != -1))
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0094", culture);
                    errform.ShowDialog();
                    this.RCSQLDBHost.Focus();
                    return;
                }
            }


            if (RCSQLDBUser.Enabled)
            {

                if (RCSQLDBUser.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database User is empty";
                    errform.ShowDialog();
                    this.RCSQLDBUser.Focus();
                    return;
                }
            }

            if (RCSQLDBPassword.Enabled)
            {
                if (RCSQLDBPassword.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database Password is empty";
                    errform.ShowDialog();
                    this.RCSQLDBPassword.Focus();
                    return;
                }
            }
            if (RCSQLDBName.Enabled)
            {
                if (RCSQLDBName.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database is empty";
                    errform.ShowDialog();
                    this.RCSQLDBName.Focus();
                    return;
                }
            }
            // loadPic4 shows pictureBox4 as the spinner. TestJobDB later hides it and shows either
            // the right or the wrong image.
            loadpic4 = new Thread(new ThreadStart(loadPic4));
            loadpic4.IsBackground = true;
            loadpic4.Start();

            Thread testJobthread = new Thread(new ThreadStart(TestJobDB));
            testJobthread.IsBackground = true;
            testJobthread.Start();
        }

        #endregion

        #region testAuditDB5
        /// <summary>
        /// Audit database test button. It mirrors the job database handler, using the audit fields,
        /// spinner pictureBox5 and TestAudDB.
        /// </summary>
        private void RCSQLDBAuditNameTest_Click(object sender, System.EventArgs e)
        {
            if (RCSQLDBAuditHost.Enabled)
            {
                if (RCSQLDBAuditHost.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database Server Host is empty.";
                    errform.ShowDialog();
                    this.RCSQLDBAuditHost.Focus();
                    return;
                }
                // The loopback host is rejected only while the host box is enabled. When
                // FreshBlanks_RCSQLDBAudit has left the box enabled, a local host still has to be
                // given by name or IP.
                if ((RCSQLDBAuditHost.Text.IndexOf("127.0.0.1") != -1) || (RCSQLDBAuditHost.Text.IndexOf("localhost") != -1))
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0094", culture);
                    errform.ShowDialog();
                    this.RCSQLDBAuditHost.Focus();
                    return;
                }
            }
            if (RCSQLDBAuditUser.Enabled)
            {

                if (RCSQLDBAuditUser.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database User is empty.";
                    errform.ShowDialog();
                    this.RCSQLDBAuditUser.Focus();
                    return;
                }
            }
            if (RCSQLDBAuditPassword.Enabled)
            {
                if (RCSQLDBAuditPassword.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database Password is empty.";
                    errform.ShowDialog();
                    this.RCSQLDBAuditPassword.Focus();
                    return;
                }
            }
            if (RCSQLDBAuditName.Enabled)
            {
                if (RCSQLDBAuditName.Text == "")
                {
                    ErrorForm errform = new ErrorForm();
                    errform.ErrorForm_LB_ErrorMessage.Text = "Database is empty.";
                    errform.ShowDialog();
                    this.RCSQLDBAuditName.Focus();
                    return;
                }
            }

            loadpic5 = new Thread(new ThreadStart(loadPic5));
            loadpic5.IsBackground = true;
            loadpic5.Start();

            Thread testAudthread = new Thread(new ThreadStart(TestAudDB));
            testAudthread.IsBackground = true;
            testAudthread.Start();
        }

        /// <summary>
        /// loadPic4, loadPic5 and loadPic6 are thread entry points. Each does one SetPicVisible
        /// call, which from a worker thread is posted to the picture box's UI thread.
        /// </summary>
        private void loadPic4()
        {
            this.SetPicVisible(true, pictureBox4);
        }

        /// <summary>
        /// Runs the delegate synchronously on the UI thread. Invoke blocks until the delegate has
        /// finished, so values the delegate assigns to captured locals are ready as soon as RunOnUI
        /// returns. The database tests rely on this to snapshot the control values.
        /// </summary>
        private void RunOnUI(MethodInvoker m)
        {
            if (this.InvokeRequired)
                this.Invoke(m);
            else
                m();
        }


        private void loadPic5()
        {
            this.SetPicVisible(true, pictureBox5);
        }


        private void loadPic6()
        {
            this.SetPicVisible(true, pictureBox6);
        }
        //testjobDB
        private void TestJobDB()
        {

            // Job database test, run on a worker thread. Control values are copied into locals on
            // the UI thread first, and later steps read only these locals. The result is shown
            // through pictureBox4 (spinner) and the NorreZo right and wrong images.
            try
            {
                int authIndex = 0;
                bool userEnabled = false;
                String hostText = "", nameText = "", userText = "", passText = "";
                // The defaults above matter only if the delegate does not run. Invoke returns
                // after the delegate completes, so the locals hold the form's values by the next
                // line.
                RunOnUI(delegate
                {
                    authIndex = RCSQLDBAuthentication.SelectedIndex;
                    userEnabled = RCSQLDBUser.Enabled;
                    hostText = RCSQLDBHost.Text;
                    nameText = RCSQLDBName.Text;
                    userText = RCSQLDBUser.Text;
                    passText = RCSQLDBPassword.Text;
                });
                // Index 0 is the mode whose hint label asks for Domain\Username. Within it, a
                // disabled user box means FreshBlanks_RCSQLDB judged the host local and cleared
                // the credentials, so SQLcheck is called without a user or password.
                if (authIndex == 0)
                {
                    if (!userEnabled)
                    {
                        // Normalizes the host before connecting. Text from the first ':' is
                        // dropped, but an instance name after a backslash is re-appended.
                        // Examples: "srv:1433\INST" becomes "srv\INST", "srv:1433" becomes "srv",
                        // and "srv\INST" with no colon is unchanged. The same normalization is
                        // repeated in every branch below.
                        String tmpJhost = hostText;
                        if (hostText.IndexOf(":") != -1)
                        {
                            if (hostText.IndexOf("\\") != -1)
                            {
                                tmpJhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                            }
                            else
                            {
                                tmpJhost = hostText.Substring(0, hostText.IndexOf(":"));
                            }
                        }

                        if (AveSQL.SQLcheck(tmpJhost, nameText, ServerInstallation.mylog))
                        {
                            // On success, the spinner is hidden and only the right image is shown.
                            // The three calls are posted in this order from the worker thread.
                            SetPicVisible(false, pictureBox4);
                            SetPicVisible(true, panelSQLConfig_Pic_NorreZoRight);
                            SetPicVisible(false, panelSQLConfig_Pic_NorreZoWrong);
                        }
                        else
                        {
                            SetPicVisible(false, pictureBox4);
                            SetPicVisible(false, panelSQLConfig_Pic_NorreZoRight);
                            SetPicVisible(true, panelSQLConfig_Pic_NorreZoWrong);
                            // Focus must be set on the UI thread, so it goes through RunOnUI. The
                            // early return skips the code after the branch.
                            RunOnUI(delegate { this.RCSQLDBName.Focus(); });
                            return;
                        }
                    }
                    else
                    {
                        // When the user box is enabled but empty, neither inner branch runs. No
                        // check is made and no image changes.
                        if (userEnabled && userText != "")
                        {


                            // The user must contain a backslash to be split into domain and
                            // account. Without one, L0126 is shown modally on the UI thread and
                            // the test ends before any connection attempt.
                            if (userText.IndexOf('\\') < 0)
                            {
                                RunOnUI(delegate
                                {
                                    ErrorForm errform = new ErrorForm();
                                    errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0126", culture);
                                    errform.ShowDialog(this);
                                    this.RCSQLDBUser.Focus();
                                });
                                return;
                            }
                            else
                            {
                                // Split yields the domain before the first backslash and the
                                // account after it. For "CORP\svc", domain is "CORP" and user is
                                // "svc". Text after a second backslash is dropped.
                                String[] Tmpstr = userText.Split('\\');
                                String domain = Tmpstr[0];
                                String user = Tmpstr[1];
                                String pass = passText;
                                String tmpJhost = hostText;
                                if (hostText.IndexOf(":") != -1)
                                {

                                    if (hostText.IndexOf("\\") != -1)
                                    {
                                        tmpJhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                                    }
                                    else
                                    {
                                        tmpJhost = hostText.Substring(0, hostText.IndexOf(":"));
                                    }
                                }
                                // The overload with user and domain receives the account and
                                // domain separately, plus the typed password.
                                if (AveSQL.SQLcheck(tmpJhost, nameText, user, domain, pass, ServerInstallation.mylog))
                                {
                                    SetPicVisible(false, pictureBox4);
                                    SetPicVisible(true, panelSQLConfig_Pic_NorreZoRight);
                                    SetPicVisible(false, panelSQLConfig_Pic_NorreZoWrong);

                                }
                                else
                                {
                                    SetPicVisible(false, pictureBox4);
                                    SetPicVisible(false, panelSQLConfig_Pic_NorreZoRight);
                                    SetPicVisible(true, panelSQLConfig_Pic_NorreZoWrong);
                                    RunOnUI(delegate { this.RCSQLDBName.Focus(); });
                                    return;
                                }

                            }
                        }


                    }



                }
                else
                {
                    // Any index other than 0 passes the user and password text directly to the
                    // user/password SQLcheck overload. The same host normalization applies first.
                    String tmpJhost = hostText;
                    if (hostText.IndexOf(":") != -1)
                    {
                        if (hostText.IndexOf("\\") != -1)
                        {
                            tmpJhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                        }
                        else
                        {
                            tmpJhost = hostText.Substring(0, hostText.IndexOf(":"));
                        }
                    }
                    if (AveSQL.SQLcheck(tmpJhost, nameText, userText, passText, ServerInstallation.mylog))
                    {
                        SetPicVisible(false, pictureBox4);
                        SetPicVisible(true, panelSQLConfig_Pic_NorreZoRight);
                        SetPicVisible(false, panelSQLConfig_Pic_NorreZoWrong);
                    }
                    else
                    {
                        SetPicVisible(false, pictureBox4);
                        SetPicVisible(false, panelSQLConfig_Pic_NorreZoRight);
                        SetPicVisible(true, panelSQLConfig_Pic_NorreZoWrong);
                        RunOnUI(delegate { this.RCSQLDBName.Focus(); });
                        return;
                    }

                }
            }
            catch (SqlException a)
            {
                // L046 is a log resource key. The exception is logged with its stack, and then the
                // failure image replaces the spinner.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), a);
                SetPicVisible(false, pictureBox4);
                SetPicVisible(false, panelSQLConfig_Pic_NorreZoRight);
                SetPicVisible(true, panelSQLConfig_Pic_NorreZoWrong);
                // The dialog is shown through RunOnUI with the form as owner. Any exception thrown
                // while showing it is swallowed, so the worker thread ends quietly instead of
                // raising an unhandled exception on a background thread.
                try
                {
                    RunOnUI(delegate
                    {
                        ErrorForm errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = a.Message;
                        errorform.ShowDialog(this);
                    });
                }
                catch { }
            }

            catch (Exception a)
            {
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), a);
                SetPicVisible(false, pictureBox4);
                SetPicVisible(false, panelSQLConfig_Pic_NorreZoRight);
                SetPicVisible(true, panelSQLConfig_Pic_NorreZoWrong);
                try
                {
                    RunOnUI(delegate
                    {
                        ErrorForm errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = a.Message;
                        errorform.ShowDialog(this);
                    });
                }
                catch { }

            }
        }
        //testauddb
        private void TestAudDB()
        {
            // Audit database test, run on a worker thread. It repeats TestJobDB step for step
            // against the audit fields, spinner pictureBox5 and the Auditor right and wrong
            // images. A change to the host parsing or the authentication branches in one test
            // usually needs the same change in the other.
            try
            {
                int authIndex = 0;
                bool userEnabled = false;
                String hostText = "", nameText = "", userText = "", passText = "";
                // Values are copied on the UI thread before use, because this method runs on a
                // worker thread.
                RunOnUI(delegate
                {
                    authIndex = RCSQLDBAuditAuthentication.SelectedIndex;
                    userEnabled = RCSQLDBAuditUser.Enabled;
                    hostText = RCSQLDBAuditHost.Text;
                    nameText = RCSQLDBAuditName.Text;
                    userText = RCSQLDBAuditUser.Text;
                    passText = RCSQLDBAuditPassword.Text;
                });
                if (authIndex == 0)
                {
                    // A disabled user box here comes from FreshBlanks_RCSQLDBAudit, whose rule
                    // also depends on the reporting and same-computer checkboxes.
                    if (!userEnabled)
                    {
                        // Same colon and instance handling as in the job test. For example,
                        // "db01:1433\AUD" becomes "db01\AUD".
                        String tmpAhost = hostText;
                        if (hostText.IndexOf(":") != -1)
                        {
                            if (hostText.IndexOf("\\") != -1)
                            {
                                tmpAhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                            }
                            else
                            {
                                tmpAhost = hostText.Substring(0, hostText.IndexOf(":"));
                            }
                        }
                        if (AveSQL.SQLcheck(tmpAhost, nameText, ServerInstallation.mylog))
                        {
                            SetPicVisible(false, pictureBox5);
                            SetPicVisible(true, panelSQLConfig_Pic_AuditorRight);
                            SetPicVisible(false, panelSQLConfig_Pic_AuditorWrong);
                        }
                        else
                        {
                            SetPicVisible(false, pictureBox5);
                            SetPicVisible(false, panelSQLConfig_Pic_AuditorRight);
                            SetPicVisible(true, panelSQLConfig_Pic_AuditorWrong);
                            RunOnUI(delegate { this.RCSQLDBAuditName.Focus(); });
                            return;
                        }
                    }
                    else
                    {
                        if (userEnabled && userText != "")
                        {


                            // A name without a backslash cannot yield a domain. L0126 is shown and
                            // the test ends with the spinner still visible.
                            if (userText.IndexOf('\\') < 0)
                            {
                                RunOnUI(delegate
                                {
                                    ErrorForm errform = new ErrorForm();
                                    errform.ErrorForm_LB_ErrorMessage.Text = (string)rm.GetString("L0126", culture);
                                    errform.ShowDialog(this);
                                    this.RCSQLDBAuditUser.Focus();
                                });
                                return;
                            }
                            else
                            {
                                // Splits the audit user into domain and account, for example
                                // "CORP\audit" into "CORP" and "audit".
                                String[] Tmpstr = userText.Split('\\');
                                String domain = Tmpstr[0];
                                String user = Tmpstr[1];
                                String pass = passText;
                                String tmpAhost = hostText;
                                if (hostText.IndexOf(":") != -1)
                                {

                                    if (hostText.IndexOf("\\") != -1)
                                    {
                                        tmpAhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                                    }
                                    else
                                    {
                                        tmpAhost = hostText.Substring(0, hostText.IndexOf(":"));
                                    }
                                }
                                if (AveSQL.SQLcheck(tmpAhost, nameText, user, domain, pass, ServerInstallation.mylog))
                                {
                                    SetPicVisible(false, pictureBox5);
                                    SetPicVisible(true, panelSQLConfig_Pic_AuditorRight);
                                    SetPicVisible(false, panelSQLConfig_Pic_AuditorWrong);

                                }
                                else
                                {
                                    SetPicVisible(false, pictureBox5);
                                    SetPicVisible(false, panelSQLConfig_Pic_AuditorRight);
                                    SetPicVisible(true, panelSQLConfig_Pic_AuditorWrong);
                                    RunOnUI(delegate { this.RCSQLDBAuditName.Focus(); });
                                    return;
                                }

                            }
                        }


                    }

                }
                else
                {
                    String tmpAhost = hostText;
                    if (hostText.IndexOf(":") != -1)
                    {
                        if (hostText.IndexOf("\\") != -1)
                        {
                            tmpAhost = hostText.Substring(0, hostText.IndexOf(":")) + "\\" + hostText.Substring(hostText.IndexOf("\\") + 1);
                        }
                        else
                        {
                            tmpAhost = hostText.Substring(0, hostText.IndexOf(":"));
                        }
                    }
                    // For non-zero authentication indexes, the audit user and password are passed
                    // as typed.
                    if (AveSQL.SQLcheck(tmpAhost, nameText, userText, passText, ServerInstallation.mylog))
                    {
                        SetPicVisible(false, pictureBox5);
                        SetPicVisible(true, panelSQLConfig_Pic_AuditorRight);
                        SetPicVisible(false, panelSQLConfig_Pic_AuditorWrong);
                    }
                    else
                    {
                        SetPicVisible(false, pictureBox5);
                        SetPicVisible(false, panelSQLConfig_Pic_AuditorRight);
                        SetPicVisible(true, panelSQLConfig_Pic_AuditorWrong);
                        RunOnUI(delegate { this.RCSQLDBAuditName.Focus(); });
                        return;
                    }

                }
            }
            catch (SqlException a)
            {
                // Logs under the same L046 key as the job test, then shows the audit failure image
                // and the exception message.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), a);
                SetPicVisible(false, pictureBox5);
                SetPicVisible(false, panelSQLConfig_Pic_AuditorRight);
                SetPicVisible(true, panelSQLConfig_Pic_AuditorWrong);
                try
                {
                    RunOnUI(delegate
                    {
                        ErrorForm errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = a.Message;
                        errorform.ShowDialog(this);
                    });
                }
                catch { }
            }

            catch (Exception a)
            {
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L046", ServerInstallation.culture), a);
                SetPicVisible(false, pictureBox5);
                SetPicVisible(false, panelSQLConfig_Pic_AuditorRight);
                SetPicVisible(true, panelSQLConfig_Pic_AuditorWrong);
                try
                {
                    RunOnUI(delegate
                    {
                        ErrorForm errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = a.Message;
                        errorform.ShowDialog(this);
                    });
                }
                catch { }

            }
        }
        //testurl
        private void TestUrlDB()
        {
            // URL and report deployment test, run on a worker thread. It builds a deploy helper
            // from the service credentials, the audit database credentials and the rdl folder,
            // then calls Test. The outcome is shown with pictureBox3 for success and pictureBox2
            // for failure, and spinner pictureBox6 is hidden either way.
            try
            {
                String tmp = RCURLUser.Text.ToString();
                String[] username;
                String user;
                String domain;
                String path;
                int methodtest;
                char[] splitter = { '\\' };
                // The service user must be in Domain\User form. Without a backslash, username[1]
                // throws IndexOutOfRangeException, which the catch below turns into the failure
                // image.
                username = tmp.Split(splitter);
                domain = username[0];
                user = username[1];
                // The rdl folder is built under the install path, for example
                // "<install>\ZeusJob\rdls\". The trailing backslash means file names can be
                // appended directly.
                path = GetParameter.installpath() + "\\ZeusJob\\rdls\\";
                methodtest = 0;
                // methodtest becomes 0 when the audit user has a backslash after its first
                // character, as in "CORP\audit", and 1 otherwise. Both helper constructors receive
                // it.
                if (RCSQLDBAuditUser.Text.IndexOf("\\") > 0)
                {
                    methodtest = 0;
                }
                else
                {
                    methodtest = 1;
                }
                // SPIntegrated chooses the helper type. The 2006 helper's Test takes host,
                // database, rdl path and the download URL. The other helper's Test takes the rdl
                // path first and no download URL. The argument orders differ between the two
                // calls.
                if (SPIntegrated.Checked)
                {
                    // The helper is stored in a field rather than a local, so the instance
                    // outlives this test call.
                    helper06 = new DeployHelper2006(user, RCURLPassword.Text, domain, RCSQLURL.Text, RCSQLDBAuditUser.Text, RCSQLDBAuditPassword.Text, methodtest);
                    if (helper06.Test(RCSQLDBAuditHost.Text.ToString(), RCSQLDBAuditName.Text.ToString(), path, DLURL.Text.ToString()))
                    {
                        SetPicVisible(false, pictureBox6);
                        SetPicVisible(true, pictureBox3);
                        SetPicVisible(false, pictureBox2);
                    }
                    else
                    {
                        SetPicVisible(false, pictureBox6);
                        SetPicVisible(false, pictureBox3);
                        SetPicVisible(true, pictureBox2);
                    }
                }
                else
                {
                    helper = new DeployHelper(user, RCURLPassword.Text, domain, RCSQLURL.Text, RCSQLDBAuditUser.Text, RCSQLDBAuditPassword.Text, methodtest);

                    if (helper.Test(path, RCSQLDBAuditHost.Text.ToString(), RCSQLDBAuditName.Text.ToString()))
                    {
                        SetPicVisible(false, pictureBox6);
                        SetPicVisible(true, pictureBox3);
                        SetPicVisible(false, pictureBox2);
                    }
                    else
                    {
                        SetPicVisible(false, pictureBox6);
                        SetPicVisible(false, pictureBox3);
                        SetPicVisible(true, pictureBox2);
                    }
                }

            }
            catch (Exception e)
            {
                // Every exception, including a failed user split or a helper failure, is logged
                // under L058 and ends with the failure image.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L058", ServerInstallation.culture), e);
                SetPicVisible(false, pictureBox6);
                SetPicVisible(false, pictureBox3);
                SetPicVisible(true, pictureBox2);
            }
        }
        /// <summary>
        /// Same marshalling pattern as the other Set* helpers. It is called from worker threads by
        /// every test method, so each image change is posted asynchronously.
        /// </summary>
        private void SetPicVisible(bool en, PictureBox pb)
        {
            if (pb.InvokeRequired)
            {
                PictureBoxVisibleSet d = new PictureBoxVisibleSet(SetPicVisible);
                pb.BeginInvoke(d, new object[] { en, pb });
            }
            else
            {
                pb.Visible = en;
            }
        }
        #endregion
        #region FreshBlanks
        /// <summary>
        /// Every edit to the job database host re-evaluates whether the credential fields apply.
        /// </summary>
        private void RCSQLDBHost_TextChanged(object sender, EventArgs e)
        {

            FreshBlanks_RCSQLDB();
        }
        /// <summary>
        /// Decides whether the job database needs credentials. In mode 0, a host that
        /// RegeXCheck.CheckLocalhost reports as local, or that contains ".\", disables and clears
        /// the user and password. TestJobDB then takes the no-credential SQLcheck path, and the
        /// Test button skips validation of the disabled fields. Other hosts, or any other mode,
        /// enable them.
        /// </summary>
        private void FreshBlanks_RCSQLDB()
        {
            try
            {
                String myName = "";
                String TmpJhost = RCSQLDBHost.Text;
                myName = System.Environment.MachineName;
                myName.ToLower();
                // This resolution runs before the enable logic. If it throws, the catch logs L059
                // and the fields keep their current state.
                IPHostEntry myHost = Dns.Resolve(myName);

                if (myHost.AddressList.Length > 0)
                {
                    myHost.AddressList[0].ToString();
                }


                if (RCSQLDBAuthentication.SelectedIndex == 0)
                {
                    // The full host text is checked, instance name included. The audit version
                    // strips the instance part first.
                    if (RegeXCheck.CheckLocalhost(TmpJhost, ServerInstallation.mylog) || (RCSQLDBHost.Text.IndexOf(".\\") != -1))
                    {
                        RCSQLDBUser.Enabled = false;
                        // Text is cleared together with disabling, so no stale credential is kept
                        // when the host becomes local.
                        RCSQLDBUser.Text = "";
                        RCSQLDBHost.Refresh();
                        RCSQLDBPassword.Enabled = false;
                        RCSQLDBPassword.Text = "";
                        RCSQLDBPassword.Refresh();

                    }
                    else
                    {
                        RCSQLDBUser.Enabled = true;
                        RCSQLDBHost.Refresh();
                        RCSQLDBPassword.Enabled = true;
                        RCSQLDBPassword.Refresh();
                    }
                }
                else
                {
                    // Outside mode 0, credentials are required regardless of the host, so both
                    // fields are enabled.
                    RCSQLDBUser.Enabled = true;
                    RCSQLDBHost.Refresh();
                    RCSQLDBPassword.Enabled = true;
                    RCSQLDBPassword.Refresh();
                }
            }
            catch (Exception e)
            {
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L059", ServerInstallation.culture), e);
            }
        }
        #endregion
        #region AU/JobDBauthchanged
        /// <summary>
        /// Switching the authentication mode clears the user and password first, so credentials
        /// typed for one mode are not reused in the other.
        /// </summary>
        private void RCSQLDBAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            RCSQLDBUser.Text = "";
            RCSQLDBPassword.Text = "";
            try
            {
                String myName = "";
                myName = System.Environment.MachineName;
                myName.ToLower();
                IPHostEntry myHost = Dns.Resolve(myName);

                if (myHost.AddressList.Length > 0)
                {
                    myHost.AddressList[0].ToString();
                }
                // Index 0 only changes the labels, showing a Domain\Username hint. The enabled
                // state of the fields is left as it was.
                if (RCSQLDBAuthentication.SelectedIndex == 0)
                {
                    RCSQLlabel5.Text = "Example:Domain\\Username";
                    RCSQLlabel5.Refresh();
                    RCSQLlabel6.Text = "Password:";
                    RCSQLlabel6.Refresh();

                }
                else
                {
                    RCSQLlabel5.Text = "Database User :";
                    RCSQLlabel5.Refresh();
                    RCSQLlabel6.Text = "Password:";
                    RCSQLlabel6.Refresh();

                    // Other modes force the fields on, even for a local host.
                    RCSQLDBUser.Enabled = true;
                    RCSQLDBHost.Refresh();
                    RCSQLDBPassword.Enabled = true;
                    RCSQLDBPassword.Refresh();




                }
            }
            catch (Exception e1)
            {
                // Failures, including from the resolution above, are logged under L060. Label or
                // field changes not yet made are then skipped.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L060", ServerInstallation.culture), e1);
            }
        }

        /// <summary>
        /// Every edit to the audit host re-evaluates whether the audit credential fields apply.
        /// </summary>
        private void RCSQLDBAuditHost_TextChanged(object sender, EventArgs e)
        {
            FreshBlanks_RCSQLDBAudit();

        }
        /// <summary>
        /// Audit counterpart of FreshBlanks_RCSQLDB, with two differences. The part of the host
        /// from the first backslash is removed before the local check. Even a local host keeps its
        /// credentials enabled when UseSQLReporting is checked and cb_SameCom is not.
        /// </summary>
        private void FreshBlanks_RCSQLDBAudit()
        {
            try
            {
                String myName = "";
                myName = System.Environment.MachineName;
                myName.ToLower();
                IPHostEntry myHost = Dns.Resolve(myName);

                if (myHost.AddressList.Length > 0)
                {
                    myHost.AddressList[0].ToString();
                }


                if (RCSQLDBAuditAuthentication.SelectedIndex == 0)
                {
                    String TmpAhost = RCSQLDBAuditHost.Text;
                    // Only a backslash after the first character triggers the cut. For example,
                    // "MYPC\SQLEXPRESS" is tested as "MYPC", while ".\SQLEXPRESS" is caught by the
                    // ".\" test instead.
                    if (RCSQLDBAuditHost.Text.IndexOf("\\") > 0)
                    {
                        TmpAhost = RCSQLDBAuditHost.Text.Substring(0, RCSQLDBAuditHost.Text.IndexOf("\\"));
                    }
                    if (RegeXCheck.CheckLocalhost(TmpAhost, ServerInstallation.mylog) || (RCSQLDBAuditHost.Text.IndexOf(".\\") != -1))
                    {
                        // The condition holds when reporting is off, or when reporting is on and
                        // the same-computer box is checked. Only then are the local host's
                        // credentials cleared and disabled.
                        if (!UseSQLReporting.Checked || (UseSQLReporting.Checked && cb_SameCom.Checked))
                        {
                            RCSQLDBAuditUser.Enabled = false;
                            RCSQLDBAuditUser.Text = "";
                            RCSQLDBAuditHost.Refresh();
                            RCSQLDBAuditPassword.Enabled = false;
                            RCSQLDBAuditPassword.Text = "";
                            RCSQLDBAuditPassword.Refresh();
                        }
                        else
                        {
                            RCSQLDBAuditUser.Enabled = true;
                            RCSQLDBAuditHost.Refresh();
                            RCSQLDBAuditPassword.Enabled = true;
                            RCSQLDBAuditPassword.Refresh();
                        }
                    }
                    else
                    {
                        RCSQLDBAuditUser.Enabled = true;
                        RCSQLDBAuditHost.Refresh();
                        RCSQLDBAuditPassword.Enabled = true;
                        RCSQLDBAuditPassword.Refresh();
                    }
                }
                else
                {
                    // Modes other than 0 always need audit credentials.
                    RCSQLDBAuditUser.Enabled = true;
                    RCSQLDBAuditHost.Refresh();
                    RCSQLDBAuditPassword.Enabled = true;
                    RCSQLDBAuditPassword.Refresh();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged under L061. The fields then keep whatever state they had
                // when the exception occurred.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L061", ServerInstallation.culture), e);
            }
        }

        /// <summary>
        /// Audit counterpart of the job authentication handler. It clears the audit credentials,
        /// then sets labels 11 and 12 and the field states for the chosen mode.
        /// </summary>
        private void RCSQLDBAuditAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            RCSQLDBAuditUser.Text = "";
            RCSQLDBAuditPassword.Text = "";
            try
            {
                String myName = "";
                myName = System.Environment.MachineName;
                myName.ToLower();
                IPHostEntry myHost = Dns.Resolve(myName);

                if (myHost.AddressList.Length > 0)
                {
                    myHost.AddressList[0].ToString();
                }
                // Index 0 only changes the labels to the Domain\Username hint. The enabled state
                // set earlier by FreshBlanks_RCSQLDBAudit is left unchanged.
                if (RCSQLDBAuditAuthentication.SelectedIndex == 0)
                {
                    RCSQLlabel11.Text = "Example:Domain\\Username";
                    RCSQLlabel11.Refresh();
                    RCSQLlabel12.Text = "Password:";
                    RCSQLlabel12.Refresh();

                }
                else
                {
                    RCSQLlabel11.Text = "Database User :";
                    RCSQLlabel11.Refresh();
                    RCSQLlabel12.Text = "Password:";
                    RCSQLlabel12.Refresh();

                    // Other modes force the audit user and password on.
                    RCSQLDBAuditUser.Enabled = true;
                    RCSQLDBAuditHost.Refresh();
                    RCSQLDBAuditPassword.Enabled = true;
                    RCSQLDBAuditPassword.Refresh();




                }
            }
            catch (Exception e1)
            {
                // Exceptions are logged under L062.
                ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L062", ServerInstallation.culture), e1);
            }
        }
        #endregion
        #endregion

    }
}
