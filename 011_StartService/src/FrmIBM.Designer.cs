namespace StartService
{
    partial class FrmIBM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIBM));
            this.panelInstService = new System.Windows.Forms.Panel();
            this.gbNorreZo45 = new System.Windows.Forms.GroupBox();
            this.panelInstService_LB_NetWorkState = new System.Windows.Forms.Label();
            this.panelInstService_SB_NetWork = new ElbeTix.AveProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.panelInstService_SB_Patch = new ElbeTix.AveProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.panelInstService_SB_Media4 = new ElbeTix.AveProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.panelInstService_SB_WasCE4 = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_WasCEState4 = new System.Windows.Forms.Label();
            this.panelInstService_SB_DB4 = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_DBState4 = new System.Windows.Forms.Label();
            this.panelInstService_Pic_Patch = new System.Windows.Forms.PictureBox();
            this.panelInstService_LB_MediaState4 = new System.Windows.Forms.Label();
            this.panelInstService_Pic_Network = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panelInstService_Pic_Media4 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panelInstService_Pic_DB4 = new System.Windows.Forms.PictureBox();
            this.panelInstService_LB_PatchState = new System.Windows.Forms.Label();
            this.panelInstService_Pic_WasCE4 = new System.Windows.Forms.PictureBox();
            this.gbNorreZo5 = new System.Windows.Forms.GroupBox();
            this.panelInstService_label3 = new System.Windows.Forms.Label();
            this.panelInstService_label2 = new System.Windows.Forms.Label();
            this.panelInstService_LB_WasCE = new System.Windows.Forms.Label();
            this.panelInstService_SB_Search = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_DB = new System.Windows.Forms.Label();
            this.panelInstService_SB_Media = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_Media = new System.Windows.Forms.Label();
            this.panelInstService_SB_WasCE = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_WasCEState = new System.Windows.Forms.Label();
            this.panelInstService_SB_DB = new ElbeTix.AveProgressBar();
            this.panelInstService_LB_DBState = new System.Windows.Forms.Label();
            this.panelInstService_Pic_Search = new System.Windows.Forms.PictureBox();
            this.panelInstService_LB_MediaState = new System.Windows.Forms.Label();
            this.panelInstService_Pic_Media = new System.Windows.Forms.PictureBox();
            this.panelInstService_LB_Search = new System.Windows.Forms.Label();
            this.panelInstService_Pic_DB = new System.Windows.Forms.PictureBox();
            this.panelInstService_LB_SearchState = new System.Windows.Forms.Label();
            this.panelInstService_Pic_WasCE = new System.Windows.Forms.PictureBox();
            this.panelInstService_label13 = new System.Windows.Forms.Label();
            this.timer_InstService = new System.Windows.Forms.Timer(this.components);
            this.timer_InstService4 = new System.Windows.Forms.Timer(this.components);
            this.buttonClose = new ElbeTix.AveButton();
            this.buttonMini = new ElbeTix.AveButton();
            this.panelInstService.SuspendLayout();
            this.gbNorreZo45.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Patch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Network)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Media4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_DB4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_WasCE4)).BeginInit();
            this.gbNorreZo5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Search)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Media)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_DB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_WasCE)).BeginInit();
            this.SuspendLayout();
            // 
            // panelInstService
            // 
            this.panelInstService.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelInstService.BackgroundImage")));
            this.panelInstService.Controls.Add(this.gbNorreZo45);
            this.panelInstService.Controls.Add(this.gbNorreZo5);
            this.panelInstService.Controls.Add(this.panelInstService_label13);
            this.panelInstService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelInstService.Location = new System.Drawing.Point(21, 51);
            this.panelInstService.Name = "panelInstService";
            this.panelInstService.Size = new System.Drawing.Size(582, 430);
            this.panelInstService.TabIndex = 7;
            // 
            // gbNorreZo45
            // 
            this.gbNorreZo45.Controls.Add(this.panelInstService_LB_NetWorkState);
            this.gbNorreZo45.Controls.Add(this.panelInstService_SB_NetWork);
            this.gbNorreZo45.Controls.Add(this.label2);
            this.gbNorreZo45.Controls.Add(this.panelInstService_SB_Patch);
            this.gbNorreZo45.Controls.Add(this.label3);
            this.gbNorreZo45.Controls.Add(this.panelInstService_SB_Media4);
            this.gbNorreZo45.Controls.Add(this.label4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_SB_WasCE4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_LB_WasCEState4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_SB_DB4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_LB_DBState4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_Pic_Patch);
            this.gbNorreZo45.Controls.Add(this.panelInstService_LB_MediaState4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_Pic_Network);
            this.gbNorreZo45.Controls.Add(this.label8);
            this.gbNorreZo45.Controls.Add(this.panelInstService_Pic_Media4);
            this.gbNorreZo45.Controls.Add(this.label9);
            this.gbNorreZo45.Controls.Add(this.panelInstService_Pic_DB4);
            this.gbNorreZo45.Controls.Add(this.panelInstService_LB_PatchState);
            this.gbNorreZo45.Controls.Add(this.panelInstService_Pic_WasCE4);
            this.gbNorreZo45.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gbNorreZo45.Location = new System.Drawing.Point(528, 320);
            this.gbNorreZo45.Name = "gbNorreZo45";
            this.gbNorreZo45.Size = new System.Drawing.Size(459, 181);
            this.gbNorreZo45.TabIndex = 62;
            this.gbNorreZo45.TabStop = false;
            this.gbNorreZo45.Text = "NorreZo4.5";
            this.gbNorreZo45.Visible = false;
            // 
            // panelInstService_LB_NetWorkState
            // 
            this.panelInstService_LB_NetWorkState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_NetWorkState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_NetWorkState.Location = new System.Drawing.Point(149, 48);
            this.panelInstService_LB_NetWorkState.Name = "panelInstService_LB_NetWorkState";
            this.panelInstService_LB_NetWorkState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_NetWorkState.TabIndex = 68;
            this.panelInstService_LB_NetWorkState.Text = "Waiting";
            // 
            // panelInstService_SB_NetWork
            // 
            this.panelInstService_SB_NetWork.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_NetWork.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_NetWork.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_NetWork.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_NetWork.Location = new System.Drawing.Point(227, 52);
            this.panelInstService_SB_NetWork.Name = "panelInstService_SB_NetWork";
            this.panelInstService_SB_NetWork.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_NetWork.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_NetWork.TabIndex = 80;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(37, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 61;
            this.label2.Text = "Web ";
            // 
            // panelInstService_SB_Patch
            // 
            this.panelInstService_SB_Patch.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Patch.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Patch.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Patch.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Patch.Location = new System.Drawing.Point(227, 149);
            this.panelInstService_SB_Patch.Name = "panelInstService_SB_Patch";
            this.panelInstService_SB_Patch.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_Patch.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Patch.TabIndex = 79;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(37, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 16);
            this.label3.TabIndex = 62;
            this.label3.Text = "DB";
            // 
            // panelInstService_SB_Media4
            // 
            this.panelInstService_SB_Media4.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media4.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media4.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Media4.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media4.Location = new System.Drawing.Point(227, 84);
            this.panelInstService_SB_Media4.Name = "panelInstService_SB_Media4";
            this.panelInstService_SB_Media4.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_Media4.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Media4.TabIndex = 78;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(37, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 63;
            this.label4.Text = "Media";
            // 
            // panelInstService_SB_WasCE4
            // 
            this.panelInstService_SB_WasCE4.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE4.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE4.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_WasCE4.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE4.Location = new System.Drawing.Point(227, 116);
            this.panelInstService_SB_WasCE4.Name = "panelInstService_SB_WasCE4";
            this.panelInstService_SB_WasCE4.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_WasCE4.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_WasCE4.TabIndex = 77;
            // 
            // panelInstService_LB_WasCEState4
            // 
            this.panelInstService_LB_WasCEState4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_WasCEState4.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_WasCEState4.Location = new System.Drawing.Point(149, 112);
            this.panelInstService_LB_WasCEState4.Name = "panelInstService_LB_WasCEState4";
            this.panelInstService_LB_WasCEState4.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_WasCEState4.TabIndex = 64;
            this.panelInstService_LB_WasCEState4.Text = "Waiting";
            // 
            // panelInstService_SB_DB4
            // 
            this.panelInstService_SB_DB4.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB4.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB4.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_DB4.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB4.Location = new System.Drawing.Point(227, 20);
            this.panelInstService_SB_DB4.Name = "panelInstService_SB_DB4";
            this.panelInstService_SB_DB4.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_DB4.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_DB4.TabIndex = 76;
            // 
            // panelInstService_LB_DBState4
            // 
            this.panelInstService_LB_DBState4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_DBState4.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_DBState4.Location = new System.Drawing.Point(149, 16);
            this.panelInstService_LB_DBState4.Name = "panelInstService_LB_DBState4";
            this.panelInstService_LB_DBState4.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_DBState4.TabIndex = 65;
            this.panelInstService_LB_DBState4.Text = "Waiting";
            // 
            // panelInstService_Pic_Patch
            // 
            this.panelInstService_Pic_Patch.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_Patch.Image")));
            this.panelInstService_Pic_Patch.Location = new System.Drawing.Point(399, 147);
            this.panelInstService_Pic_Patch.Name = "panelInstService_Pic_Patch";
            this.panelInstService_Pic_Patch.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_Patch.TabIndex = 75;
            this.panelInstService_Pic_Patch.TabStop = false;
            this.panelInstService_Pic_Patch.Visible = false;
            // 
            // panelInstService_LB_MediaState4
            // 
            this.panelInstService_LB_MediaState4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_MediaState4.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_MediaState4.Location = new System.Drawing.Point(149, 80);
            this.panelInstService_LB_MediaState4.Name = "panelInstService_LB_MediaState4";
            this.panelInstService_LB_MediaState4.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_MediaState4.TabIndex = 66;
            this.panelInstService_LB_MediaState4.Text = "Waiting";
            // 
            // panelInstService_Pic_Network
            // 
            this.panelInstService_Pic_Network.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_Network.Image")));
            this.panelInstService_Pic_Network.Location = new System.Drawing.Point(398, 48);
            this.panelInstService_Pic_Network.Name = "panelInstService_Pic_Network";
            this.panelInstService_Pic_Network.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_Network.TabIndex = 74;
            this.panelInstService_Pic_Network.TabStop = false;
            this.panelInstService_Pic_Network.Visible = false;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(37, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(97, 16);
            this.label8.TabIndex = 67;
            this.label8.Text = "Network";
            // 
            // panelInstService_Pic_Media4
            // 
            this.panelInstService_Pic_Media4.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_Media4.Image")));
            this.panelInstService_Pic_Media4.Location = new System.Drawing.Point(398, 82);
            this.panelInstService_Pic_Media4.Name = "panelInstService_Pic_Media4";
            this.panelInstService_Pic_Media4.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_Media4.TabIndex = 73;
            this.panelInstService_Pic_Media4.TabStop = false;
            this.panelInstService_Pic_Media4.Visible = false;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(37, 145);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 16);
            this.label9.TabIndex = 69;
            this.label9.Text = "Patch";
            // 
            // panelInstService_Pic_DB4
            // 
            this.panelInstService_Pic_DB4.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_DB4.Image")));
            this.panelInstService_Pic_DB4.Location = new System.Drawing.Point(398, 17);
            this.panelInstService_Pic_DB4.Name = "panelInstService_Pic_DB4";
            this.panelInstService_Pic_DB4.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_DB4.TabIndex = 72;
            this.panelInstService_Pic_DB4.TabStop = false;
            this.panelInstService_Pic_DB4.Visible = false;
            // 
            // panelInstService_LB_PatchState
            // 
            this.panelInstService_LB_PatchState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_PatchState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_PatchState.Location = new System.Drawing.Point(149, 145);
            this.panelInstService_LB_PatchState.Name = "panelInstService_LB_PatchState";
            this.panelInstService_LB_PatchState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_PatchState.TabIndex = 70;
            this.panelInstService_LB_PatchState.Text = "Waiting";
            // 
            // panelInstService_Pic_WasCE4
            // 
            this.panelInstService_Pic_WasCE4.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_WasCE4.Image")));
            this.panelInstService_Pic_WasCE4.Location = new System.Drawing.Point(399, 114);
            this.panelInstService_Pic_WasCE4.Name = "panelInstService_Pic_WasCE4";
            this.panelInstService_Pic_WasCE4.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_WasCE4.TabIndex = 71;
            this.panelInstService_Pic_WasCE4.TabStop = false;
            this.panelInstService_Pic_WasCE4.Visible = false;
            // 
            // gbNorreZo5
            // 
            this.gbNorreZo5.Controls.Add(this.panelInstService_label3);
            this.gbNorreZo5.Controls.Add(this.panelInstService_label2);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_WasCE);
            this.gbNorreZo5.Controls.Add(this.panelInstService_SB_Search);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_DB);
            this.gbNorreZo5.Controls.Add(this.panelInstService_SB_Media);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_Media);
            this.gbNorreZo5.Controls.Add(this.panelInstService_SB_WasCE);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_WasCEState);
            this.gbNorreZo5.Controls.Add(this.panelInstService_SB_DB);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_DBState);
            this.gbNorreZo5.Controls.Add(this.panelInstService_Pic_Search);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_MediaState);
            this.gbNorreZo5.Controls.Add(this.panelInstService_Pic_Media);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_Search);
            this.gbNorreZo5.Controls.Add(this.panelInstService_Pic_DB);
            this.gbNorreZo5.Controls.Add(this.panelInstService_LB_SearchState);
            this.gbNorreZo5.Controls.Add(this.panelInstService_Pic_WasCE);
            this.gbNorreZo5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gbNorreZo5.Location = new System.Drawing.Point(42, 58);
            this.gbNorreZo5.Name = "gbNorreZo5";
            this.gbNorreZo5.Size = new System.Drawing.Size(459, 234);
            this.gbNorreZo5.TabIndex = 61;
            this.gbNorreZo5.TabStop = false;
            this.gbNorreZo5.Text = "TSMSP NorreZo5";
            // 
            // panelInstService_label3
            // 
            this.panelInstService_label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_label3.ForeColor = System.Drawing.Color.White;
            this.panelInstService_label3.Location = new System.Drawing.Point(227, 29);
            this.panelInstService_label3.Name = "panelInstService_label3";
            this.panelInstService_label3.Size = new System.Drawing.Size(56, 16);
            this.panelInstService_label3.TabIndex = 50;
            this.panelInstService_label3.Text = "Status";
            // 
            // panelInstService_label2
            // 
            this.panelInstService_label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_label2.ForeColor = System.Drawing.Color.White;
            this.panelInstService_label2.Location = new System.Drawing.Point(34, 29);
            this.panelInstService_label2.Name = "panelInstService_label2";
            this.panelInstService_label2.Size = new System.Drawing.Size(56, 16);
            this.panelInstService_label2.TabIndex = 39;
            this.panelInstService_label2.Text = "Service";
            // 
            // panelInstService_LB_WasCE
            // 
            this.panelInstService_LB_WasCE.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_WasCE.ForeColor = System.Drawing.Color.White;
            this.panelInstService_LB_WasCE.Location = new System.Drawing.Point(35, 153);
            this.panelInstService_LB_WasCE.Name = "panelInstService_LB_WasCE";
            this.panelInstService_LB_WasCE.Size = new System.Drawing.Size(104, 16);
            this.panelInstService_LB_WasCE.TabIndex = 38;
            this.panelInstService_LB_WasCE.Text = "TSMSP Web ";
            // 
            // panelInstService_SB_Search
            // 
            this.panelInstService_SB_Search.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Search.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Search.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Search.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Search.Location = new System.Drawing.Point(230, 200);
            this.panelInstService_SB_Search.Name = "panelInstService_SB_Search";
            this.panelInstService_SB_Search.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_Search.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Search.TabIndex = 59;
            // 
            // panelInstService_LB_DB
            // 
            this.panelInstService_LB_DB.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_DB.ForeColor = System.Drawing.Color.White;
            this.panelInstService_LB_DB.Location = new System.Drawing.Point(35, 67);
            this.panelInstService_LB_DB.Name = "panelInstService_LB_DB";
            this.panelInstService_LB_DB.Size = new System.Drawing.Size(106, 16);
            this.panelInstService_LB_DB.TabIndex = 40;
            this.panelInstService_LB_DB.Text = "TSMSP Control";
            // 
            // panelInstService_SB_Media
            // 
            this.panelInstService_SB_Media.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Media.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_Media.Location = new System.Drawing.Point(230, 114);
            this.panelInstService_SB_Media.Name = "panelInstService_SB_Media";
            this.panelInstService_SB_Media.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_Media.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_Media.TabIndex = 58;
            // 
            // panelInstService_LB_Media
            // 
            this.panelInstService_LB_Media.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_Media.ForeColor = System.Drawing.Color.White;
            this.panelInstService_LB_Media.Location = new System.Drawing.Point(35, 110);
            this.panelInstService_LB_Media.Name = "panelInstService_LB_Media";
            this.panelInstService_LB_Media.Size = new System.Drawing.Size(91, 17);
            this.panelInstService_LB_Media.TabIndex = 41;
            this.panelInstService_LB_Media.Text = "TSMSP Media";
            // 
            // panelInstService_SB_WasCE
            // 
            this.panelInstService_SB_WasCE.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_WasCE.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_WasCE.Location = new System.Drawing.Point(232, 157);
            this.panelInstService_SB_WasCE.Name = "panelInstService_SB_WasCE";
            this.panelInstService_SB_WasCE.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_WasCE.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_WasCE.TabIndex = 57;
            // 
            // panelInstService_LB_WasCEState
            // 
            this.panelInstService_LB_WasCEState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_WasCEState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_WasCEState.Location = new System.Drawing.Point(148, 153);
            this.panelInstService_LB_WasCEState.Name = "panelInstService_LB_WasCEState";
            this.panelInstService_LB_WasCEState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_WasCEState.TabIndex = 42;
            this.panelInstService_LB_WasCEState.Text = "Waiting";
            // 
            // panelInstService_SB_DB
            // 
            this.panelInstService_SB_DB.BackColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB.EndColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_DB.HighlightColor = System.Drawing.Color.Transparent;
            this.panelInstService_SB_DB.Location = new System.Drawing.Point(230, 71);
            this.panelInstService_SB_DB.Name = "panelInstService_SB_DB";
            this.panelInstService_SB_DB.Size = new System.Drawing.Size(144, 12);
            this.panelInstService_SB_DB.StartColor = System.Drawing.Color.FromArgb(250, 126, 2);
            this.panelInstService_SB_DB.TabIndex = 56;
            // 
            // panelInstService_LB_DBState
            // 
            this.panelInstService_LB_DBState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_DBState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_DBState.Location = new System.Drawing.Point(148, 67);
            this.panelInstService_LB_DBState.Name = "panelInstService_LB_DBState";
            this.panelInstService_LB_DBState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_DBState.TabIndex = 43;
            this.panelInstService_LB_DBState.Text = "Waiting";
            // 
            // panelInstService_Pic_Search
            // 
            this.panelInstService_Pic_Search.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_Search.Image")));
            this.panelInstService_Pic_Search.Location = new System.Drawing.Point(402, 199);
            this.panelInstService_Pic_Search.Name = "panelInstService_Pic_Search";
            this.panelInstService_Pic_Search.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_Search.TabIndex = 55;
            this.panelInstService_Pic_Search.TabStop = false;
            this.panelInstService_Pic_Search.Visible = false;
            // 
            // panelInstService_LB_MediaState
            // 
            this.panelInstService_LB_MediaState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_MediaState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_MediaState.Location = new System.Drawing.Point(148, 110);
            this.panelInstService_LB_MediaState.Name = "panelInstService_LB_MediaState";
            this.panelInstService_LB_MediaState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_MediaState.TabIndex = 44;
            this.panelInstService_LB_MediaState.Text = "Waiting";
            // 
            // panelInstService_Pic_Media
            // 
            this.panelInstService_Pic_Media.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_Media.Image")));
            this.panelInstService_Pic_Media.Location = new System.Drawing.Point(402, 111);
            this.panelInstService_Pic_Media.Name = "panelInstService_Pic_Media";
            this.panelInstService_Pic_Media.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_Media.TabIndex = 53;
            this.panelInstService_Pic_Media.TabStop = false;
            this.panelInstService_Pic_Media.Visible = false;
            // 
            // panelInstService_LB_Search
            // 
            this.panelInstService_LB_Search.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_Search.ForeColor = System.Drawing.Color.White;
            this.panelInstService_LB_Search.Location = new System.Drawing.Point(35, 196);
            this.panelInstService_LB_Search.Name = "panelInstService_LB_Search";
            this.panelInstService_LB_Search.Size = new System.Drawing.Size(104, 16);
            this.panelInstService_LB_Search.TabIndex = 48;
            this.panelInstService_LB_Search.Text = "TSMSP Search";
            // 
            // panelInstService_Pic_DB
            // 
            this.panelInstService_Pic_DB.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_DB.Image")));
            this.panelInstService_Pic_DB.Location = new System.Drawing.Point(402, 68);
            this.panelInstService_Pic_DB.Name = "panelInstService_Pic_DB";
            this.panelInstService_Pic_DB.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_DB.TabIndex = 52;
            this.panelInstService_Pic_DB.TabStop = false;
            this.panelInstService_Pic_DB.Visible = false;
            // 
            // panelInstService_LB_SearchState
            // 
            this.panelInstService_LB_SearchState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_LB_SearchState.ForeColor = System.Drawing.Color.Gray;
            this.panelInstService_LB_SearchState.Location = new System.Drawing.Point(148, 196);
            this.panelInstService_LB_SearchState.Name = "panelInstService_LB_SearchState";
            this.panelInstService_LB_SearchState.Size = new System.Drawing.Size(72, 16);
            this.panelInstService_LB_SearchState.TabIndex = 49;
            this.panelInstService_LB_SearchState.Text = "Waiting";
            // 
            // panelInstService_Pic_WasCE
            // 
            this.panelInstService_Pic_WasCE.Image = ((System.Drawing.Image)(resources.GetObject("panelInstService_Pic_WasCE.Image")));
            this.panelInstService_Pic_WasCE.Location = new System.Drawing.Point(402, 154);
            this.panelInstService_Pic_WasCE.Name = "panelInstService_Pic_WasCE";
            this.panelInstService_Pic_WasCE.Size = new System.Drawing.Size(16, 16);
            this.panelInstService_Pic_WasCE.TabIndex = 51;
            this.panelInstService_Pic_WasCE.TabStop = false;
            this.panelInstService_Pic_WasCE.Visible = false;
            // 
            // panelInstService_label13
            // 
            this.panelInstService_label13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInstService_label13.ForeColor = System.Drawing.Color.White;
            this.panelInstService_label13.Location = new System.Drawing.Point(20, 11);
            this.panelInstService_label13.Name = "panelInstService_label13";
            this.panelInstService_label13.Size = new System.Drawing.Size(232, 16);
            this.panelInstService_label13.TabIndex = 45;
            this.panelInstService_label13.Text = "Manager Services";
            // 
            // timer_InstService
            // 
            this.timer_InstService.Enabled = true;
            this.timer_InstService.Tick += new System.EventHandler(this.timer_InstService_Tick);
            // 
            // timer_InstService4
            // 
            this.timer_InstService4.Enabled = true;
            this.timer_InstService4.Tick += new System.EventHandler(this.timer_InstService4_Tick);
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BaseColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonText = null;
            this.buttonClose.CornerRadius = 3;
            this.buttonClose.GlowColor = System.Drawing.Color.White;
            this.buttonClose.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonClose.ImageSize = new System.Drawing.Size(21, 21);
            this.buttonClose.Location = new System.Drawing.Point(595, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 21);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.TabStop = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonMini
            // 
            this.buttonMini.BackColor = System.Drawing.Color.Transparent;
            this.buttonMini.BaseColor = System.Drawing.Color.Transparent;
            this.buttonMini.ButtonColor = System.Drawing.Color.Transparent;
            this.buttonMini.ButtonText = null;
            this.buttonMini.CornerRadius = 3;
            this.buttonMini.GlowColor = System.Drawing.Color.White;
            this.buttonMini.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonMini.Image = ((System.Drawing.Image)(resources.GetObject("buttonMini.Image")));
            this.buttonMini.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMini.ImageSize = new System.Drawing.Size(21, 21);
            this.buttonMini.Location = new System.Drawing.Point(549, 6);
            this.buttonMini.Name = "buttonMini";
            this.buttonMini.Size = new System.Drawing.Size(21, 21);
            this.buttonMini.TabIndex = 5;
            this.buttonMini.TabStop = false;
            this.buttonMini.Click += new System.EventHandler(this.buttonMini_Click);
            // 
            // FrmIBM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(621, 530);
            this.Controls.Add(this.panelInstService);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonMini);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmIBM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NorreZo 4 to 5 Upgrade Tool - Start Service";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmIBM_MouseMove);
            this.Load += new System.EventHandler(this.FrmIBM_Load);
            this.panelInstService.ResumeLayout(false);
            this.gbNorreZo45.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Patch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Network)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Media4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_DB4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_WasCE4)).EndInit();
            this.gbNorreZo5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Search)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_Media)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_DB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInstService_Pic_WasCE)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ElbeTix.AveButton buttonClose;
        private ElbeTix.AveButton buttonMini;
        private System.Windows.Forms.Panel panelInstService;
        private System.Windows.Forms.PictureBox panelInstService_Pic_Search;
        private System.Windows.Forms.PictureBox panelInstService_Pic_Media;
        private System.Windows.Forms.PictureBox panelInstService_Pic_DB;
        private System.Windows.Forms.PictureBox panelInstService_Pic_WasCE;
        private System.Windows.Forms.Label panelInstService_label3;
        private System.Windows.Forms.Label panelInstService_LB_SearchState;
        private System.Windows.Forms.Label panelInstService_LB_Search;
        private System.Windows.Forms.Label panelInstService_label13;
        private System.Windows.Forms.Label panelInstService_LB_MediaState;
        private System.Windows.Forms.Label panelInstService_LB_DBState;
        private System.Windows.Forms.Label panelInstService_LB_WasCEState;
        private System.Windows.Forms.Label panelInstService_LB_Media;
        private System.Windows.Forms.Label panelInstService_LB_DB;
        private System.Windows.Forms.Label panelInstService_label2;
        private System.Windows.Forms.Label panelInstService_LB_WasCE;
        private ElbeTix.AveProgressBar panelInstService_SB_Search;
        private ElbeTix.AveProgressBar panelInstService_SB_Media;
        private ElbeTix.AveProgressBar panelInstService_SB_WasCE;
        private ElbeTix.AveProgressBar panelInstService_SB_DB;
        private System.Windows.Forms.Timer timer_InstService;
        private System.Windows.Forms.GroupBox gbNorreZo45;
        private System.Windows.Forms.GroupBox gbNorreZo5;
        private System.Windows.Forms.Label panelInstService_LB_NetWorkState;
        private ElbeTix.AveProgressBar panelInstService_SB_NetWork;
        private System.Windows.Forms.Label label2;
        private ElbeTix.AveProgressBar panelInstService_SB_Patch;
        private System.Windows.Forms.Label label3;
        private ElbeTix.AveProgressBar panelInstService_SB_Media4;
        private System.Windows.Forms.Label label4;
        private ElbeTix.AveProgressBar panelInstService_SB_WasCE4;
        private System.Windows.Forms.Label panelInstService_LB_WasCEState4;
        private ElbeTix.AveProgressBar panelInstService_SB_DB4;
        private System.Windows.Forms.Label panelInstService_LB_DBState4;
        private System.Windows.Forms.PictureBox panelInstService_Pic_Patch;
        private System.Windows.Forms.Label panelInstService_LB_MediaState4;
        private System.Windows.Forms.PictureBox panelInstService_Pic_Network;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox panelInstService_Pic_Media4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox panelInstService_Pic_DB4;
        private System.Windows.Forms.Label panelInstService_LB_PatchState;
        private System.Windows.Forms.PictureBox panelInstService_Pic_WasCE4;
        private System.Windows.Forms.Timer timer_InstService4;
    }
}
