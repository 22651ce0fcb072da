using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElbeTix;

namespace ChangeDatabaseLocation
{
    partial class ChangeDatabase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeDatabase));
            this.tb_report = new System.Windows.Forms.TextBox();
            this.tb_log = new System.Windows.Forms.TextBox();
            this.tb_data = new System.Windows.Forms.TextBox();
            this.label_report = new System.Windows.Forms.Label();
            this.label_report_service = new System.Windows.Forms.Label();
            this.label_log = new System.Windows.Forms.Label();
            this.label_data = new System.Windows.Forms.Label();
            this.label_control_service = new System.Windows.Forms.Label();
            this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonClose = new ElbeTix.AveButton();
            this.abtn_confirm = new ElbeTix.AveButton();
            this.abtn_cancel = new ElbeTix.AveButton();
            this.buttonMini = new ElbeTix.AveButton();
            this.abtn_browser_report = new ElbeTix.AveButton();
            this.abtn_browser_log = new ElbeTix.AveButton();
            this.abtn_browser_data = new ElbeTix.AveButton();
            this.SuspendLayout();
            // 
            // tb_report
            // 
            this.tb_report.Location = new System.Drawing.Point(199, 284);
            this.tb_report.Name = "tb_report";
            this.tb_report.ReadOnly = true;
            this.tb_report.Size = new System.Drawing.Size(261, 20);
            this.tb_report.TabIndex = 20;
            this.tb_report.TabStop = false;
            this.tb_report.TextChanged += new System.EventHandler(this.tb_report_TextChanged);
            // 
            // tb_log
            // 
            this.tb_log.Location = new System.Drawing.Point(199, 185);
            this.tb_log.Name = "tb_log";
            this.tb_log.ReadOnly = true;
            this.tb_log.Size = new System.Drawing.Size(261, 20);
            this.tb_log.TabIndex = 19;
            this.tb_log.TabStop = false;
            this.tb_log.TextChanged += new System.EventHandler(this.tb_log_TextChanged);
            // 
            // tb_data
            // 
            this.tb_data.Location = new System.Drawing.Point(199, 148);
            this.tb_data.Name = "tb_data";
            this.tb_data.ReadOnly = true;
            this.tb_data.Size = new System.Drawing.Size(261, 20);
            this.tb_data.TabIndex = 18;
            this.tb_data.TabStop = false;
            this.tb_data.TextChanged += new System.EventHandler(this.tb_data_TextChanged);
            // 
            // label_report
            // 
            this.label_report.AutoSize = true;
            this.label_report.BackColor = System.Drawing.Color.Transparent;
            this.label_report.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_report.ForeColor = System.Drawing.Color.White;
            this.label_report.Location = new System.Drawing.Point(33, 286);
            this.label_report.Name = "label_report";
            this.label_report.Size = new System.Drawing.Size(160, 15);
            this.label_report.TabIndex = 17;
            this.label_report.Text = "                 Data File Location:";
            // 
            // label_report_service
            // 
            this.label_report_service.AutoSize = true;
            this.label_report_service.BackColor = System.Drawing.Color.Transparent;
            this.label_report_service.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_report_service.ForeColor = System.Drawing.Color.White;
            this.label_report_service.Location = new System.Drawing.Point(84, 244);
            this.label_report_service.Name = "label_report_service";
            this.label_report_service.Size = new System.Drawing.Size(165, 16);
            this.label_report_service.TabIndex = 16;
            this.label_report_service.Text = "Report Database Service";
            // 
            // label_log
            // 
            this.label_log.AutoSize = true;
            this.label_log.BackColor = System.Drawing.Color.Transparent;
            this.label_log.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_log.ForeColor = System.Drawing.Color.White;
            this.label_log.Location = new System.Drawing.Point(33, 185);
            this.label_log.Name = "label_log";
            this.label_log.Size = new System.Drawing.Size(158, 15);
            this.label_log.TabIndex = 15;
            this.label_log.Text = "                  Log File Location:";
            // 
            // label_data
            // 
            this.label_data.AutoSize = true;
            this.label_data.BackColor = System.Drawing.Color.Transparent;
            this.label_data.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_data.ForeColor = System.Drawing.Color.White;
            this.label_data.Location = new System.Drawing.Point(33, 150);
            this.label_data.Name = "label_data";
            this.label_data.Size = new System.Drawing.Size(160, 15);
            this.label_data.TabIndex = 14;
            this.label_data.Text = "                 Data File Location:";
            // 
            // label_control_service
            // 
            this.label_control_service.AutoSize = true;
            this.label_control_service.BackColor = System.Drawing.Color.Transparent;
            this.label_control_service.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_control_service.ForeColor = System.Drawing.Color.White;
            this.label_control_service.Location = new System.Drawing.Point(84, 101);
            this.label_control_service.Name = "label_control_service";
            this.label_control_service.Size = new System.Drawing.Size(106, 16);
            this.label_control_service.TabIndex = 13;
            this.label_control_service.Text = "Control Service";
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
            this.buttonClose.Location = new System.Drawing.Point(584, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 21);
            this.buttonClose.TabIndex = 29;
            this.buttonClose.TabStop = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // abtn_confirm
            // 
            this.abtn_confirm.BackColor = System.Drawing.Color.Transparent;
            this.abtn_confirm.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_confirm.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_confirm.ButtonText = null;
            this.abtn_confirm.CornerRadius = 6;
            this.abtn_confirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.abtn_confirm.Enabled = false;
            this.abtn_confirm.GlowColor = System.Drawing.Color.White;
            this.abtn_confirm.HighlightColor = System.Drawing.Color.Transparent;
            this.abtn_confirm.Image = ((System.Drawing.Image)(resources.GetObject("abtn_confirm.Image")));
            this.abtn_confirm.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.abtn_confirm.ImageSize = new System.Drawing.Size(90, 26);
            this.abtn_confirm.Location = new System.Drawing.Point(160, 560);
            this.abtn_confirm.Name = "abtn_confirm";
            this.abtn_confirm.Size = new System.Drawing.Size(90, 24);
            this.abtn_confirm.TabIndex = 10;
            this.abtn_confirm.Click += new System.EventHandler(this.abtn_confirm_Click);
            // 
            // abtn_cancel
            // 
            this.abtn_cancel.BackColor = System.Drawing.Color.Transparent;
            this.abtn_cancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_cancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_cancel.ButtonText = null;
            this.abtn_cancel.CornerRadius = 6;
            this.abtn_cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.abtn_cancel.GlowColor = System.Drawing.Color.White;
            this.abtn_cancel.HighlightColor = System.Drawing.Color.Transparent;
            this.abtn_cancel.Image = ((System.Drawing.Image)(resources.GetObject("abtn_cancel.Image")));
            this.abtn_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.abtn_cancel.ImageSize = new System.Drawing.Size(90, 26);
            this.abtn_cancel.Location = new System.Drawing.Point(370, 560);
            this.abtn_cancel.Name = "abtn_cancel";
            this.abtn_cancel.Size = new System.Drawing.Size(90, 24);
            this.abtn_cancel.TabIndex = 7;
            this.abtn_cancel.Click += new System.EventHandler(this.abtn_cancel_Click);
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
            this.buttonMini.Location = new System.Drawing.Point(562, 5);
            this.buttonMini.Name = "buttonMini";
            this.buttonMini.Size = new System.Drawing.Size(21, 21);
            this.buttonMini.TabIndex = 3;
            this.buttonMini.TabStop = false;
            this.buttonMini.Click += new System.EventHandler(this.buttonMini_Click);
            // 
            // abtn_browser_report
            // 
            this.abtn_browser_report.BackColor = System.Drawing.Color.Transparent;
            this.abtn_browser_report.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_report.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_report.ButtonText = null;
            this.abtn_browser_report.CornerRadius = 3;
            this.abtn_browser_report.GlowColor = System.Drawing.Color.White;
            this.abtn_browser_report.HighlightColor = System.Drawing.Color.Lavender;
            this.abtn_browser_report.Image = ((System.Drawing.Image)(resources.GetObject("abtn_browser_report.Image")));
            this.abtn_browser_report.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.abtn_browser_report.ImageSize = new System.Drawing.Size(56, 24);
            this.abtn_browser_report.Location = new System.Drawing.Point(490, 282);
            this.abtn_browser_report.Name = "abtn_browser_report";
            this.abtn_browser_report.Size = new System.Drawing.Size(64, 24);
            this.abtn_browser_report.TabIndex = 27;
            this.abtn_browser_report.TabStop = false;
            this.abtn_browser_report.Click += new System.EventHandler(this.abtn_browser_report_Click);
            // 
            // abtn_browser_log
            // 
            this.abtn_browser_log.BackColor = System.Drawing.Color.Transparent;
            this.abtn_browser_log.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_log.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_log.ButtonText = null;
            this.abtn_browser_log.CornerRadius = 3;
            this.abtn_browser_log.GlowColor = System.Drawing.Color.White;
            this.abtn_browser_log.HighlightColor = System.Drawing.Color.Lavender;
            this.abtn_browser_log.Image = ((System.Drawing.Image)(resources.GetObject("abtn_browser_log.Image")));
            this.abtn_browser_log.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.abtn_browser_log.ImageSize = new System.Drawing.Size(56, 24);
            this.abtn_browser_log.Location = new System.Drawing.Point(490, 183);
            this.abtn_browser_log.Name = "abtn_browser_log";
            this.abtn_browser_log.Size = new System.Drawing.Size(64, 24);
            this.abtn_browser_log.TabIndex = 26;
            this.abtn_browser_log.TabStop = false;
            this.abtn_browser_log.Click += new System.EventHandler(this.abtn_browser_log_Click);
            // 
            // abtn_browser_data
            // 
            this.abtn_browser_data.BackColor = System.Drawing.Color.Transparent;
            this.abtn_browser_data.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_data.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.abtn_browser_data.ButtonText = null;
            this.abtn_browser_data.CornerRadius = 3;
            this.abtn_browser_data.GlowColor = System.Drawing.Color.White;
            this.abtn_browser_data.HighlightColor = System.Drawing.Color.Lavender;
            this.abtn_browser_data.Image = ((System.Drawing.Image)(resources.GetObject("abtn_browser_data.Image")));
            this.abtn_browser_data.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.abtn_browser_data.ImageSize = new System.Drawing.Size(56, 24);
            this.abtn_browser_data.Location = new System.Drawing.Point(490, 146);
            this.abtn_browser_data.Name = "abtn_browser_data";
            this.abtn_browser_data.Size = new System.Drawing.Size(64, 24);
            this.abtn_browser_data.TabIndex = 25;
            this.abtn_browser_data.Click += new System.EventHandler(this.abtn_browser_data_Click);
            // 
            // ChangeDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(621, 600);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.abtn_confirm);
            this.Controls.Add(this.abtn_cancel);
            this.Controls.Add(this.buttonMini);
            this.Controls.Add(this.abtn_browser_report);
            this.Controls.Add(this.abtn_browser_log);
            this.Controls.Add(this.abtn_browser_data);
            this.Controls.Add(this.tb_report);
            this.Controls.Add(this.tb_log);
            this.Controls.Add(this.tb_data);
            this.Controls.Add(this.label_report);
            this.Controls.Add(this.label_report_service);
            this.Controls.Add(this.label_log);
            this.Controls.Add(this.label_data);
            this.Controls.Add(this.label_control_service);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangeDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Database Location Tool";
            this.Load += new System.EventHandler(this.ChangeDatabase_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChangeDatabase_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tb_report;
        private System.Windows.Forms.TextBox tb_log;
        private System.Windows.Forms.TextBox tb_data;
        private System.Windows.Forms.Label label_report;
        private System.Windows.Forms.Label label_report_service;
        private System.Windows.Forms.Label label_log;
        private System.Windows.Forms.Label label_data;
        private System.Windows.Forms.Label label_control_service;
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        private AveButton abtn_browser_data;
        private AveButton abtn_browser_log;
        private AveButton abtn_browser_report;
        private AveButton buttonMini;
        private AveButton abtn_cancel;
        private AveButton abtn_confirm;
        private AveButton buttonClose;
    }
}
