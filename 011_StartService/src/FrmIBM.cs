/*
 * Shows a borderless progress window that starts a fixed series of Windows services one at a time
 * and reports each row as Started, False or N/A. On load the form reads which services are enabled
 * from a configuration element, then a background thread starts each enabled one through
 * AveManagerService. Meanwhile a Forms timer ticking on the UI thread animates that row's status
 * label and progress bar. Worker and timer share instServiceNumber (which row to animate) and
 * labelState (dot count), and the worker changes controls only through Invoke-based setters. A
 * parallel set of fields, rows, timer and method covers a second group of five services, whose
 * flags come from the installed-service list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using ElbeTix;
using System.Xml;
using System.Net.Sockets;
using System.ServiceProcess;

namespace StartService
{
    public partial class FrmIBM : Form
    {
        /// <summary>
        /// Static flag. buttonClose_Click decides on FrmMain.canclose, a different field, and not
        /// on this one.
        /// </summary>
        public static bool canclose = false;
        /// <summary>
        /// Confirmation dialog for the close button. A new one is created on each click and
        /// disposed as soon as ShowDialog returns.
        /// </summary>
        private YNForm ynForm;
        /// <summary>
        /// Selects which row timer_InstService_Tick animates: 1 web, 2 control, 3 search, 4 media.
        /// The start value 0 matches no case, so the timer, already enabled by the designer, does
        /// nothing until Install5Service picks a row.
        /// </summary>
        public int instServiceNumber = 0;
        /// <summary>
        /// Row selector for timer_InstService4_Tick over the second group: 1 web, 2 DB, 3 patch, 4
        /// media, 5 network. Install4Service sets it just before starting that timer for each row.
        /// </summary>
        public int instServiceNumber4 = 0;
        /// <summary>
        /// Client-area point where the current left-button drag began. It is the anchor against
        /// which later mouse positions are measured to move the window.
        /// </summary>
        private Point prevLeftClick;
        private string flag = "";
        /// <summary>
        /// Flips on every drag event after the first, so only every other MouseMove repositions the
        /// window. It starts true, so the first event after the grab point is recorded is skipped.
        /// </summary>
        private bool toBlock = true;
        /// <summary>
        /// True until the first left-button MouseMove of a drag records the anchor. Any move with
        /// the left button up sets it back to true.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// One shared generator supplies the 1-or-2 step for the rows whose bars advance by a
        /// random amount on each tick.
        /// </summary>
        private Random random = new Random();
        /// <summary>
        /// Dot counter for the first group's animated label, cycling 1, 2, 0 for one, two and three
        /// dots. All four rows share it, and the worker resets it to 0 after each successful start
        /// so the next row begins at one dot.
        /// </summary>
        public int labelState = 0;
        /// <summary>
        /// Same dot counter for the second group, stepped by timer_InstService4_Tick and reset to 0
        /// by Install4Service after each successful start.
        /// </summary>
        public int labelState4 = 0;
        /// <summary>
        /// Event log writer for the local machine ("." is the local computer) with a fixed log and
        /// source. BinderService writes its configuration errors here.
        /// </summary>
        public static EventLog mylog = new EventLog("IBM TSM for SP", ".", "IBMStartService");
        /// <summary>
        /// Manual-reset event, created unsignalled. Install4Service resets it when it begins and
        /// sets it after its last row. Any thread waiting on it stays blocked until then, and once
        /// set it releases every waiter until it is reset again.
        /// </summary>
        public static EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Enable flags for the first group, held as strings. Exactly "1" means the row is
        /// attempted, any other value leaves it N/A. They start at "0" and BinderService only ever
        /// raises them to "1".
        /// </summary>
        public static string WFEService = "0";
        public static string MediaService = "0";
        public static string JobService = "0";
        public static string SearchService = "0";
        /// <summary>
        /// Enable flags for the second group. BinderService4 sets a flag to "1" when a service with
        /// the matching display name exists, and no code in this class sets one back to "0".
        /// </summary>
        private static string DB = "0";
        private static string network = "0";
        private static string media = "0";
        private static string web = "0";
        private static string patch = "0";
        /// <summary>
        /// Delegate types used to marshal the control setters onto the UI thread. Each setter
        /// builds a delegate of the type whose signature matches its own parameter, so one type can
        /// serve several setters. For example, MyDelegate46 wraps four different string setters and
        /// MyDelegate11 wraps four int setters.
        /// </summary>
        public delegate void MyDelegate(string text);//Define delegate for display
        public delegate void MyDelegate2(string text);//Define delegate for display 
        public delegate void MyDelegate3(bool en);//Define delegate for display 
        public delegate void MyDelegate4(Image im);//Define delegate for display 
        public delegate void MyDelegate5(int value);//Define delegate for display 
        public delegate void MyDelegate9(bool en);
        public delegate void MyDelegate11(int value);//Define delegate for display 
        public delegate void MyDelegate12(string text);//Define delegate for display 
        public delegate void MyDelegate13(Color text);//Define delegate for display 
        public delegate void MyDelegate14(Color text);//Define delegate for display 
        public delegate void MyDelegate15(bool en);//Define delegate for display 
        public delegate void MyDelegate16(string text);//Define delegate for display 
        public delegate void MyDelegate17(Color text);//Define delegate for display 
        public delegate void MyDelegate21(int value);//Define delegate for display 
        public delegate void MyDelegate22(string text);//Define delegate for display 
        public delegate void MyDelegate23(Color text);//Define delegate for display 
        public delegate void MyDelegate24(Color text);//Define delegate for display 
        public delegate void MyDelegate25(bool en);//Define delegate for display 
        public delegate void MyDelegate26(string text);//Define delegate for display 
        public delegate void MyDelegate27(Color text);//Define delegate for display 
        public delegate void MyDelegate31(int value);//Define delegate for display 
        public delegate void MyDelegate32(string text);//Define delegate for display 
        public delegate void MyDelegate33(Color text);//Define delegate for display 
        public delegate void MyDelegate34(Color text);//Define delegate for display 
        public delegate void MyDelegate35(bool en);//Define delegate for display 
        public delegate void MyDelegate36(string text);//Define delegate for display 
        public delegate void MyDelegate37(Color text);//Define delegate for display 
        public delegate void MyDelegate41(int value);//Define delegate for display 
        public delegate void MyDelegate42(string text);//Define delegate for display 
        public delegate void MyDelegate43(Color text);//Define delegate for display 
        public delegate void MyDelegate44(Color text);//Define delegate for display 
        public delegate void MyDelegate45(bool en);//Define delegate for display 
        public delegate void MyDelegate46(string text);//Define delegate for display 
        public delegate void MyDelegate47(Color text);//Define delegate for display 
        public delegate void MyDelegate51(int value);//Define delegate for display 
        public delegate void MyDelegate52(string text);//Define delegate for display 
        public delegate void MyDelegate53(Color text);//Define delegate for display 
        public delegate void MyDelegate54(Color text);//Define delegate for display 
        public delegate void MyDelegate55(bool en);//Define delegate for display 
        public delegate void MyDelegate56(string text);//Define delegate for display 
        public delegate void MyDelegate57(Color text);//Define delegate for display 
        /// <summary>
        /// The types from here down follow the same pattern. Invoke only needs a matching
        /// signature, so the number in a type's name does not tie it to any particular control.
        /// </summary>
        public delegate void MyDelegate58(bool cn);//Define delegate for display 
        public delegate void MyDelegate59(bool cn);
        public delegate void MyDelegate60(bool cn);
        public delegate void MyDelegate61(bool cn);
        public delegate void MyDelegate62(Image im);
        public delegate void MyDelegate63(bool cn);
        public delegate void MyDelegate64(Color text);
        public delegate void MyDelegate65(Color text);
        public delegate void MyDelegate66(string text);
        public delegate void MyDelegate67(int value);
        public delegate void MyDelegate68(bool en);
        public delegate void MyDelegate69(Image im);
        public delegate void MyDelegate70(bool en);
        public delegate void MyDelegate71(Color text);
        public delegate void MyDelegate72(Color text);
        public delegate void MyDelegate73(int value);
        public delegate void MyDelegate74(bool en);
        public delegate void MyDelegate75(string text);
        public delegate void MyDelegate76(string text);
        public delegate void MyDelegate77(Color text);
        public delegate void MyDelegate78(string text);

        public FrmIBM()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls, the borderless style and the
            // background image already exist when the form is handed to
            // BitmapRegion.CreateControlRegion.
            BitmapRegion.CreateControlRegion(this, "ServerInstallation");
        }

        private void FrmIBM_Load(object sender, EventArgs e)
        { 
            // Load runs on the UI thread before the form is first shown, so this ten-second sleep
            // delays the window's appearance and blocks its message loop for that time.
            Thread.Sleep(10000);
            // Called on the UI thread, which lets BinderService write label text directly. Because
            // it finishes before the worker starts, the static flags the worker reads are already
            // set when the worker begins.
            BinderService();
            // The start sequence blocks for minutes: with all four rows succeeding, the fixed
            // waits alone come to 50 + 10 + 60 + 10 + 15 = 145 s, plus the StartService calls. It
            // runs off the UI thread, and IsBackground lets the process end without waiting for
            // it.
            Thread thd = new Thread(Install5Service);
            thd.IsBackground = true;
            thd.Start();
        }

        private void buttonMini_Click(object sender, EventArgs e)
        {
            // The form has no border (FormBorderStyle.None) and so no caption buttons. This button
            // supplies minimizing.
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Worker-thread sequence over the first group's four rows, in the fixed order control,
        /// media, web, search. Each row sets instServiceNumber, starts the timer and blocks in
        /// StartService. On success it waits a fixed time, fills the bar and shows the check icon
        /// and Started. On failure it grays the bar and shows False; when the row is disabled or
        /// not installed it grays the bar and shows N/A. The timer is stopped after each row before
        /// the next row selects itself.
        /// </summary>
        private void Install5Service()
        {
            // Collects the short name of each row whose start failed, each followed by a comma.
            // For example, failures of media and search give "media,search,".
            string stopService = "";
            // Both conditions must hold: the flag from BinderService is "1" and
            // GetParameter.IsInstalled reports the named component. Otherwise the row goes to the
            // N/A branch without any start attempt.
            if (JobService.Equals("1") && GetParameter.IsInstalled("TSMSPControl"))
            {
                // The row is selected before the timer starts, so the first tick already animates
                // the control row.
                instServiceNumber = 2;
                timer_InstService.Start();
                // Blocks this worker until StartService returns, logging through FrmMain.myLog.
                // Meanwhile the UI-thread timer keeps cycling the label and creeping the bar
                // toward its cap.
                bool flagStart = new AveManagerService().StartService("TSMSP Control Service", FrmMain.myLog);

                if (flagStart)
                {
                    // On success the label turns blue and the worker waits 50 s before showing
                    // 100. The timer keeps running during the wait. The designer sets no interval,
                    // so it ticks every 100 ms by default, and a bar starting at 0 reaches its cap
                    // of 95 in about 9.5 s.
                    SetPanelInstService_LB_DBStateForeColor(Color.RoyalBlue);
                    Thread.Sleep(50000);
                    SetPanelInstService_SB_DB(100);
                    SetPanelInstService_Pic_DB(true);
                    SetPanelInstService_LB_DBState("Started");
                    // Resets the shared dot counter so the next row's animation starts at one dot.
                    labelState = 0;
                }
                else
                {
                    // On failure the bar is grayed but still filled to 100, so the row reads as
                    // finished, with the text False.
                    stopService += "job,";
                    SetPanelInstService_SB_DBEndColor(Color.LightGray);
                    SetPanelInstService_SB_DBStartColor(Color.LightGray);
                    SetPanelInstService_LB_DBState("False");
                    SetPanelInstService_SB_DB(100);
                }
            }
            else
            {
                // A disabled or uninstalled row gets the same gray, full bar as a failure, but is
                // labelled N/A and is not added to stopService.
                SetPanelInstService_SB_DBEndColor(Color.LightGray);
                SetPanelInstService_SB_DBStartColor(Color.LightGray);
                SetPanelInstService_LB_DBState("N/A");
                SetPanelInstService_SB_DB(100);
            }
            // Stopping here matters because each tick rewrites the selected row's label with
            // Start. dots before it checks the bar. A running timer would overwrite the Started,
            // False or N/A text just written.
            timer_InstService.Stop();

            // Media is gated by the same IsInstalled key as the control row, together with its own
            // MediaService flag.
            if (MediaService.Equals("1") && GetParameter.IsInstalled("TSMSPControl"))
            {
                // Row 4 in the tick handler advances the bar by 1 or 2 per tick up to 89, instead
                // of by 1 up to 95.
                instServiceNumber = 4;
                timer_InstService.Start();
                bool flagStart = new AveManagerService().StartService("TSMSP Media Service", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_MediaStateForeColor(Color.RoyalBlue);
                    // Waits 10 s after a successful media start before filling the bar and marking
                    // the row Started.
                    Thread.Sleep(10000);
                    SetPanelInstService_SB_Media(100);
                    SetPanelInstService_Pic_Media(true);
                    SetPanelInstService_LB_MediaState("Started");
                    labelState = 0;
                }
                else
                {
                    stopService += "media,";
                    SetPanelInstService_SB_MediaEndColor(Color.LightGray);
                    SetPanelInstService_SB_MediaStartColor(Color.LightGray);
                    SetPanelInstService_LB_MediaState("False");
                    SetPanelInstService_SB_Media(100);
                }
            }
            else
            {
                SetPanelInstService_SB_MediaEndColor(Color.LightGray);
                SetPanelInstService_SB_MediaStartColor(Color.LightGray);
                SetPanelInstService_LB_MediaState("N/A");
                SetPanelInstService_SB_Media(100);
            }
            timer_InstService.Stop();

            // The web row checks its own IsInstalled key and has the longest wait after a
            // successful start, 60 s.
            if (WFEService.Equals("1") && GetParameter.IsInstalled("TSMSPWeb"))
            {
                instServiceNumber = 1;
                timer_InstService.Start();
                bool flagStart = new AveManagerService().StartService("TSMSP Web Service", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_WasCEStateForeColor(Color.RoyalBlue);
                    Thread.Sleep(60000);
                    SetPanelInstService_SB_WasCE(100);
                    SetPanelInstService_Pic_WasCE(true);
                    SetPanelInstService_LB_WasCEState("Started");
                    labelState = 0;
                }
                else
                {
                    stopService += "Web,";
                    SetPanelInstService_SB_WasCEEndColor(Color.LightGray);
                    SetPanelInstService_SB_WasCEStartColor(Color.LightGray);
                    SetPanelInstService_LB_WasCEState("False");
                    SetPanelInstService_SB_WasCE(100);
                }
            }
            else
            {
                SetPanelInstService_SB_WasCEEndColor(Color.LightGray);
                SetPanelInstService_SB_WasCEStartColor(Color.LightGray);
                SetPanelInstService_LB_WasCEState("N/A");
                SetPanelInstService_SB_WasCE(100);
            }
            timer_InstService.Stop();

            // Search row: row 3 in the tick handler, random 1–2 steps up to 89, and a 10 s wait on
            // success.
            if (SearchService.Equals("1") && GetParameter.IsInstalled("TSMSPSearch"))
            {
                instServiceNumber = 3;
                timer_InstService.Start();
                bool flagStart = new AveManagerService().StartService("TSMSP Search Service", FrmMain.myLog);
                if (flagStart)
                {
                    SetPanelInstService_LB_SearchStateForeColor(Color.RoyalBlue);
                    Thread.Sleep(10000);
                    SetPanelInstService_SB_Search(100);
                    SetPanelInstService_Pic_Search(true);
                    SetPanelInstService_LB_SearchState("Started");
                    labelState = 0;
                }
                else
                {
                    stopService += "search,";
                    SetPanelInstService_SB_SearchEndColor(Color.LightGray);
                    SetPanelInstService_SB_SearchStartColor(Color.LightGray);
                    SetPanelInstService_LB_SearchState("False");
                    SetPanelInstService_SB_Search(100);
                }
            }
            else
            {
                SetPanelInstService_SB_SearchEndColor(Color.LightGray);
                SetPanelInstService_SB_SearchStartColor(Color.LightGray);
                SetPanelInstService_LB_SearchState("N/A");
                SetPanelInstService_SB_Search(100);
            }
            timer_InstService.Stop();
            // Pauses 15 s after the last row so the final states stay on screen before the page
            // opens and the application exits.
            Thread.Sleep(15000);
            // The page path is built by plain concatenation, so GetParameter.path must end with a
            // path separator. Example: a path of "C:\App\" gives "C:\App\wasce\index.html".
            // Passing the .html file to explorer opens it with the default handler for that file
            // type. The path is quoted so that it reaches explorer as one argument.
            System.Diagnostics.Process.Start("explorer", "\"" + GetParameter.path + "wasce\\index.html\"");
            // Application.Exit closes the application's forms and ends its message loop. The tool
            // therefore finishes by itself after launching the page, whatever the outcome of each
            // row.
            Application.Exit();
        }

        /// <summary>
        /// Second-group counterpart of Install5Service, over five rows in the order DB, network,
        /// media, web, patch. It is driven by instServiceNumber4, labelState4 and
        /// timer_InstService4. It checks only the flags set by BinderService4, with no IsInstalled
        /// test, and it brackets the whole run with myEventWaitHandle.
        /// </summary>
        private void Install4Service()
        {
            // Resetting first makes a waiter that arrives during this run block until the Set at
            // the end, instead of passing on a signal left over from an earlier run.
            myEventWaitHandle.Reset();
            string stopService = "";
            if (DB.Equals("1"))
            {
                // Selects row 2 so tick case 2 animates the DB label and bar, capped at 95.
                instServiceNumber4 = 2;
                timer_InstService4.Start();
                bool flagStart = new AveManagerService().StartService("RalmeNo NorreZo DB", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_DBStateForeColor4(Color.RoyalBlue);
                    // Waits 40 s after a successful DB start before filling the bar and showing
                    // the icon and Started.
                    Thread.Sleep(40000);
                    SetPanelInstService_SB_DB4(100);
                    SetPanelInstService_Pic_DB4(true);
                    SetPanelInstService_LB_DBState4("Started");
                    labelState4 = 0;
                }
                else
                {
                    stopService += "DB,";
                    SetPanelInstService_SB_DBEndColor4(Color.LightGray);
                    SetPanelInstService_SB_DBStartColor4(Color.LightGray);
                    SetPanelInstService_LB_DBState4("False");
                    SetPanelInstService_SB_DB4(100);
                }
            }
            else
            {
                SetPanelInstService_SB_DBEndColor4(Color.LightGray);
                SetPanelInstService_SB_DBStartColor4(Color.LightGray);
                SetPanelInstService_LB_DBState4("N/A");
                SetPanelInstService_SB_DB4(100);
            }
            timer_InstService4.Stop();

            if (network.Equals("1"))
            {
                // Network row. Tick case 5 cycles only the label text and leaves the bar value
                // alone. The success path here shows the icon and Started without writing a bar
                // value.
                instServiceNumber4 = 5;
                timer_InstService4.Start();
                bool flagStart = new AveManagerService().StartService("RalmeNo NorreZo Network", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_NetWorkStateForeColor(Color.RoyalBlue);
                    Thread.Sleep(10000);
                    SetPanelInstService_Pic_NetWork(true);
                    SetPanelInstService_LB_NetWorkState("Started");
                    labelState4 = 0;
                }
                else
                {
                    stopService += "network,";
                    SetPanelInstService_SB_NetWorkEndColor(Color.LightGray);
                }
            }
            else
            {
                SetPanelInstService_SB_NetWorkEndColor(Color.LightGray);
                SetPanelInstService_SB_NetWorkStartColor(Color.LightGray);
                SetPanelInstService_LB_NetWorkState("N/A");

            }
            timer_InstService4.Stop();

            if (media.Equals("1"))
            {
                // Row 4 in timer_InstService4_Tick: random steps of 1 or 2 up to 89, then a 10 s
                // wait on success.
                instServiceNumber4 = 4;
                timer_InstService4.Start();
                bool flagStart = new AveManagerService().StartService("RalmeNo NorreZo Media", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_MediaStateForeColor4(Color.RoyalBlue);
                    Thread.Sleep(10000);
                    SetPanelInstService_SB_Media4(100);
                    SetPanelInstService_Pic_Media4(true);
                    SetPanelInstService_LB_MediaState4("Started");
                    labelState4 = 0;
                }
                else
                {
                    stopService += "media,";
                    SetPanelInstService_SB_MediaEndColor4(Color.LightGray);
                    SetPanelInstService_SB_MediaStartColor4(Color.LightGray);
                    SetPanelInstService_LB_MediaState4("False");
                    SetPanelInstService_SB_Media4(100);
                }
            }
            else
            {
                SetPanelInstService_SB_MediaEndColor4(Color.LightGray);
                SetPanelInstService_SB_MediaStartColor4(Color.LightGray);
                SetPanelInstService_LB_MediaState4("N/A");
                SetPanelInstService_SB_Media4(100);
            }
            timer_InstService4.Stop();

            if (web.Equals("1"))
            {
                // Web row, tick case 1 with a cap of 95. It waits 30 s after a successful start.
                instServiceNumber4 = 1;
                timer_InstService4.Start();
                bool flagStart = new AveManagerService().StartService("RalmeNo NorreZo Web", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_WasCEStateForeColor4(Color.RoyalBlue);
                    Thread.Sleep(30000);
                    SetPanelInstService_SB_WasCE4(100);
                    SetPanelInstService_Pic_WasCE4(true);
                    SetPanelInstService_LB_WasCEState4("Started");
                    labelState4 = 0;
                }
                else
                {
                    stopService += "Web,";
                    SetPanelInstService_SB_WasCEEndColor4(Color.LightGray);
                    SetPanelInstService_SB_WasCEStartColor4(Color.LightGray);
                    SetPanelInstService_LB_WasCEState4("False");
                    SetPanelInstService_SB_WasCE4(100);
                }
            }
            else
            {
                SetPanelInstService_SB_WasCEEndColor(Color.LightGray);
                SetPanelInstService_SB_WasCEStartColor(Color.LightGray);
                SetPanelInstService_LB_WasCEState("N/A");
                SetPanelInstService_SB_WasCE(100);
            }
            timer_InstService4.Stop();

            if (patch.Equals("1"))
            {
                // Patch row. Tick case 3 advances the patch bar by random steps of 1 or 2 up to
                // 89, and a successful start waits 10 s.
                instServiceNumber4 = 3;
                timer_InstService4.Start();
                bool flagStart = new AveManagerService().StartService("RalmeNo NorreZo Patch", FrmMain.myLog);

                if (flagStart)
                {
                    SetPanelInstService_LB_PatchStateForeColor(Color.RoyalBlue);
                    Thread.Sleep(10000);
                    SetPanelInstService_SB_Patch(100);
                    SetPanelInstService_Pic_Patch(true);
                    SetPanelInstService_LB_PatchState("Started");
                    labelState4 = 0;
                }
                else
                {
                    stopService += "Patch,";
                    SetPanelInstService_SB_PatchEndColor(Color.LightGray);
                    SetPanelInstService_SB_PatchStartColor(Color.LightGray);
                    SetPanelInstService_LB_PatchState("False");
                    SetPanelInstService_SB_Patch(100);
                }
            }
            else
            {
                SetPanelInstService_SB_PatchEndColor(Color.LightGray);
                SetPanelInstService_SB_PatchStartColor(Color.LightGray);
                SetPanelInstService_LB_PatchState("N/A");
                SetPanelInstService_SB_Patch(100);
            }
            timer_InstService4.Stop();
            // Signals completion to every thread waiting on the handle. Being manual-reset, it
            // stays signalled until the next Reset.
            myEventWaitHandle.Set();
        }

        /// <summary>
        /// Reads the first group's enable switches from the first Parameter element of the element
        /// returned by GetParameter.Readdocave. Each of four attributes is compared as a string
        /// with "1". A match raises the static flag; anything else leaves the flag at "0" and
        /// writes N/A straight into the row's label.
        /// </summary>
        private void BinderService()
        {
            try
            {
                XmlElement xmlDoc = (XmlElement)GetParameter.Readdocave(FrmMain.myLog);
                XmlNodeList xmlnl_P = xmlDoc.GetElementsByTagName("Parameter");

                // Only the first Parameter element is used. If there is none, the indexer returns
                // null and the attribute access below throws, which the catch logs.
                XmlElement xnl_P = (XmlElement)xmlnl_P[0];
                // A missing attribute also throws at its check. Flags already raised keep their
                // "1", and the checks not reached leave theirs at "0", so those rows end up N/A in
                // Install5Service. A value such as "true" or " 1" counts as off.
                if (xnl_P.Attributes["JobService"].Value != "1")
                {
                    panelInstService_LB_DBState.Text = "N/A";
                }
                else
                {
                    JobService = "1";
                }
                if (xnl_P.Attributes["MediaService"].Value != "1")
                {
                    panelInstService_LB_MediaState.Text = "N/A";
                }
                else
                {
                    MediaService = "1";
                }
                if (xnl_P.Attributes["WFEService"].Value != "1")
                {
                    panelInstService_LB_WasCEState.Text = "N/A";
                }
                else
                {
                    WFEService = "1";
                }
                if (xnl_P.Attributes["SearchService"].Value != "1")
                {
                    panelInstService_LB_SearchState.Text = "N/A";
                }
                else
                {
                    SearchService = "1";
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged, as an Error entry. Load carries on and starts the worker
                // with whatever flags were set before the exception.
                mylog.WriteEntry("Binder Service Error:" + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Derives the second group's flags from the services installed on the local machine. Each
        /// service whose DisplayName equals one of five fixed names, compared exactly and
        /// case-sensitively, sets that row's flag to "1". A service that is absent leaves its flag
        /// unchanged.
        /// </summary>
        private void BinderService4()
        {

            // Each entry is checked against all five names. Every check is a separate if, so
            // duplicate names do no harm: a second match just writes "1" again.
            ServiceController[] ist = ServiceController.GetServices();
            foreach (ServiceController ist2 in ist)
            {
                if (ist2.DisplayName == "RalmeNo NorreZo DB")
                {
                    DB = "1";
                }
                if (ist2.DisplayName == "RalmeNo NorreZo Media")
                {
                    media = "1";
                }
                if (ist2.DisplayName == "RalmeNo NorreZo Network")
                {
                    network = "1";
                }
                if (ist2.DisplayName == "RalmeNo NorreZo Patch")
                {
                    patch = "1";
                }
                if (ist2.DisplayName == "RalmeNo NorreZo Web")
                {
                    web = "1";
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Asks for confirmation in a modal dialog. ShowDialog blocks until the dialog closes,
            // the dialog is disposed, and the static FrmMain.canclose then decides whether this
            // form is disposed, which closes it.
            ynForm = new YNForm();
            // The prompt is written through the dialog's public label field before the dialog is
            // shown.
            ynForm.YNForm_LB_ErrorMessage.Text = "Setup is running! Are you sure to exit?";
            ynForm.ShowDialog();
            ynForm.Dispose();
            if (FrmMain.canclose)
            {
                Dispose();
            }
        }

        #region Set Control of install service

        /// <summary>
        /// Every setter in this region follows one pattern. Called from the worker, InvokeRequired
        /// is true, so the method wraps itself in a matching delegate and calls Invoke. Invoke runs
        /// it again on the UI thread and blocks until it finishes; that second call finds
        /// InvokeRequired false and writes the property. Calls from a timer Tick are already on the
        /// UI thread and take the direct branch.
        /// </summary>
        private void SetPanelInstService_Pic_Search(bool en)
        {
            if (this.panelInstService_Pic_Search.InvokeRequired)
            {
                MyDelegate68 ss = new MyDelegate68(SetPanelInstService_Pic_Search);
                this.panelInstService_Pic_Search.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_Search.Visible = en;
            }
        }

        /// <summary>
        /// Shows or hides the patch row's check icon, which the designer starts hidden.
        /// Install4Service passes true only after a successful start and its 10 s wait.
        /// </summary>
        private void SetPanelInstService_Pic_Patch(bool en)
        {
            if (this.panelInstService_Pic_Patch.InvokeRequired)
            {
                MyDelegate68 ss = new MyDelegate68(SetPanelInstService_Pic_Patch);
                this.panelInstService_Pic_Patch.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_Patch.Visible = en;
            }
        }

        /// <summary>
        /// Start color of the web bar's gradient. The worker sets both ends to LightGray for failed
        /// or N/A rows, replacing the color given in the designer.
        /// </summary>
        private void SetPanelInstService_SB_WasCEStartColor(Color text)
        {
            if (this.panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate24 ss = new MyDelegate24(SetPanelInstService_SB_WasCEStartColor);
                this.panelInstService_SB_WasCE.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_WasCE.StartColor = text;
            }
        }

        /// <summary>
        /// Second-group web bar start color, grayed by Install4Service on a failed web start.
        /// </summary>
        private void SetPanelInstService_SB_WasCEStartColor4(Color text)
        {
            if (this.panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate24 ss = new MyDelegate24(SetPanelInstService_SB_WasCEStartColor4);
                this.panelInstService_SB_WasCE4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_WasCE4.StartColor = text;
            }
        }

        /// <summary>
        /// End color of the first-group web bar. It is always set together with the start color, so
        /// the whole gradient turns one flat color.
        /// </summary>
        private void SetPanelInstService_SB_WasCEEndColor(Color text)
        {
            if (this.panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate23 ss = new MyDelegate23(SetPanelInstService_SB_WasCEEndColor);
                this.panelInstService_SB_WasCE.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_WasCE.EndColor = text;
            }
        }

        private void SetPanelInstService_SB_WasCEEndColor4(Color text)
        {
            if (this.panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate23 ss = new MyDelegate23(SetPanelInstService_SB_WasCEEndColor4);
                this.panelInstService_SB_WasCE4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_WasCE4.EndColor = text;
            }
        }

        /// <summary>
        /// Check icon of the first-group web row. Shown only after a successful start and the 60 s
        /// wait.
        /// </summary>
        private void SetPanelInstService_Pic_WasCE(bool en)
        {
            if (this.panelInstService_Pic_WasCE.InvokeRequired)
            {
                MyDelegate25 ss = new MyDelegate25(SetPanelInstService_Pic_WasCE);
                this.panelInstService_Pic_WasCE.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_WasCE.Visible = en;
            }
        }

        private void SetPanelInstService_Pic_WasCE4(bool en)
        {
            if (this.panelInstService_Pic_WasCE4.InvokeRequired)
            {
                MyDelegate25 ss = new MyDelegate25(SetPanelInstService_Pic_WasCE4);
                this.panelInstService_Pic_WasCE4.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_WasCE4.Visible = en;
            }
        }

        /// <summary>
        /// Start color of the search bar, grayed for failed or N/A search rows.
        /// </summary>
        private void SetPanelInstService_SB_SearchStartColor(Color text)
        {
            if (this.panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate65 ss = new MyDelegate65(SetPanelInstService_SB_SearchStartColor);
                this.panelInstService_SB_Search.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Search.StartColor = text;
            }
        }

        private void SetPanelInstService_SB_PatchStartColor(Color text)
        {
            if (this.panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate65 ss = new MyDelegate65(SetPanelInstService_SB_PatchStartColor);
                this.panelInstService_SB_Patch.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Patch.StartColor = text;
            }
        }

        /// <summary>
        /// Start color of the network bar. Only the N/A branch of the network row sets it.
        /// </summary>
        private void SetPanelInstService_SB_NetWorkStartColor(Color text)
        {
            if (this.panelInstService_SB_NetWork.InvokeRequired)
            {
                MyDelegate72 ss = new MyDelegate72(SetPanelInstService_SB_NetWorkStartColor);
                this.panelInstService_SB_NetWork.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_NetWork.StartColor = text;
            }
        }

        private void SetPanelInstService_SB_SearchEndColor(Color text)
        {
            if (this.panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate64 ss = new MyDelegate64(SetPanelInstService_SB_SearchEndColor);
                this.panelInstService_SB_Search.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Search.EndColor = text;
            }
        }

        private void SetPanelInstService_SB_PatchEndColor(Color text)
        {
            if (this.panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate64 ss = new MyDelegate64(SetPanelInstService_SB_PatchEndColor);
                this.panelInstService_SB_Patch.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Patch.EndColor = text;
            }
        }

        /// <summary>
        /// End color of the network bar. Both the failure branch and the N/A branch gray it.
        /// </summary>
        private void SetPanelInstService_SB_NetWorkEndColor(Color text)
        {
            if (this.panelInstService_SB_NetWork.InvokeRequired)
            {
                MyDelegate71 ss = new MyDelegate71(SetPanelInstService_SB_NetWorkEndColor);
                this.panelInstService_SB_NetWork.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_NetWork.EndColor = text;
            }
        }

        /// <summary>
        /// Shows the network row's check icon after a successful start and a 10 s wait.
        /// </summary>
        private void SetPanelInstService_Pic_NetWork(bool en)
        {
            if (this.panelInstService_Pic_Network.InvokeRequired)
            {
                MyDelegate74 ss = new MyDelegate74(SetPanelInstService_Pic_NetWork);
                this.panelInstService_Pic_Network.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_Network.Visible = en;
            }
        }

        /// <summary>
        /// End color of the first-group control bar, whose row is selected by instServiceNumber 2.
        /// </summary>
        private void SetPanelInstService_SB_DBEndColor(Color text)
        {
            if (this.panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate13 ss = new MyDelegate13(SetPanelInstService_SB_DBEndColor);
                this.panelInstService_SB_DB.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_DB.EndColor = text;
            }
        }

        private void SetPanelInstService_SB_DBEndColor4(Color text)
        {
            if (this.panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate13 ss = new MyDelegate13(SetPanelInstService_SB_DBEndColor4);
                this.panelInstService_SB_DB4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_DB4.EndColor = text;
            }
        }

        /// <summary>
        /// Start color of the first-group control bar. Paired with the end color so a grayed row is
        /// uniform.
        /// </summary>
        private void SetPanelInstService_SB_DBStartColor(Color text)
        {
            if (this.panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate14 ss = new MyDelegate14(SetPanelInstService_SB_DBStartColor);
                this.panelInstService_SB_DB.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_DB.StartColor = text;
            }
        }

        private void SetPanelInstService_SB_DBStartColor4(Color text)
        {
            if (this.panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate14 ss = new MyDelegate14(SetPanelInstService_SB_DBStartColor4);
                this.panelInstService_SB_DB4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_DB4.StartColor = text;
            }
        }

        /// <summary>
        /// Check icon of the control row. The designer starts it hidden, so it appears only on
        /// success.
        /// </summary>
        private void SetPanelInstService_Pic_DB(bool en)
        {
            if (this.panelInstService_Pic_DB.InvokeRequired)
            {
                MyDelegate15 ss = new MyDelegate15(SetPanelInstService_Pic_DB);
                this.panelInstService_Pic_DB.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_DB.Visible = en;
            }
        }

        /// <summary>
        /// Check icon of the second-group DB row, made visible after the 40 s wait that follows a
        /// successful start.
        /// </summary>
        private void SetPanelInstService_Pic_DB4(bool en)
        {
            if (this.panelInstService_Pic_DB4.InvokeRequired)
            {

                MyDelegate15 ss = new MyDelegate15(SetPanelInstService_Pic_DB4);
                this.panelInstService_Pic_DB4.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_DB4.Visible = en;
            }
        }


        /// <summary>
        /// Text color of the web status label. It starts Gray in the designer and turns RoyalBlue
        /// on the first tick for the row and again on success.
        /// </summary>
        private void SetPanelInstService_LB_WasCEStateForeColor(Color text)
        {
            if (this.panelInstService_LB_WasCEState.InvokeRequired)
            {
                MyDelegate27 ss = new MyDelegate27(SetPanelInstService_LB_WasCEStateForeColor);
                this.panelInstService_LB_WasCEState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_WasCEState.ForeColor = text;
            }
        }

        private void SetPanelInstService_LB_WasCEStateForeColor4(Color text)
        {
            if (this.panelInstService_LB_WasCEState4.InvokeRequired)
            {
                MyDelegate27 ss = new MyDelegate27(SetPanelInstService_LB_WasCEStateForeColor4);
                this.panelInstService_LB_WasCEState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_WasCEState4.ForeColor = text;
            }
        }

        /// <summary>
        /// Writes the web status text: Start. to Start... while animating, then Started, False or
        /// N/A.
        /// </summary>
        private void SetPanelInstService_LB_WasCEState(string text)
        {
            if (this.panelInstService_LB_WasCEState.InvokeRequired)
            {
                MyDelegate26 ss = new MyDelegate26(SetPanelInstService_LB_WasCEState);
                this.panelInstService_LB_WasCEState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_WasCEState.Text = text;
            }
        }

        private void SetPanelInstService_LB_WasCEState4(string text)
        {
            if (this.panelInstService_LB_WasCEState4.InvokeRequired)
            {
                MyDelegate26 ss = new MyDelegate26(SetPanelInstService_LB_WasCEState4);
                this.panelInstService_LB_WasCEState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_WasCEState4.Text = text;
            }
        }

        /// <summary>
        /// Sets the web bar's value. The tick handler passes the current value plus one, and the
        /// worker passes 100 at the end of the row.
        /// </summary>
        private void SetPanelInstService_SB_WasCE(int value)
        {
            if (this.panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate21 ss = new MyDelegate21(SetPanelInstService_SB_WasCE);
                this.panelInstService_SB_WasCE.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_WasCE.Value = value;
            }
        }

        private void SetPanelInstService_SB_WasCE4(int value)
        {
            if (this.panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate21 ss = new MyDelegate21(SetPanelInstService_SB_WasCE4);
                this.panelInstService_SB_WasCE4.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_WasCE4.Value = value;
            }
        }

        /// <summary>
        /// Text color of the control status label. Both the tick and the success path set
        /// RoyalBlue.
        /// </summary>
        private void SetPanelInstService_LB_DBStateForeColor(Color text)
        {
            if (this.panelInstService_LB_DBState.InvokeRequired)
            {
                MyDelegate17 ss = new MyDelegate17(SetPanelInstService_LB_DBStateForeColor);
                this.panelInstService_LB_DBState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_DBState.ForeColor = text;
            }
        }

        private void SetPanelInstService_LB_DBStateForeColor4(Color text)
        {
            if (this.panelInstService_LB_DBState4.InvokeRequired)
            {
                MyDelegate17 ss = new MyDelegate17(SetPanelInstService_LB_DBStateForeColor4);
                this.panelInstService_LB_DBState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_DBState4.ForeColor = text;
            }
        }

        /// <summary>
        /// Value of the first-group media bar. The tick adds 1 or 2 until it reaches 89, and the
        /// worker ends the row at 100.
        /// </summary>
        private void SetPanelInstService_SB_Media(int value)
        {
            if (this.panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate41 ss = new MyDelegate41(SetPanelInstService_SB_Media);
                this.panelInstService_SB_Media.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_Media.Value = value;
            }
        }

        private void SetPanelInstService_SB_Media4(int value)
        {
            if (this.panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate41 ss = new MyDelegate41(SetPanelInstService_SB_Media4);
                this.panelInstService_SB_Media4.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_Media4.Value = value;
            }
        }

        /// <summary>
        /// Replaces the media row's title text rather than its status.
        /// </summary>
        private void SetPanelInstService_LB_Media(string text)
        {
            if (this.panelInstService_LB_Media.InvokeRequired)
            {
                MyDelegate42 ss = new MyDelegate42(SetPanelInstService_LB_Media);
                this.panelInstService_LB_Media.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_Media.Text = text;
            }
        }

        /// <summary>
        /// End color of the first-group media bar, grayed along with the start color on failure or
        /// N/A.
        /// </summary>
        private void SetPanelInstService_SB_MediaEndColor(Color text)
        {
            if (this.panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate43 ss = new MyDelegate43(SetPanelInstService_SB_MediaEndColor);
                this.panelInstService_SB_Media.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Media.EndColor = text;
            }
        }

        private void SetPanelInstService_SB_MediaEndColor4(Color text)
        {
            if (this.panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate43 ss = new MyDelegate43(SetPanelInstService_SB_MediaEndColor4);
                this.panelInstService_SB_Media4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Media4.EndColor = text;
            }
        }

        private void SetPanelInstService_SB_MediaStartColor(Color text)
        {
            if (this.panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate44 ss = new MyDelegate44(SetPanelInstService_SB_MediaStartColor);
                this.panelInstService_SB_Media.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Media.StartColor = text;
            }
        }

        private void SetPanelInstService_SB_MediaStartColor4(Color text)
        {
            if (this.panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate44 ss = new MyDelegate44(SetPanelInstService_SB_MediaStartColor4);
                this.panelInstService_SB_Media4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_SB_Media4.StartColor = text;
            }
        }

        /// <summary>
        /// Check icon for the first-group media row, shown after a successful start and its 10 s
        /// wait.
        /// </summary>
        private void SetPanelInstService_Pic_Media(bool en)
        {
            if (this.panelInstService_Pic_Media.InvokeRequired)
            {
                MyDelegate45 ss = new MyDelegate45(SetPanelInstService_Pic_Media);
                this.panelInstService_Pic_Media.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_Media.Visible = en;
            }
        }

        private void SetPanelInstService_Pic_Media4(bool en)
        {
            if (this.panelInstService_Pic_Media4.InvokeRequired)
            {
                MyDelegate45 ss = new MyDelegate45(SetPanelInstService_Pic_Media4);
                this.panelInstService_Pic_Media4.Invoke(ss, en);
            }
            else
            {
                this.panelInstService_Pic_Media4.Visible = en;
            }
        }

        /// <summary>
        /// Status text of the first-group media row. BinderService writes N/A here directly on the
        /// UI thread, and the worker writes through this method.
        /// </summary>
        private void SetPanelInstService_LB_MediaState(string text)
        {
            if (this.panelInstService_LB_MediaState.InvokeRequired)
            {
                MyDelegate46 ss = new MyDelegate46(SetPanelInstService_LB_MediaState);
                this.panelInstService_LB_MediaState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_MediaState.Text = text;
            }
        }

        private void SetPanelInstService_LB_MediaState4(string text)
        {
            if (this.panelInstService_LB_MediaState4.InvokeRequired)
            {
                MyDelegate46 ss = new MyDelegate46(SetPanelInstService_LB_MediaState4);
                this.panelInstService_LB_MediaState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_MediaState4.Text = text;
            }
        }

        /// <summary>
        /// Status text of the search row. It reuses MyDelegate46 because only the string signature
        /// has to match.
        /// </summary>
        private void SetPanelInstService_LB_SearchState(string text)
        {
            if (this.panelInstService_LB_SearchState.InvokeRequired)
            {
                MyDelegate46 ss = new MyDelegate46(SetPanelInstService_LB_SearchState);
                this.panelInstService_LB_SearchState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_SearchState.Text = text;
            }
        }

        /// <summary>
        /// Status text of the patch row, set to Started, False or N/A by Install4Service.
        /// </summary>
        private void SetPanelInstService_LB_PatchState(string text)
        {
            if (this.panelInstService_LB_PatchState.InvokeRequired)
            {
                MyDelegate46 ss = new MyDelegate46(SetPanelInstService_LB_PatchState);
                this.panelInstService_LB_PatchState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_PatchState.Text = text;
            }
        }

        /// <summary>
        /// Text color of the first-group media status label, set to RoyalBlue by tick case 4 and on
        /// success.
        /// </summary>
        private void SetPanelInstService_LB_MediaStateForeColor(Color text)
        {
            if (this.panelInstService_LB_MediaState.InvokeRequired)
            {
                MyDelegate47 ss = new MyDelegate47(SetPanelInstService_LB_MediaStateForeColor);
                this.panelInstService_LB_MediaState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_MediaState.ForeColor = text;
            }
        }

        private void SetPanelInstService_LB_MediaStateForeColor4(Color text)
        {
            if (this.panelInstService_LB_MediaState4.InvokeRequired)
            {
                MyDelegate47 ss = new MyDelegate47(SetPanelInstService_LB_MediaStateForeColor4);
                this.panelInstService_LB_MediaState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_MediaState4.ForeColor = text;
            }
        }

        private void SetPanelInstService_LB_SearchStateForeColor(Color text)
        {
            if (this.panelInstService_LB_SearchState.InvokeRequired)
            {
                MyDelegate47 ss = new MyDelegate47(SetPanelInstService_LB_SearchStateForeColor);
                this.panelInstService_LB_SearchState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_SearchState.ForeColor = text;
            }
        }

        private void SetPanelInstService_LB_PatchStateForeColor(Color text)
        {
            if (this.panelInstService_LB_PatchState.InvokeRequired)
            {
                MyDelegate47 ss = new MyDelegate47(SetPanelInstService_LB_PatchStateForeColor);
                this.panelInstService_LB_PatchState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_PatchState.ForeColor = text;
            }
        }

        /// <summary>
        /// Text color of the network status label, set by tick case 5 and on a successful network
        /// start.
        /// </summary>
        private void SetPanelInstService_LB_NetWorkStateForeColor(Color text)
        {
            if (this.panelInstService_LB_NetWorkState.InvokeRequired)
            {
                MyDelegate77 ss = new MyDelegate77(SetPanelInstService_LB_NetWorkStateForeColor);
                this.panelInstService_LB_NetWorkState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_NetWorkState.ForeColor = text;
            }
        }

        /// <summary>
        /// Status text of the control row. The worker sets it to Started, False or N/A, and tick
        /// case 2 cycles it while the row is selected.
        /// </summary>
        private void SetPanelInstService_LB_DBState(string text)
        {
            if (this.panelInstService_LB_DBState.InvokeRequired)
            {
                MyDelegate16 ss = new MyDelegate16(SetPanelInstService_LB_DBState);
                this.panelInstService_LB_DBState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_DBState.Text = text;
            }
        }

        private void SetPanelInstService_LB_DBState4(string text)
        {
            if (this.panelInstService_LB_DBState4.InvokeRequired)
            {
                MyDelegate16 ss = new MyDelegate16(SetPanelInstService_LB_DBState4);
                this.panelInstService_LB_DBState4.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_DBState4.Text = text;
            }
        }

        /// <summary>
        /// Status text of the network row, cycled by tick case 5 and finally set to Started or N/A.
        /// </summary>
        private void SetPanelInstService_LB_NetWorkState(string text)
        {
            if (this.panelInstService_LB_NetWorkState.InvokeRequired)
            {
                MyDelegate76 ss = new MyDelegate76(SetPanelInstService_LB_NetWorkState);
                this.panelInstService_LB_NetWorkState.Invoke(ss, text);
            }
            else
            {
                this.panelInstService_LB_NetWorkState.Text = text;
            }
        }

        /// <summary>
        /// Value of the search bar. The tick reads the bar's current Value directly, which needs no
        /// Invoke because the tick runs on the UI thread.
        /// </summary>
        private void SetPanelInstService_SB_Search(int value)
        {
            if (this.panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate11 ss = new MyDelegate11(SetPanelInstService_SB_Search);
                this.panelInstService_SB_Search.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_Search.Value = value;
            }
        }

        private void SetPanelInstService_SB_Patch(int value)
        {
            if (this.panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate11 ss = new MyDelegate11(SetPanelInstService_SB_Patch);
                this.panelInstService_SB_Patch.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_Patch.Value = value;
            }
        }

        /// <summary>
        /// Value of the first-group control bar: plus one per tick while below 95, then 100 from
        /// the worker.
        /// </summary>
        private void SetPanelInstService_SB_DB(int value)
        {
            if (this.panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate11 ss = new MyDelegate11(SetPanelInstService_SB_DB);
                this.panelInstService_SB_DB.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_DB.Value = value;
            }
        }

        /// <summary>
        /// Value of the second-group DB bar, stepped by tick case 2 of timer_InstService4 and
        /// filled to 100 by Install4Service.
        /// </summary>
        private void SetPanelInstService_SB_DB4(int value)
        {
            if (this.panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate11 ss = new MyDelegate11(SetPanelInstService_SB_DB4);
                this.panelInstService_SB_DB4.Invoke(ss, value);
            }
            else
            {
                this.panelInstService_SB_DB4.Value = value;
            }
        }
        /// <summary>
        /// Runs on the UI thread at the timer's interval, 100 ms by default since the designer sets
        /// none. Each case animates one row: it colors the label blue, steps labelState to show
        /// Start., Start.. or Start..., and advances the bar while it is below a cap. Once the cap
        /// is reached it stops the timer, and the bar stays there until the worker fills it.
        /// </summary>
        private void timer_InstService_Tick(object sender, EventArgs e)
        {
            switch (instServiceNumber)
            {
                case 1:
                    SetPanelInstService_LB_WasCEStateForeColor(Color.RoyalBlue);
                    // Example: labelState 2 becomes (2 + 1) % 3 = 0, which shows three dots; the
                    // next tick gives 1 and one dot.
                    labelState = (labelState + 1) % 3;
                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_WasCEState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_WasCEState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_WasCEState("Start...");
                    }
                    // The cap of 95 keeps the bar short of full until the worker writes 100.
                    // Calling Start on a timer that is already running just leaves it running.
                    if (panelInstService_SB_WasCE.Value < 95)
                    {
                        SetPanelInstService_SB_WasCE(panelInstService_SB_WasCE.Value + 1);
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }
                    break;
                case 2:
                    SetPanelInstService_LB_DBStateForeColor(Color.RoyalBlue);
                    labelState = (labelState + 1) % 3;
                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_DBState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_DBState("Start..");
                    }
                    else if (labelState == 0)
                    {

                        SetPanelInstService_LB_DBState("Start...");
                    }
                    if (panelInstService_SB_DB.Value < 95)
                    {
                        SetPanelInstService_SB_DB(panelInstService_SB_DB.Value + 1);
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }
                    break;
                case 3:

                    SetPanelInstService_LB_SearchStateForeColor(Color.RoyalBlue);
                    labelState = (labelState + 1) % 3;
                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_SearchState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_SearchState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_SearchState("Start...");
                    }
                    // random.Next(1, 3) returns 1 or 2 because the upper bound is exclusive. From
                    // 88 a step of 2 lands on 90, so 89 is the point at which growth stops, not an
                    // exact final value.
                    if (panelInstService_SB_Search.Value < 89)
                    {
                        SetPanelInstService_SB_Search(panelInstService_SB_Search.Value + random.Next(1, 3));
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }
                    break;
                case 4:
                    SetPanelInstService_LB_MediaStateForeColor(Color.RoyalBlue);

                    labelState = (labelState + 1) % 3;
                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_MediaState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_MediaState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_MediaState("Start...");
                    }
                    // Media grows the same way as search, by 1 or 2 per tick until it reaches 89.
                    // From 0 that takes about 60 ticks, roughly 6 s.
                    if (panelInstService_SB_Media.Value < 89)
                    {
                        SetPanelInstService_SB_Media(panelInstService_SB_Media.Value + random.Next(1, 3));
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Same animation for the second group, selected by instServiceNumber4 and counted with
        /// labelState4. Like the first timer, it is enabled from the designer, and while the
        /// selector is 0 every tick passes through the switch without effect.
        /// </summary>
        private void timer_InstService4_Tick(object sender, EventArgs e)
        {
            switch (instServiceNumber4)
            {
                case 1:
                    SetPanelInstService_LB_WasCEStateForeColor4(Color.RoyalBlue);
                    labelState4 = (labelState4 + 1) % 3;
                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_WasCEState4("Start.");
                    }
                    else if (labelState4 == 2)
                    {
                        SetPanelInstService_LB_WasCEState4("Start..");
                    }
                    else if (labelState4 == 0)
                    {
                        SetPanelInstService_LB_WasCEState4("Start...");
                    }
                    // Second-group web bar: one step per tick up to 95, the same as case 1 of the
                    // first timer.
                    if (panelInstService_SB_WasCE4.Value < 95)
                    {
                        SetPanelInstService_SB_WasCE4(panelInstService_SB_WasCE4.Value + 1);
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
                case 2:
                    SetPanelInstService_LB_DBStateForeColor4(Color.RoyalBlue);
                    labelState4 = (labelState4 + 1) % 3;
                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_DBState4("Start.");
                    }
                    else if (labelState4 == 2)
                    {
                        SetPanelInstService_LB_DBState4("Start..");
                    }
                    else if (labelState4 == 0)
                    {

                        SetPanelInstService_LB_DBState4("Start...");
                    }
                    // Second-group DB bar: plus one per tick up to 95. From 0 that is about 95
                    // ticks, around 9.5 s at the default interval.
                    if (panelInstService_SB_DB4.Value < 95)
                    {
                        SetPanelInstService_SB_DB4(panelInstService_SB_DB4.Value + 1);
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
                case 3:

                    SetPanelInstService_LB_PatchStateForeColor(Color.RoyalBlue);
                    labelState4 = (labelState4 + 1) % 3;
                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_SearchState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_SearchState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_SearchState("Start...");
                    }
                    // The patch bar advances by 1 or 2 per tick and stops growing once it reaches
                    // 89.
                    if (panelInstService_SB_Patch.Value < 89)
                    {
                        SetPanelInstService_SB_Patch(panelInstService_SB_Patch.Value + random.Next(1, 3));
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
                case 4:
                    SetPanelInstService_LB_MediaStateForeColor4(Color.RoyalBlue);

                    labelState4 = (labelState4 + 1) % 3;
                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_MediaState4("Start.");
                    }
                    else if (labelState4 == 2)
                    {
                        SetPanelInstService_LB_MediaState4("Start..");
                    }
                    else if (labelState4 == 0)
                    {
                        SetPanelInstService_LB_MediaState4("Start...");
                    }
                    if (panelInstService_SB_Media4.Value < 89)
                    {
                        SetPanelInstService_SB_Media4(panelInstService_SB_Media4.Value + random.Next(1, 3));
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
                case 5:
                    SetPanelInstService_LB_NetWorkStateForeColor(Color.RoyalBlue);

                    labelState4 = (labelState4 + 1) % 3;
                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_NetWorkState("Start.");
                    }
                    else if (labelState4 == 2)
                    {
                        SetPanelInstService_LB_NetWorkState("Start..");
                    }
                    else if (labelState4 == 0)
                    {
                        SetPanelInstService_LB_NetWorkState("Start...");
                    }
                    // Case 5 tests the network bar's value without changing it, so this case keeps
                    // the timer running until the worker stops it after the network row.
                    if (panelInstService_SB_NetWork.Value < 89)
                    {
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Disposes the form at once, without the confirmation that buttonClose_Click asks for.
            Dispose();
        }

        #endregion

        /// <summary>
        /// Lets the user drag the borderless window by its client area. The first move with the
        /// left button down records the grab point. Later moves shift Location by the cursor's
        /// offset from that point, acting on every other event only. Example: grab at (40, 20),
        /// then an event at (46, 23) moves the window 6 right and 3 down.
        /// </summary>
        private void FrmIBM_MouseMove(object sender, MouseEventArgs e)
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
                        Location = new Point(Location.X + e.X - prevLeftClick.X, Location.Y + e.Y - prevLeftClick.Y);
                    // Flipped after every follow-up event, whether or not it moved the window, so
                    // moves alternate with skipped events for the whole drag.
                    toBlock = !toBlock;
                }
            }
            else
            {
                // Any move with the left button up ends the drag, so the next press records a
                // fresh grab point instead of reusing an old one.
                isFirst = true;
            }
        }

    }
}
