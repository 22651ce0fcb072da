/*
 * Runs a borderless window that starts a fixed list of Windows services one at a time and shows
 * each service's progress in a row made of a state label, a progress bar and an icon. The Load
 * handler reads which services are enabled from a parameter document into static string flags. It
 * then starts Install5Service on a background thread, which takes each enabled and installed
 * service in turn. For each one it sets instServiceNumber so the shared UI timer animates that
 * row, starts the service, waits, and writes the row's final state. Every control change from the
 * worker goes through a setter that marshals the change to the UI thread with Invoke.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ServiceProcess;
using System.Xml;
using System.Threading;
using System.Reflection;
using ElbeTix;
using AveTools;
using restart_services;
using System.Resources;
using System.Globalization;


namespace StartService
{
    public partial class FrmMain : Form
    {
        // to register the close status as canceled
        public static bool canclose = false;
        /// <summary>
        /// One shared logger for the class, passed to every StartService call and used for the
        /// error raised while the parameter document is read.
        /// </summary>
        public static EventLogger myLog = EventLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Manual-reset handle that starts unsignaled. Once Set it stays signaled until the next
        /// Reset, so every thread waiting on it is released together rather than one at a time.
        /// </summary>
        public static System.Threading.EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
      

        // the following strings are used to check which service need to start
        public static String WFEService = "0";
        public static String MediaService = "0";
        public static String JobService = "0";
        public static String AuditorService = "0";
        public static String SearchService = "0";
        public static String ReportService = "0";
        /// <summary>
        /// Set to "1" by BinderService only when ReportService is enabled and the document's
        /// ReportDB attribute is "2". Install5Service then makes a second start call right after
        /// the Report service.
        /// </summary>
        public static String ReportDB = "0";
        /// <summary>
        /// DB, network, media, patch and web are written only by BinderService4, from the display
        /// names of installed services. Unlike the public flags above, they do not come from the
        /// parameter document.
        /// </summary>
        private static String DB = "0";
        private static String network = "0";
        private static String media = "0";
        private static String web = "0";
        private static String patch = "0";
        string flag = "";
        /// <summary>
        /// toBlock and isFirst carry drag state between FrmMain_MouseMove calls. isFirst means the
        /// next left-button move records the grab point, and toBlock flips on each later move so
        /// only every other event shifts the window.
        /// </summary>
        bool toBlock = true;
        bool isFirst = true;
        /// <summary>
        /// One generator shared by both tick handlers for the random 1-or-2 step added to the
        /// randomly advancing bars; reusing one instance avoids creating a new seed on every tick.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// Resource lookup for log message text. It is assigned in the constructor, so it exists
        /// before the Load handler can reach the catch in BinderService that uses it.
        /// </summary>
        public static System.Resources.ResourceManager log = null;
        public static CultureInfo culture;
        private YNForm ynForm;
        /// <summary>
        /// Selects the row that timer_InstService_Tick animates: 1 Web, 2 the row labelled Control,
        /// 3 Search, 4 Media, 5 Audit, 6 Report. It starts at 0, which matches no case, so ticks
        /// that arrive before Install5Service sets it change nothing.
        /// </summary>
        public int instServiceNumber;
        /// <summary>
        /// Same role for timer_InstService4_Tick over the second group: 1 Web, 2 DB, 3 Patch, 4
        /// Media, 5 Network. 0 and any other value leave the controls untouched.
        /// </summary>
        public int instServiceNumber4;
        /// <summary>
        /// Cursor position, in form client coordinates, captured on the first left-button move of a
        /// drag; every later move in that drag is measured against it.
        /// </summary>
        private Point prevLeftClick;
        /// <summary>
        /// Dot counter for the animated start text. Each tick advances it modulo 3, and each
        /// successful row sets it back to 0, so the next row's first tick always shows one dot.
        /// </summary>
        public int labelState;
        /// <summary>
        /// Separate dot counter for timer_InstService4_Tick, so the two sequences can animate at
        /// the same time without stepping on each other's dots.
        /// </summary>
        public int labelState4;

        /// <summary>
        /// The resource manager is built before InitializeComponent, so log is ready before any
        /// control exists or any handler can run.
        /// </summary>
        public FrmMain()
        {
                 
            // to load the Resource files
            log = new ResourceManager("StartService.MivaRa.Log", Assembly.GetExecutingAssembly());

            // Creates the controls and enables both timers. Their ticks start from here, but they
            // do nothing until a row number is assigned.
            InitializeComponent();

            // Call CreateControlRegion method, bind the form with picture ,make form shape to nonrectangular
            BitmapRegion.CreateControlRegion(this, "ServerInstallation");
        }

        /// <summary>
        /// Runs on the UI thread. The 10 second pause and BinderService both complete before the
        /// worker thread exists, so Install5Service always finds the flags already filled in. While
        /// the pause lasts, the window handles no input and no painting.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {            
           //must wait for InstallShield to register the services
            System.Threading.Thread.Sleep(10000);            
            // Must come before the thread start: the worker reads each static flag once, when it
            // reaches that row, and never reads the document again.
            BinderService();
            Thread th = new Thread(Install5Service);
            // A background thread does not keep the process alive on its own, so closing or
            // disposing the main window can end the process while the sequence is still in a
            // sleep.
            th.IsBackground = true;
            th.Start();            
        }
        private void buttonMini_Click(object sender, EventArgs e)
        {
            // Only minimizes the window; the worker thread and both timers keep running unchanged.
            WindowState = FormWindowState.Minimized;
        }

        
        /// <summary>
        /// Worker-thread sequence for the first group, in the fixed order Control, Audit, Media,
        /// Web, Search, Report. Each row ends in one of three ways. Skipped: the flag is not "1" or
        /// IsInstalled is false, giving a grey bar at 100 and "N/A". Failed: StartService returns
        /// false, giving a grey bar at 100 and "False". Started: a fixed wait, then the icon, a
        /// full bar and "Started". With every row started, the sleeps add up to
        /// 50+10+10+60+10+11+15 = 166 seconds.
        /// </summary>
        private void Install5Service()
        {
            // Gathers a tag for each row whose start failed, each followed by a comma; for
            // example, Control and Media failing gives "job,media,".
            String failService = "";

            // Both conditions must hold. A flag of "0", or a service that IsInstalled does not
            // find, sends the row to the N/A branch, and no start is attempted.
            if (JobService.Equals("1") && GetParameter.IsInstalled("NorreZoControl"))
            {
                // Setting the row number before starting the timer makes the next ticks animate
                // this row's label and bar while this thread is busy in StartService and in the
                // sleep that follows.
                instServiceNumber = 2;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                // Only the returned bool chooses between the started and failed branches, and the
                // display name passes through unchanged.
                bool bl = startJob.StartService("NorreZo Control Service", myLog);
                if (bl)
                {
                    // The label turns blue at once. During the 50 second wait the tick handler
                    // keeps cycling the dots and moving the bar toward 95, and the lines after the
                    // sleep overwrite both with the final state.
                    SetPanelInstService_LB_DBStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(50000);
                    SetPanelInstService_SB_DB(100);
                    SetPanelInstService_Pic_DB(true);
                    SetPanelInstService_LB_DBState("Started");

                    // Resets the dot counter so the next row's first tick shows a single dot.
                    labelState = 0;
                }
                else
                {
                    failService += "job,";
                    // Grey start and end colours plus a full bar make a failed row look like a
                    // skipped one; only the text, "False" or "N/A", tells them apart.
                    SetPanelInstService_SB_DBEndColor(Color.LightGray);
                    SetPanelInstService_SB_DBStartColor(Color.LightGray);
                    SetPanelInstService_LB_DBState("False");
                    SetPanelInstService_SB_DB(100); 
                }
            }
            else
            {
                // When the flag is off, BinderService has already written N/A; this branch also
                // covers a flag of "1" whose service is not installed.
                SetPanelInstService_SB_DBEndColor(Color.LightGray);
                SetPanelInstService_SB_DBStartColor(Color.LightGray);
                SetPanelInstService_LB_DBState("N/A");
                SetPanelInstService_SB_DB(100);
                
            }
            // Stops the finished row's animation. The next enabled row starts the timer again, so
            // a skipped row never receives ticks.
            timer_InstService.Stop();
            if (AuditorService.Equals("1") && GetParameter.IsInstalled("NorreZoAuditor"))
            {
                // Case 5 of the tick switch, which drives the Audit row's controls.
                instServiceNumber = 5;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("NorreZo Audit Service", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_AuditStateForeColor(Color.RoyalBlue);
                    // After a successful start the Audit row waits 10 seconds before it is shown
                    // as complete.
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Audit(100);
                    SetPanelInstService_Pic_Audit(true);
                    

                    SetPanelInstService_LB_AuditState("Started");

                    labelState = 0;
                }
                else
                {
                    failService += "audit,";
                    SetPanelInstService_SB_AuditEndColor(Color.LightGray);
                    SetPanelInstService_SB_AuditStartColor(Color.LightGray);
                    SetPanelInstService_LB_AuditState("False");
                    SetPanelInstService_SB_Audit(100);
                    
                }
            }
            else
            {
                SetPanelInstService_SB_AuditEndColor(Color.LightGray);
                SetPanelInstService_SB_AuditStartColor(Color.LightGray);
                SetPanelInstService_LB_AuditState("N/A");
                SetPanelInstService_SB_Audit(100);
                
            }
            timer_InstService.Stop();
            if (MediaService.Equals("1") && GetParameter.IsInstalled("NorreZoMedia"))
            {
                // Case 4 of the tick switch: the Media row, with random steps and a 10 second wait
                // after a successful start.
                instServiceNumber = 4;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("NorreZo Media Service", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_MediaStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Media(100);
                    SetPanelInstService_Pic_Media(true);

                    SetPanelInstService_LB_MediaState("Started");


                    labelState = 0;
                }
                else
                {
                    failService += "media,";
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
            if (WFEService.Equals("1") && GetParameter.IsInstalled("NorreZoWeb"))
            {
                // Case 1 of the tick switch: its bar climbs one step per tick up to 95.
                instServiceNumber = 1;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("NorreZo Web Service", myLog);
                if (bl)
                {

                    SetPanelInstService_LB_WasCEStateForeColor(Color.RoyalBlue);
                    // At 60 seconds, this is the longest wait in Install5Service, so the Web bar
                    // usually sits at 95 for a long time before it jumps to 100.
                    System.Threading.Thread.Sleep(60000);
                    SetPanelInstService_SB_WasCE(100);
                    SetPanelInstService_Pic_WasCE(true);

                    SetPanelInstService_LB_WasCEState("Started");

                    labelState = 0;
                }
                else
                {
                    failService += "Web,";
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
            if (SearchService.Equals("1") && GetParameter.IsInstalled("NorreZoSearch"))
            {
                // Case 3 of the tick switch: the Search bar takes random steps of 1 or 2 until it
                // reaches 89 or more.
                instServiceNumber = 3;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("NorreZo Search Service", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_SearchStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Search(100);
                    SetPanelInstService_Pic_Search(true);

                    SetPanelInstService_LB_SearchState("Started");


                    labelState = 0;
                }
                else
                {
                    failService += "search,";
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
            if (ReportService.Equals("1") && GetParameter.IsInstalled("NorreZoReport"))
            {
                // Case 6 of the tick switch, which drives the Report row's controls.
                instServiceNumber = 6;
                timer_InstService.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("NorreZo Report Service", myLog);
                // A one second pause between the Report start and the optional second start. The
                // second start runs whether or not the first one succeeded.
                System.Threading.Thread.Sleep(1000);

                if (ReportDB == "1")
                {
                    // The result of this second start is discarded, so the row's Started or False
                    // reflects the first service only.
                    new AveManagerService().StartService("NorreZo Report DB Service", myLog);
                }

                if (bl)
                {
                    SetPanelInstService_LB_ReportStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Report(100);
                    SetPanelInstService_Pic_Report(true);

                    SetPanelInstService_LB_ReportState("Started");

                    labelState = 0;
                }
                else
                {

                    failService += "Report,";
                    SetPanelInstService_SB_ReportEndColor(Color.LightGray);
                    SetPanelInstService_SB_ReportStartColor(Color.LightGray);
                    SetPanelInstService_LB_ReportState("False");
                    SetPanelInstService_SB_Report(100);
                }
            }
            else
            {
                SetPanelInstService_SB_ReportEndColor(Color.LightGray);
                SetPanelInstService_SB_ReportStartColor(Color.LightGray);
                SetPanelInstService_LB_ReportState("N/A");
                SetPanelInstService_SB_Report(100);
                
            }
            timer_InstService.Stop();
            // A final 15 second pause, with every bar of the first group already at 100, before
            // the page opens and the application exits.
            System.Threading.Thread.Sleep(15000);
            // Runs explorer with the page path wrapped in quotes, so a path containing spaces
            // stays a single argument. GetParameter.path is joined directly to the relative part,
            // so it has to end with a backslash.
            System.Diagnostics.Process.Start("explorer", "\"" + GetParameter.path + "wasce\\index.html\"");
            // Tells the message loop to end and closes the window, even though this call comes
            // from the worker thread; this is the last step of the sequence.
            Application.Exit();
        }

        /// <summary>
        /// Second sequence, for the rows in the gbNorreZo45 group: DB, Network, Media, Web, Patch.
        /// Rows are gated only by the static flags, with no installed check. The sleeps add up to
        /// 100 seconds (40, 10, 10, 30, 10). myEventWaitHandle is reset at entry and set at exit,
        /// so a thread waiting on it resumes only after every row has finished.
        /// </summary>
        private void Install4Service()
        {
            // Unsignals first, so a thread that starts waiting during the run blocks until the Set
            // at the end.
            myEventWaitHandle.Reset();
            // Collects the tags of failed rows, in the same format as Install5Service.
            String failService = "";

            // There is no installed check here. The DB flag becomes "1" only when BinderService4
            // finds a service with a matching display name.
            if (DB.Equals("1"))
            {
                // Case 2 of timer_InstService4_Tick: the DB bar climbs one step per tick up to 95
                // while the 40 second wait runs.
                instServiceNumber4 = 2;
                timer_InstService4.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("RalmeNo NorreZo DB", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_DBStateForeColor4(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(40000);
                    SetPanelInstService_SB_DB4(100);
                    SetPanelInstService_Pic_DB4(true);
                    SetPanelInstService_LB_DBState4("Started");

                    // Resets the second group's dot counter so the next row starts at one dot.
                    labelState4 = 0;
                }
                else
                {
                    failService += "DB,";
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
            // Stops the DB row's animation. The next enabled row restarts the same timer with its
            // own row number.
            timer_InstService4.Stop();
            if (network.Equals("1"))
            {
                // Case 5 of the second tick switch: the Network bar takes random steps of 1 or 2
                // and stops at 89 or 90.
                instServiceNumber4 = 5;
                timer_InstService4.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("RalmeNo NorreZo Network", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_NetWorkStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_NetWork(100);
                    SetPanelInstService_Pic_NetWork(true);

                    SetPanelInstService_LB_NetWorkState("Started");

                    labelState4 = 0;
                }
                else
                {
                    failService += "network,";
                    SetPanelInstService_SB_NetWorkEndColor(Color.LightGray);
                    SetPanelInstService_SB_NetWorkStartColor(Color.LightGray);
                    SetPanelInstService_LB_NetWorkState("False");
                    SetPanelInstService_SB_NetWork(100);

                }
            }
            else
            {
                SetPanelInstService_SB_NetWorkEndColor(Color.LightGray);
                SetPanelInstService_SB_NetWorkStartColor(Color.LightGray);
                SetPanelInstService_LB_NetWorkState("N/A");
                SetPanelInstService_SB_NetWork(100);

            }
            timer_InstService4.Stop();
            if (media.Equals("1"))
            {
                // Case 4 of the second tick switch, which drives the Media bar and label that
                // carry the 4 suffix.
                instServiceNumber4 = 4;
                timer_InstService4.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("RalmeNo NorreZo Media", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_MediaStateForeColor4(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Media4(100);
                    SetPanelInstService_Pic_Media4(true);

                    SetPanelInstService_LB_MediaState4("Started");

                    labelState4 = 0;
                }
                else
                {
                    failService += "media,";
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
            if (WFEService.Equals("1"))
            {
                // Case 1 of the second tick switch: one step per tick up to 95, followed by a 30
                // second wait when the start succeeds.
                instServiceNumber4 = 1;
                timer_InstService4.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("RalmeNo NorreZo Web", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_WasCEStateForeColor4(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(30000);
                    SetPanelInstService_SB_WasCE4(100);
                    SetPanelInstService_Pic_WasCE4(true);

                    SetPanelInstService_LB_WasCEState4("Started");

                    labelState4 = 0;
                }
                else
                {
                    failService += "Web,";
                    SetPanelInstService_SB_WasCEEndColor4(Color.LightGray);
                    SetPanelInstService_SB_WasCEStartColor4(Color.LightGray);
                    SetPanelInstService_LB_WasCEState4("False");
                    SetPanelInstService_SB_WasCE4(100);
                }
            }
            else
            {
                SetPanelInstService_SB_WasCEEndColor4(Color.LightGray);
                SetPanelInstService_SB_WasCEStartColor4(Color.LightGray);
                SetPanelInstService_LB_WasCEState4("N/A");
                SetPanelInstService_SB_WasCE4(100);

            }
            timer_InstService4.Stop();
            if (patch.Equals("1"))
            {
                // Case 3 of the second tick switch: the Patch bar takes random steps up to 89 or
                // 90.
                instServiceNumber4 = 3;
                timer_InstService4.Start();
                AveManagerService startJob = new AveManagerService();
                bool bl = startJob.StartService("RalmeNo NorreZo Patch", myLog);
                if (bl)
                {
                    SetPanelInstService_LB_PatchStateForeColor(Color.RoyalBlue);
                    System.Threading.Thread.Sleep(10000);
                    SetPanelInstService_SB_Patch(100);
                    SetPanelInstService_Pic_Patch(true);

                    SetPanelInstService_LB_PatchState("Started");

                    labelState4 = 0;
                }
                else
                {
                    failService += "Patch,";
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
           
            // Every setter above uses Invoke, which waits for the UI thread, so by the time the
            // handle is signaled the window already shows each row's final state.
            myEventWaitHandle.Set();
            
        }

        /// <summary>
        /// Reads the first Parameter element of the document that GetParameter.Readdocave returns
        /// and turns each service attribute into a static flag. Only an attribute of exactly "1"
        /// sets its flag. Any other value leaves the flag at "0" and writes N/A straight into the
        /// row's label. The direct write works without Invoke because this runs on the UI thread,
        /// called from FrmMain_Load.
        /// </summary>
        private void BinderService()
        {
            try
            {
                XmlElement parentDoc = (XmlElement)GetParameter.Readdocave(myLog);
                // Only the first Parameter element is used. If there is none, the list indexer
                // returns null and the next line throws, landing in the catch.
                XmlElement paraNode = (XmlElement)parentDoc.GetElementsByTagName("Parameter")[0];
            
                // The checks run in the order Job, Auditor, Media, WFE, Search, Report. A missing
                // attribute yields null and throws. The catch then logs the error; flags already
                // set keep their value, and the rest stay "0", so Install5Service shows those rows
                // as N/A.
                if (paraNode.Attributes["JobService"].Value != "1")
                {
                    panelInstService_LB_DBState.Text = "N/A";
                }
                else
                {
                    JobService = "1";
                }
                if (paraNode.Attributes["AuditorService"].Value != "1")
                {
                    panelInstService_LB_AuditorState.Text = "N/A";
                }
                else
                {
                    AuditorService = "1";
                }
                if (paraNode.Attributes["MediaService"].Value != "1")
                {
                    panelInstService_LB_MediaState.Text = "N/A";

                }
                else
                {
                    MediaService = "1";
                }
                if (paraNode.Attributes["WFEService"].Value != "1")
                {
                    panelInstService_LB_WasCEState.Text = "N/A";
                }
                else
                {
                    WFEService = "1";
                }
                if (paraNode.Attributes["SearchService"].Value != "1")
                {
                    panelInstService_LB_SearchState.Text = "N/A";
                }
                else
                {
                    SearchService = "1";
                }
                if (paraNode.Attributes["ReportService"].Value != "1")
                {
                    panelInstService_LB_ReportState.Text = "N/A";
                }
                else
                {
                    ReportService = "1";

                    // Read only when ReportService is enabled. The attribute value "2", not "1",
                    // enables the second start: ReportService="1" with ReportDB="2" gives
                    // ReportService "1" and ReportDB "1", while ReportDB="1" leaves it "0".
                    if (paraNode.Attributes["ReportDB"].Value == "2")
                    {
                        ReportDB = "1";
                    }
                }
            }
            catch (Exception err)
            {
                // GetString with a null culture falls back to the current UI culture.
                myLog.Error(log.GetString("L0003", culture), err);
            
            }
        }

        /// <summary>
        /// Sets the second group's flags from the services on this machine. A flag becomes "1" when
        /// some installed service's display name equals its string exactly, with case counted. No
        /// flag is ever set back to "0", so calling this again can only add rows.
        /// </summary>
        private void BinderService4()
        {
            // Lists the machine's services once; each entry is compared with all five names, so a
            // single pass covers every flag.
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
          
                 if (s.DisplayName == "RalmeNo NorreZo DB")
                {
                    DB = "1";
                }
                if (s.DisplayName == "RalmeNo NorreZo Media")
                {
                    media = "1";
                }               
                if (s.DisplayName == "RalmeNo NorreZo Network")
                {
                    network = "1";
                }                             
                if (s.DisplayName == "RalmeNo NorreZo Patch")
                {
                    patch = "1";
                }
                if (s.DisplayName == "RalmeNo NorreZo Web")
                {
                    web = "1";
                }                        
                }
        }

        /// <summary>
        /// Asks for confirmation in a modal YNForm. The dialog's own result is never read: the
        /// window is disposed only if the static canclose field is true when ShowDialog returns, so
        /// the answer has to reach the code through that field.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            ynForm = new YNForm();
            ynForm.YNForm_LB_ErrorMessage.Text = "Setup is running. Are you sure to exit?";
            ynForm.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so this
            // call frees its resources; the fields it set are read afterwards.
            ynForm.Dispose();
            if (canclose)
            {
                // Disposing the main form closes the window while the background worker may still
                // be partway through its sequence.
                Dispose();
            }
        }

        /// <summary>
        /// These delegate types differ only in name. Any one with a matching parameter can wrap any
        /// setter of that signature, so the setters below reuse them freely: MyDelegate68 serves
        /// three icons and MyDelegate11 serves five bars.
        /// </summary>
        public delegate void MyDelegate(String text);
        public delegate void MyDelegate12(String text);
        public delegate void MyDelegate22(String text);
        public delegate void MyDelegate3(bool en);
        public delegate void MyDelegate31(int value);
        public delegate void MyDelegate32(String text);
        public delegate void MyDelegate33(Color text);
        public delegate void MyDelegate34(Color text);
        public delegate void MyDelegate35(bool en);
        public delegate void MyDelegate36(String text);
        public delegate void MyDelegate37(Color text);
        public delegate void MyDelegate4(Image im);
        public delegate void MyDelegate5(int value);
        public delegate void MyDelegate51(int value);
        public delegate void MyDelegate52(String text);
        public delegate void MyDelegate53(Color text);
        public delegate void MyDelegate54(Color text);
        public delegate void MyDelegate55(bool en);
        public delegate void MyDelegate56(String text);
        public delegate void MyDelegate57(Color text);
        public delegate void MyDelegate58(bool cn);
        public delegate void MyDelegate59(bool cn);
        public delegate void MyDelegate60(bool cn);
        public delegate void MyDelegate61(bool cn);
        public delegate void MyDelegate62(Image im);
        public delegate void MyDelegate63(bool cn);
        public delegate void MyDelegate66(String text);
        public delegate void MyDelegate67(int value);
        public delegate void MyDelegate68(bool en);
        public delegate void MyDelegate69(Image im);
        public delegate void MyDelegate70(bool en);
        public delegate void MyDelegate71(Color text);
        public delegate void MyDelegate72(Color text);
        public delegate void MyDelegate73(int value);
        public delegate void MyDelegate75(String text);
        public delegate void MyDelegate76(String text);
        public delegate void MyDelegate77(Color text);
        public delegate void MyDelegate78(String text);
        public delegate void MyDelegate9(bool en);

        public delegate void MyDelegate2(String text);
        /// <summary>
        /// Every Set method below follows one pattern. Called off the UI thread, it wraps itself in
        /// a delegate and calls Invoke on its control, which runs the same method again on the UI
        /// thread. There InvokeRequired is false and the property is set. Invoke blocks until that
        /// finishes, so the worker never gets ahead of what the window shows.
        /// </summary>
        void SetPanelInstService_Pic_Search(bool en)
        {
            if (panelInstService_Pic_Search.InvokeRequired)
            {
                MyDelegate68 temp = SetPanelInstService_Pic_Search;
                panelInstService_Pic_Search.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Search.Visible = en;
        }

        /// <summary>
        /// Icon beside the Report bar; it starts hidden, and only the started branch makes it
        /// visible.
        /// </summary>
        void SetPanelInstService_Pic_Report(bool en)
        {
            if (panelInstService_Pic_Report.InvokeRequired)
            {
                MyDelegate68 temp = SetPanelInstService_Pic_Report;
                panelInstService_Pic_Report.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Report.Visible = en;
        }

        /// <summary>
        /// Icon for the Patch row of the second group, shown only after a successful start and its
        /// 10 second wait.
        /// </summary>
        void SetPanelInstService_Pic_Patch(bool en)
        {
            if (panelInstService_Pic_Patch.InvokeRequired)
            {
                MyDelegate68 temp = SetPanelInstService_Pic_Patch;
                panelInstService_Pic_Patch.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Patch.Visible = en;
        }

        public delegate void MyDelegate24(Color text);
        /// <summary>
        /// Callers always set start and end colour together. Failed and skipped rows get the same
        /// grey for both, which replaces the orange the designer gives every bar.
        /// </summary>
        void SetPanelInstService_SB_WasCEStartColor(Color text)
        {
            if (panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate24 temp = SetPanelInstService_SB_WasCEStartColor;
                panelInstService_SB_WasCE.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_WasCE.StartColor = text;
        }

        /// <summary>
        /// The second group's Web bar reuses the first group's delegate type, since only the
        /// parameter type has to match.
        /// </summary>
        void SetPanelInstService_SB_WasCEStartColor4(Color text)
        {
            if (panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate24 temp = SetPanelInstService_SB_WasCEStartColor4;
                panelInstService_SB_WasCE4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_WasCE4.StartColor = text;
        }

        public delegate void MyDelegate23(Color text);
        void SetPanelInstService_SB_WasCEEndColor(Color text)
        {
            if (panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate23 temp = SetPanelInstService_SB_WasCEEndColor;
                panelInstService_SB_WasCE.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_WasCE.EndColor = text;
        }

        void SetPanelInstService_SB_WasCEEndColor4(Color text)
        {
            if (panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate23 temp = SetPanelInstService_SB_WasCEEndColor4;
                panelInstService_SB_WasCE4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_WasCE4.EndColor = text;
        }

        public delegate void MyDelegate25(bool en);
        void SetPanelInstService_Pic_WasCE(bool en)
        {
            if (panelInstService_Pic_WasCE.InvokeRequired)
            {
                MyDelegate25 temp = SetPanelInstService_Pic_WasCE;
                panelInstService_Pic_WasCE.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_WasCE.Visible = en;
        }

        void SetPanelInstService_Pic_WasCE4(bool en)
        {
            if (panelInstService_Pic_WasCE4.InvokeRequired)
            {
                MyDelegate25 temp = SetPanelInstService_Pic_WasCE4;
                panelInstService_Pic_WasCE4.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_WasCE4.Visible = en;
        }
        public delegate void MyDelegate65(Color text);
        void SetPanelInstService_SB_SearchStartColor(Color text)
        {
            if (panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate65 temp = SetPanelInstService_SB_SearchStartColor;
                panelInstService_SB_Search.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Search.StartColor = text;
        }

        void SetPanelInstService_SB_ReportStartColor(Color text)
        {
            if (panelInstService_SB_Report.InvokeRequired)
            {
                MyDelegate65 temp = SetPanelInstService_SB_ReportStartColor;
                panelInstService_SB_Report.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Report.StartColor = text;
        }

        private void SetPanelInstService_SB_PatchStartColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate65 temp = SetPanelInstService_SB_PatchStartColor;
                panelInstService_SB_Patch.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Patch.StartColor = text;
        }

        /// <summary>
        /// The Audit setters act on the controls named Auditor: the method names and the control
        /// names differ, but they refer to the same row.
        /// </summary>
        private void SetPanelInstService_SB_AuditStartColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_Auditor.InvokeRequired)
            {
                MyDelegate72 temp = SetPanelInstService_SB_AuditStartColor;
                panelInstService_SB_Auditor.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Auditor.StartColor = text;
        }

        private void SetPanelInstService_SB_NetWorkStartColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_NetWork.InvokeRequired)
            {
                MyDelegate72 temp = SetPanelInstService_SB_NetWorkStartColor;
                panelInstService_SB_NetWork.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_NetWork.StartColor = text;
        }

        public delegate void MyDelegate64(Color text);
        void SetPanelInstService_SB_SearchEndColor(Color text)
        {
            if (panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate64 temp = SetPanelInstService_SB_SearchEndColor;
                panelInstService_SB_Search.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Search.EndColor = text;
        }

        void SetPanelInstService_SB_ReportEndColor(Color text)
        {
            if (panelInstService_SB_Report.InvokeRequired)
            {
                MyDelegate64 temp = SetPanelInstService_SB_ReportEndColor;
                panelInstService_SB_Report.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Report.EndColor = text;
        }

        void SetPanelInstService_SB_PatchEndColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate64 temp = SetPanelInstService_SB_PatchEndColor;
                panelInstService_SB_Patch.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Patch.EndColor = text;
        }

        private void SetPanelInstService_SB_AuditEndColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_Auditor.InvokeRequired)
            {
                MyDelegate71 temp = SetPanelInstService_SB_AuditEndColor;
                panelInstService_SB_Auditor.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Auditor.EndColor = text;
        }

        void SetPanelInstService_SB_NetWorkEndColor(System.Drawing.Color text)
        {
            if (panelInstService_SB_NetWork.InvokeRequired)
            {
                MyDelegate71 temp = SetPanelInstService_SB_NetWorkEndColor;
                panelInstService_SB_NetWork.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_NetWork.EndColor = text;
        }

        public delegate void MyDelegate74(bool en);
        /// <summary>
        /// Icon for the Audit row, shown only after a successful start and its 10 second wait.
        /// </summary>
        void SetPanelInstService_Pic_Audit(bool en)
        {
            if (panelInstService_Pic_Auditor.InvokeRequired)
            {
                MyDelegate74 temp = SetPanelInstService_Pic_Audit;
                panelInstService_Pic_Auditor.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Auditor.Visible = en;
        }

        void SetPanelInstService_Pic_NetWork(bool en)
        {
            if (panelInstService_Pic_Network.InvokeRequired)
            {
                MyDelegate74 temp = SetPanelInstService_Pic_NetWork;
                panelInstService_Pic_Network.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Network.Visible = en;
        }

        public delegate void MyDelegate13(Color text);
        /// <summary>
        /// The DB setters without a suffix drive the row labelled Control in the first group, while
        /// the ones ending in 4 drive the DB row of the second group.
        /// </summary>
        void SetPanelInstService_SB_DBEndColor(Color text)
        {
            if (panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate13 temp = SetPanelInstService_SB_DBEndColor;
                panelInstService_SB_DB.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_DB.EndColor = text;
        }

        void SetPanelInstService_SB_DBEndColor4(Color text)
        {
            if (panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate13 temp = SetPanelInstService_SB_DBEndColor4;
                panelInstService_SB_DB4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_DB4.EndColor = text;
        }

        public delegate void MyDelegate14(Color text);
        void SetPanelInstService_SB_DBStartColor(Color text)
        {
            if (panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate14 temp = SetPanelInstService_SB_DBStartColor;
                panelInstService_SB_DB.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_DB.StartColor = text;
        }

        void SetPanelInstService_SB_DBStartColor4(Color text)
        {
            if (panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate14 temp = SetPanelInstService_SB_DBStartColor4;
                panelInstService_SB_DB4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_DB4.StartColor = text;
        }

        public delegate void MyDelegate15(bool en);
        void SetPanelInstService_Pic_DB(bool en)
        {
            if (panelInstService_Pic_DB.InvokeRequired)
            {
                MyDelegate15 temp = SetPanelInstService_Pic_DB;
                panelInstService_Pic_DB.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_DB.Visible = en;
        }

        void SetPanelInstService_Pic_DB4(bool en)
        {
            if (panelInstService_Pic_DB4.InvokeRequired)
            {
                MyDelegate15 temp = SetPanelInstService_Pic_DB4;
                panelInstService_Pic_DB4.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_DB4.Visible = en;
        }

        public delegate void MyDelegate27(Color text);
        /// <summary>
        /// Called by the worker once and by the tick handler on every Web tick, so the label stays
        /// blue for as long as the row animates.
        /// </summary>
        void SetPanelInstService_LB_WasCEStateForeColor(Color text)
        {
            if (panelInstService_LB_WasCEState.InvokeRequired)
            {
                MyDelegate27 temp = SetPanelInstService_LB_WasCEStateForeColor;
                panelInstService_LB_WasCEState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_WasCEState.ForeColor = text;
        }

        void SetPanelInstService_LB_WasCEStateForeColor4(Color text)
        {
            if (panelInstService_LB_WasCEState4.InvokeRequired)
            {
                MyDelegate27 temp = SetPanelInstService_LB_WasCEStateForeColor4;
                panelInstService_LB_WasCEState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_WasCEState4.ForeColor = text;
        }

        public delegate void MyDelegate26(String text);
        void SetPanelInstService_LB_WasCEState(String text)
        {
            if (panelInstService_LB_WasCEState.InvokeRequired)
            {
                MyDelegate26 temp = SetPanelInstService_LB_WasCEState;
                panelInstService_LB_WasCEState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_WasCEState.Text = text;
        }

        void SetPanelInstService_LB_WasCEState4(String text)
        {
            if (panelInstService_LB_WasCEState4.InvokeRequired)
            {
                MyDelegate26 temp = SetPanelInstService_LB_WasCEState4;
                panelInstService_LB_WasCEState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_WasCEState4.Text = text;
        }

        public delegate void MyDelegate21(int value);
        /// <summary>
        /// Value setters receive the new whole value. The tick handlers read the bar's current
        /// Value on the UI thread, add a step, and pass in the sum.
        /// </summary>
        void SetPanelInstService_SB_WasCE(int value)
        {
            if (panelInstService_SB_WasCE.InvokeRequired)
            {
                MyDelegate21 temp = SetPanelInstService_SB_WasCE;
                panelInstService_SB_WasCE.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_WasCE.Value = value;
        }

        void SetPanelInstService_SB_WasCE4(int value)
        {
            if (panelInstService_SB_WasCE4.InvokeRequired)
            {
                MyDelegate21 temp = SetPanelInstService_SB_WasCE4;
                panelInstService_SB_WasCE4.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_WasCE4.Value = value;
        }

        public delegate void MyDelegate17(Color text);
        void SetPanelInstService_LB_DBStateForeColor(Color text)
        {
            if (panelInstService_LB_DBState.InvokeRequired)
            {
                MyDelegate17 temp = SetPanelInstService_LB_DBStateForeColor;
                panelInstService_LB_DBState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_DBState.ForeColor = text;
        }

        void SetPanelInstService_LB_DBStateForeColor4(Color text)
        {
            if (panelInstService_LB_DBState4.InvokeRequired)
            {
                MyDelegate17 temp = SetPanelInstService_LB_DBStateForeColor4;
                panelInstService_LB_DBState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_DBState4.ForeColor = text;
        }

        public delegate void MyDelegate41(int value);
        void SetPanelInstService_SB_Media(int value)
        {
            if (panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate41 temp = SetPanelInstService_SB_Media;
                panelInstService_SB_Media.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Media.Value = value;
        }

        void SetPanelInstService_SB_Media4(int value)
        {
            if (panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate41 temp = SetPanelInstService_SB_Media4;
                panelInstService_SB_Media4.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Media4.Value = value;
        }

        public delegate void MyDelegate42(String text);
        void SetPanelInstService_LB_Media(String text)
        {
            if (panelInstService_LB_Media.InvokeRequired)
            {
                MyDelegate42 temp = SetPanelInstService_LB_Media;
                panelInstService_LB_Media.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_Media.Text = text;
        }

        public delegate void MyDelegate43(Color text);
        void SetPanelInstService_SB_MediaEndColor(Color text)
        {
            if (panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate43 temp = SetPanelInstService_SB_MediaEndColor;
                panelInstService_SB_Media.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Media.EndColor = text;
        }

        void SetPanelInstService_SB_MediaEndColor4(Color text)
        {
            if (panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate43 temp = SetPanelInstService_SB_MediaEndColor4;
                panelInstService_SB_Media4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Media4.EndColor = text;
        }

        public delegate void MyDelegate44(Color text);
        void SetPanelInstService_SB_MediaStartColor(Color text)
        {
            if (panelInstService_SB_Media.InvokeRequired)
            {
                MyDelegate44 temp = SetPanelInstService_SB_MediaStartColor;
                panelInstService_SB_Media.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Media.StartColor = text;
        }

        void SetPanelInstService_SB_MediaStartColor4(Color text)
        {
            if (panelInstService_SB_Media4.InvokeRequired)
            {
                MyDelegate44 temp = SetPanelInstService_SB_MediaStartColor4;
                panelInstService_SB_Media4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_SB_Media4.StartColor = text;
        }

        public delegate void MyDelegate45(bool en);
        void SetPanelInstService_Pic_Media(bool en)
        {
            if (panelInstService_Pic_Media.InvokeRequired)
            {
                MyDelegate45 temp = SetPanelInstService_Pic_Media;
                panelInstService_Pic_Media.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Media.Visible = en;
        }

        void SetPanelInstService_Pic_Media4(bool en)
        {
            if (panelInstService_Pic_Media4.InvokeRequired)
            {
                MyDelegate45 temp = SetPanelInstService_Pic_Media4;
                panelInstService_Pic_Media4.Invoke(temp, new object[] { en });
                return;
            }
            panelInstService_Pic_Media4.Visible = en;
        }

        public delegate void MyDelegate46(String text);
        void SetPanelInstService_LB_MediaState(String text)
        {
            if (panelInstService_LB_MediaState.InvokeRequired)
            {
                MyDelegate46 temp = SetPanelInstService_LB_MediaState;
                panelInstService_LB_MediaState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_MediaState.Text = text;
        }

        void SetPanelInstService_LB_MediaState4(String text)
        {
            if (panelInstService_LB_MediaState4.InvokeRequired)
            {
                MyDelegate46 temp = SetPanelInstService_LB_MediaState4;
                panelInstService_LB_MediaState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_MediaState4.Text = text;
        }


        /// <summary>
        /// The Search, Report and Patch state setters reuse MyDelegate46, the Media state delegate
        /// type, because they share its string parameter.
        /// </summary>
        void SetPanelInstService_LB_SearchState(String text)
        {
            if (panelInstService_LB_SearchState.InvokeRequired)
            {
                MyDelegate46 temp = SetPanelInstService_LB_SearchState;
                panelInstService_LB_SearchState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_SearchState.Text = text;
        }

        void SetPanelInstService_LB_ReportState(String text)
        {
            if (panelInstService_LB_ReportState.InvokeRequired)
            {
                MyDelegate46 temp = SetPanelInstService_LB_ReportState;
                panelInstService_LB_ReportState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_ReportState.Text = text;
        }

        void SetPanelInstService_LB_PatchState(String text)
        {
            if (panelInstService_LB_PatchState.InvokeRequired)
            {
                MyDelegate46 temp = SetPanelInstService_LB_PatchState;
                panelInstService_LB_PatchState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_PatchState.Text = text;
        }

        public delegate void MyDelegate47(Color text);
        void SetPanelInstService_LB_MediaStateForeColor(Color text)
        {
            if (panelInstService_LB_MediaState.InvokeRequired)
            {
                MyDelegate47 temp = SetPanelInstService_LB_MediaStateForeColor;
                panelInstService_LB_MediaState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_MediaState.ForeColor = text;
        }

        void SetPanelInstService_LB_MediaStateForeColor4(Color text)
        {
            if (panelInstService_LB_MediaState4.InvokeRequired)
            {
                MyDelegate47 temp = SetPanelInstService_LB_MediaStateForeColor4;
                panelInstService_LB_MediaState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_MediaState4.ForeColor = text;
        }

        void SetPanelInstService_LB_SearchStateForeColor(Color text)
        {
            if (panelInstService_LB_SearchState.InvokeRequired)
            {
                MyDelegate47 temp = SetPanelInstService_LB_SearchStateForeColor;
                panelInstService_LB_SearchState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_SearchState.ForeColor = text;
        }

        /// <summary>
        /// Turns the Report state label blue. Both the worker and the Report case of the tick
        /// handler call it, and the value stays the same either way.
        /// </summary>
        void SetPanelInstService_LB_ReportStateForeColor(Color text)
        {
            if (panelInstService_LB_ReportState.InvokeRequired)
            {
                MyDelegate47 temp = SetPanelInstService_LB_ReportStateForeColor;
                panelInstService_LB_ReportState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_ReportState.ForeColor = text;
        }

        void SetPanelInstService_LB_PatchStateForeColor(Color text)
        {
            if (panelInstService_LB_PatchState.InvokeRequired)
            {
                MyDelegate47 temp = SetPanelInstService_LB_PatchStateForeColor;
                panelInstService_LB_PatchState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_PatchState.ForeColor = text;
        }

        private void SetPanelInstService_LB_AuditStateForeColor(System.Drawing.Color text)
        {
            if (panelInstService_LB_AuditorState.InvokeRequired)
            {
                MyDelegate77 temp = SetPanelInstService_LB_AuditStateForeColor;
                panelInstService_LB_AuditorState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_AuditorState.ForeColor = text;
        }

        void SetPanelInstService_LB_NetWorkStateForeColor(Color text)
        {
            if (panelInstService_LB_NetWorkState.InvokeRequired)
            {
                MyDelegate77 temp = SetPanelInstService_LB_NetWorkStateForeColor;
                panelInstService_LB_NetWorkState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_NetWorkState.ForeColor = text;
        }

        public delegate void MyDelegate16(String text);
        void SetPanelInstService_LB_DBState(String text)
        {
            if (panelInstService_LB_DBState.InvokeRequired)
            {
                MyDelegate16 temp = SetPanelInstService_LB_DBState;
                panelInstService_LB_DBState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_DBState.Text = text;
        }

        void SetPanelInstService_LB_DBState4(String text)
        {
            if (panelInstService_LB_DBState4.InvokeRequired)
            {
                MyDelegate16 temp = SetPanelInstService_LB_DBState4;
                panelInstService_LB_DBState4.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_DBState4.Text = text;
        }

        /// <summary>
        /// Writes the Audit row's state text. It receives both the animated dot text from the tick
        /// and the final Started, False or N/A from the worker.
        /// </summary>
        private void SetPanelInstService_LB_AuditState(System.String text)
        {
            if (panelInstService_LB_AuditorState.InvokeRequired)
            {
                MyDelegate76 temp = SetPanelInstService_LB_AuditState;
                panelInstService_LB_AuditorState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_AuditorState.Text = text;
        }

        void SetPanelInstService_LB_NetWorkState(System.String text)
        {
            if (panelInstService_LB_NetWorkState.InvokeRequired)
            {
                MyDelegate76 temp = SetPanelInstService_LB_NetWorkState;
                panelInstService_LB_NetWorkState.Invoke(temp, new object[] { text });
                return;
            }
            panelInstService_LB_NetWorkState.Text = text;
        }

        public delegate void MyDelegate11(int value);
        void SetPanelInstService_SB_Search(int value)
        {
            if (panelInstService_SB_Search.InvokeRequired)
            {
                MyDelegate11 temp = SetPanelInstService_SB_Search;
                panelInstService_SB_Search.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Search.Value = value;
        }

        void SetPanelInstService_SB_Report(int value)
        {
            if (panelInstService_SB_Report.InvokeRequired)
            {
                MyDelegate11 temp = SetPanelInstService_SB_Report;
                panelInstService_SB_Report.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Report.Value = value;
        }

        void SetPanelInstService_SB_Patch(int value)
        {
            if (panelInstService_SB_Patch.InvokeRequired)
            {
                MyDelegate11 temp = SetPanelInstService_SB_Patch;
                panelInstService_SB_Patch.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Patch.Value = value;
        }
        void SetPanelInstService_SB_DB(int value)
        {
            if (panelInstService_SB_DB.InvokeRequired)
            {
                MyDelegate11 temp = SetPanelInstService_SB_DB;
                panelInstService_SB_DB.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_DB.Value = value;
        }

        void SetPanelInstService_SB_DB4(int value)
        {
            if (panelInstService_SB_DB4.InvokeRequired)
            {
                MyDelegate11 temp = SetPanelInstService_SB_DB4;
                panelInstService_SB_DB4.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_DB4.Value = value;
        }
        /// <summary>
        /// Sets the Audit bar's value, used both for the random steps in the tick and for the final
        /// 100.
        /// </summary>
        private void SetPanelInstService_SB_Audit(int value)
        {
            if (panelInstService_SB_Auditor.InvokeRequired)
            {
                MyDelegate73 temp = SetPanelInstService_SB_Audit;
                panelInstService_SB_Auditor.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_Auditor.Value = value;
        }

        void SetPanelInstService_SB_NetWork(int value)
        {
            if (panelInstService_SB_Auditor.InvokeRequired)
            {
                MyDelegate73 temp = SetPanelInstService_SB_NetWork;
                panelInstService_SB_NetWork.Invoke(temp, new object[] { value });
                return;
            }
            panelInstService_SB_NetWork.Value = value;
        }

        /// <summary>
        /// Runs on the UI thread at each tick of timer_InstService; with no Interval set, the
        /// default is 100 ms. instServiceNumber picks the row. Each tick turns that row's label
        /// blue, shows "Start.", "Start.." or "Start..." according to labelState, and moves its bar
        /// forward. For example, with labelState at 2 the increment gives 3, 3 % 3 is 0, and the
        /// label reads "Start...".
        /// </summary>
        private void timer_InstService_Tick(object sender, EventArgs e)
        {
            switch (instServiceNumber)
            {
                case 1:
                    SetPanelInstService_LB_WasCEStateForeColor(Color.RoyalBlue);
                    // Pre-increment followed by modulo keeps labelState in 0..2, cycling 0 to 1, 1
                    // to 2, 2 to 0, so the three branches below cover every value.
                    labelState = (++labelState) % 3;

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

                    // The Web and Control bars move up by 1 until they reach 95: from 0 that takes
                    // 95 ticks, about 9.5 seconds at the default interval. After that the timer
                    // stops itself while the worker may still be sleeping, and the worker later
                    // sets the bar to 100.
                    if (panelInstService_SB_WasCE.Value < 95)
                    {
                        SetPanelInstService_SB_WasCE(panelInstService_SB_WasCE.Value + 1);
                        // Start on a running timer leaves it running; only the Stop in the else
                        // branch ends the animation before the worker stops it.
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }

                    break;
                case 2:
                    SetPanelInstService_LB_DBStateForeColor(Color.RoyalBlue);
                    labelState = (++labelState) % 3;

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
                    labelState = (++labelState) % 3;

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

                    if (panelInstService_SB_Search.Value < 89)
                    {
                        // random.Next(1, 3) returns 1 or 2, so the bar stops at 89 or 90: from 88
                        // a step of 2 reaches 90, and from 87 two steps of 1 reach 89. At 1.5 per
                        // tick on average, that is about 60 ticks from 0.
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
                    labelState = (++labelState) % 3;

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
                case 5:
                    SetPanelInstService_LB_AuditStateForeColor(System.Drawing.Color.RoyalBlue);
                    labelState = (++labelState) % 3;

                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_AuditState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_AuditState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_AuditState("Start...");
                    }

                    if (panelInstService_SB_Auditor.Value < 89)
                    {
                        SetPanelInstService_SB_Audit(panelInstService_SB_Auditor.Value + random.Next(1, 3));
                        timer_InstService.Start();
                    }
                    else
                    {
                        timer_InstService.Stop();
                    }
                    break;
                case 6:
                    SetPanelInstService_LB_ReportStateForeColor(Color.RoyalBlue);
                    labelState = (++labelState) % 3;

                    if (labelState == 1)
                    {
                        SetPanelInstService_LB_ReportState("Start.");
                    }
                    else if (labelState == 2)
                    {
                        SetPanelInstService_LB_ReportState("Start..");
                    }
                    else if (labelState == 0)
                    {
                        SetPanelInstService_LB_ReportState("Start...");
                    }

                    // Report row, with the same random stepping and 89 limit as Search, Media and
                    // Audit.
                    if (panelInstService_SB_Report.Value < 89)
                    {
                        SetPanelInstService_SB_Report(panelInstService_SB_Report.Value + random.Next(1, 3));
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
        /// Twin of timer_InstService_Tick for timer_InstService4 and the second group, keyed by
        /// instServiceNumber4 with its own dot counter labelState4. Both timers can therefore
        /// animate a row each at the same time without disturbing each other.
        /// </summary>
        private void timer_InstService4_Tick(object sender, EventArgs e)
        {
            switch (instServiceNumber4)
            {
                case 1:
                    SetPanelInstService_LB_WasCEStateForeColor4(Color.RoyalBlue);
                    labelState4 = (++labelState4) % 3;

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
                    labelState4 = (++labelState4) % 3;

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

                    // In this group the DB and Web bars step by 1 up to 95, while Patch, Media and
                    // Network take random steps of 1 or 2 up to 89 or 90.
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
                    labelState4 = (++labelState4) % 3;

                    if (labelState4 == 1)
                    {
                        SetPanelInstService_LB_PatchState("Start.");
                    }
                    else if (labelState4 == 2)
                    {
                        SetPanelInstService_LB_PatchState("Start..");
                    }
                    else if (labelState4 == 0)
                    {
                        SetPanelInstService_LB_PatchState("Start...");
                    }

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
                    labelState4 = (++labelState4) % 3;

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
                    SetPanelInstService_LB_NetWorkStateForeColor(System.Drawing.Color.RoyalBlue);
                    labelState4 = (++labelState4) % 3;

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

                    if (panelInstService_SB_NetWork.Value < 89)
                    {
                        SetPanelInstService_SB_NetWork(panelInstService_SB_NetWork.Value + random.Next(1, 3));
                        timer_InstService4.Start();
                    }
                    else
                    {
                        timer_InstService4.Stop();
                    }
                    break;
            }
        }

        /// <summary>
        /// Disposes the form at once, without the confirmation that buttonClose_Click asks for.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {           
                Dispose();
        }

        /// <summary>
        /// Drags the borderless window while the left button is held. The first move of a drag
        /// stores the cursor position. On each later move toBlock flips, and only the moves that
        /// arrive with toBlock false shift the window by the cursor's offset from the stored point.
        /// toBlock starts true and is never reset between drags, so in the first drag the second
        /// move is skipped and the third one applies.
        /// </summary>
        private void FrmMain_MouseMove(object sender, MouseEventArgs e)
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
                    if (toBlock == false)
                    {
                        // Example: stored point (10, 10), event at (15, 12) with toBlock false:
                        // the window moves 5 right and 2 down. Because e.X and e.Y are client
                        // coordinates, the cursor is near the stored point again once the window
                        // has moved.
                        this.Location = new Point(this.Location.X + e.X - prevLeftClick.X,
                            this.Location.Y + e.Y - prevLeftClick.Y);


                    }
                    toBlock = !toBlock;

                }

            }
            else
            {
                // Any move with the left button released ends the drag, so the next press stores a
                // fresh grab point instead of jumping from the old one.
                isFirst = true;
            }
        }



    }
}
