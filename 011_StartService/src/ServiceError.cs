/*
 * Shows a borderless error window that lists which services failed to start, based on a
 * comma-separated code string given to the constructor. The constructor stores that string, and
 * the Load handler makes the link for each recognized code visible inside the service panel. Each
 * service link opens that service's log folder under the install path in Explorer. The support
 * link opens the address attached in Load, and both buttons close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using ElbeTix;

namespace StartService
{
	public class ServiceError : System.Windows.Forms.Form
	{
		#region ---System-defined-code---
		private ElbeTix.AveButton ErrorForm_BT_OK;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Label lblsupport;
		private System.Windows.Forms.LinkLabel lnkDefalut;
		private System.Windows.Forms.LinkLabel llbjob;
		private System.Windows.Forms.Panel panel_Service;
		private System.Windows.Forms.LinkLabel llbweb;
		private System.Windows.Forms.LinkLabel llbmedia;
		private ElbeTix.AveButton buttonClose;
		private System.Windows.Forms.LinkLabel llbSearch;
		private System.Windows.Forms.LinkLabel llbauditor;
		private string parms="";
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Stores parm for the Load handler, which runs later when the form is shown; the region
		/// call comes after InitializeComponent, so the form's controls and background image are
		/// already set.
		/// </summary>
		public ServiceError(string parm)
		{
			InitializeComponent();
			parms=parm;
			BitmapRegion.CreateControlRegion(this,"ServerError");
		}

		private void ServiceError_Load(object sender, System.EventArgs e)
		{

			// Attaches the address as link data spanning the whole text, and the click handler
			// reads it back from LinkData.
			this.lnkDefalut.Links.Add(0,this.lnkDefalut.Text.Length,@"http://www.vendor.example/support");

			if (parms!="")
			{
				// Drops the last character, so callers must end the list with a separator:
				// "job,Web," becomes "job,Web" and shows the job and web links. Matching is
				// case-sensitive, and "Web" is capitalised unlike the other codes.
				string para=parms.Substring(0,parms.Length-1);
				string[] paras=para.Split(',');
				foreach(string getpara in paras)
				{
					if(getpara=="job")
					{
						llbjob.Visible=true;
					}
					if(getpara=="media")
					{
						llbmedia.Visible=true;
					}
					if (getpara=="Web")
					{
						llbweb.Visible=true;
					}
					if (getpara=="search")
					{
						llbSearch.Visible=true;
					}
					if (getpara=="audit")
					{
						llbauditor.Visible=true;
					}
				}
			}
		}
	

		private void ErrorForm_BT_OK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void lnkDefalut_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{	
			string url=e.Link.LinkData as string;
			Process.Start("explorer.exe",url );
		}

		private void llbjob_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string installpath=GetParameter.installpath();

			// The install path is joined without a separator, so it must already end with a
			// backslash.
			Process.Start("explorer.exe",installpath+"ZeusJob\\logs\\" );
		}

		private void llbmedia_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string installpath=GetParameter.installpath();
			Process.Start("explorer.exe",installpath+"ZeusMedia\\logs\\" );	
		}

		private void llbweb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string installpath=GetParameter.installpath();
			Process.Start("explorer.exe",installpath+"WasCE\\logs\\");	
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void llbSearch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string installpath=GetParameter.installpath();
			Process.Start("explorer.exe",installpath+"ZeusSearch\\logs\\");	
		}

		private void llbauditor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string installpath=GetParameter.installpath();
			Process.Start("explorer.exe",installpath+"ZeusAudit\\logs\\");	
		}


#endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceError));
			this.lblHead = new System.Windows.Forms.Label();
			this.lblsupport = new System.Windows.Forms.Label();
			this.lnkDefalut = new System.Windows.Forms.LinkLabel();
			this.llbjob = new System.Windows.Forms.LinkLabel();
			this.panel_Service = new System.Windows.Forms.Panel();
			this.llbSearch = new System.Windows.Forms.LinkLabel();
			this.llbweb = new System.Windows.Forms.LinkLabel();
			this.llbmedia = new System.Windows.Forms.LinkLabel();
			this.buttonClose = new ElbeTix.AveButton();
			this.ErrorForm_BT_OK = new ElbeTix.AveButton();
			this.llbauditor = new System.Windows.Forms.LinkLabel();
			this.panel_Service.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHead
			// 
			this.lblHead.AutoSize = true;
			this.lblHead.BackColor = System.Drawing.Color.Transparent;
			this.lblHead.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHead.Location = new System.Drawing.Point(27, 44);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(211, 14);
			this.lblHead.TabIndex = 3;
			this.lblHead.Text = "These Services were unable to start:";
			// 
			// lblsupport
			// 
			this.lblsupport.AutoSize = true;
			this.lblsupport.BackColor = System.Drawing.Color.Transparent;
			this.lblsupport.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblsupport.Location = new System.Drawing.Point(27, 153);
			this.lblsupport.Name = "lblsupport";
			this.lblsupport.Size = new System.Drawing.Size(279, 13);
			this.lblsupport.TabIndex = 4;
			this.lblsupport.Text = "Please contact Examplesoft for technical support at";
			// 
			// lnkDefalut
			// 
			this.lnkDefalut.AutoSize = true;
			this.lnkDefalut.BackColor = System.Drawing.Color.Transparent;
			this.lnkDefalut.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lnkDefalut.Location = new System.Drawing.Point(312, 153);
			this.lnkDefalut.Name = "lnkDefalut";
			this.lnkDefalut.Size = new System.Drawing.Size(176, 13);
			this.lnkDefalut.TabIndex = 5;
			this.lnkDefalut.TabStop = true;
			this.lnkDefalut.Text = "http://www.vendor.example/support ";
			this.lnkDefalut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDefalut_LinkClicked);
			// 
			// llbjob
			// 
			this.llbjob.AutoSize = true;
			this.llbjob.LinkColor = System.Drawing.Color.Blue;
			this.llbjob.Location = new System.Drawing.Point(6, 10);
			this.llbjob.Name = "llbjob";
			this.llbjob.Size = new System.Drawing.Size(91, 14);
			this.llbjob.TabIndex = 6;
			this.llbjob.TabStop = true;
			this.llbjob.Text = "● Control Service";
			this.llbjob.Visible = false;
			this.llbjob.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbjob_LinkClicked);
			// 
			// panel_Service
			// 
			this.panel_Service.BackColor = System.Drawing.Color.Transparent;
			this.panel_Service.Controls.Add(this.llbauditor);
			this.panel_Service.Controls.Add(this.llbSearch);
			this.panel_Service.Controls.Add(this.llbweb);
			this.panel_Service.Controls.Add(this.llbmedia);
			this.panel_Service.Controls.Add(this.llbjob);
			this.panel_Service.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel_Service.Location = new System.Drawing.Point(46, 61);
			this.panel_Service.Name = "panel_Service";
			this.panel_Service.Size = new System.Drawing.Size(260, 89);
			this.panel_Service.TabIndex = 7;
			// 
			// llbSearch
			// 
			this.llbSearch.AutoSize = true;
			this.llbSearch.LinkColor = System.Drawing.Color.Blue;
			this.llbSearch.Location = new System.Drawing.Point(127, 10);
			this.llbSearch.Name = "llbSearch";
			this.llbSearch.Size = new System.Drawing.Size(92, 14);
			this.llbSearch.TabIndex = 9;
			this.llbSearch.TabStop = true;
			this.llbSearch.Text = "● Search Service";
			this.llbSearch.Visible = false;
			this.llbSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSearch_LinkClicked);
			// 
			// llbweb
			// 
			this.llbweb.AutoSize = true;
			this.llbweb.LinkColor = System.Drawing.Color.Blue;
			this.llbweb.Location = new System.Drawing.Point(6, 62);
			this.llbweb.Name = "llbweb";
			this.llbweb.Size = new System.Drawing.Size(79, 14);
			this.llbweb.TabIndex = 8;
			this.llbweb.TabStop = true;
			this.llbweb.Text = "● Web Service";
			this.llbweb.Visible = false;
			this.llbweb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbweb_LinkClicked);
			// 
			// llbmedia
			// 
			this.llbmedia.AutoSize = true;
			this.llbmedia.LinkColor = System.Drawing.Color.Blue;
			this.llbmedia.Location = new System.Drawing.Point(6, 36);
			this.llbmedia.Name = "llbmedia";
			this.llbmedia.Size = new System.Drawing.Size(85, 14);
			this.llbmedia.TabIndex = 7;
			this.llbmedia.TabStop = true;
			this.llbmedia.Text = "● Media Service";
			this.llbmedia.Visible = false;
			this.llbmedia.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbmedia_LinkClicked);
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
			this.buttonClose.ImageSize = new System.Drawing.Size(27, 15);
			this.buttonClose.Location = new System.Drawing.Point(482, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(27, 15);
			this.buttonClose.TabIndex = 8;
			this.buttonClose.TabStop = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// ErrorForm_BT_OK
			// 
			this.ErrorForm_BT_OK.BackColor = System.Drawing.Color.Transparent;
			this.ErrorForm_BT_OK.BaseColor = System.Drawing.Color.FromArgb(((System.Byte)(119)), ((System.Byte)(161)), ((System.Byte)(228)));
			this.ErrorForm_BT_OK.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(119)), ((System.Byte)(161)), ((System.Byte)(228)));
			this.ErrorForm_BT_OK.ButtonText = "";
			this.ErrorForm_BT_OK.CornerRadius = 5;
			this.ErrorForm_BT_OK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ErrorForm_BT_OK.GlowColor = System.Drawing.Color.White;
			this.ErrorForm_BT_OK.HighlightColor = System.Drawing.Color.Transparent;
			this.ErrorForm_BT_OK.Image = ((System.Drawing.Image)(resources.GetObject("ErrorForm_BT_OK.Image")));
			this.ErrorForm_BT_OK.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ErrorForm_BT_OK.ImageSize = new System.Drawing.Size(65, 23);
			this.ErrorForm_BT_OK.Location = new System.Drawing.Point(416, 169);
			this.ErrorForm_BT_OK.Name = "ErrorForm_BT_OK";
			this.ErrorForm_BT_OK.Size = new System.Drawing.Size(65, 23);
			this.ErrorForm_BT_OK.TabIndex = 2;
			this.ErrorForm_BT_OK.TabStop = false;
			this.ErrorForm_BT_OK.Click += new System.EventHandler(this.ErrorForm_BT_OK_Click);
			// 
			// llbauditor
			// 
			this.llbauditor.AutoSize = true;
			this.llbauditor.LinkColor = System.Drawing.Color.Blue;
			this.llbauditor.Location = new System.Drawing.Point(127, 36);
			this.llbauditor.Name = "llbauditor";
			this.llbauditor.Size = new System.Drawing.Size(89, 14);
			this.llbauditor.TabIndex = 10;
			this.llbauditor.TabStop = true;
			this.llbauditor.Text = "●Auditor Service";
			this.llbauditor.Visible = false;
			this.llbauditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbauditor_LinkClicked);
			// 
			// ServiceError
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(523, 204);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.panel_Service);
			this.Controls.Add(this.lnkDefalut);
			this.Controls.Add(this.lblsupport);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.ErrorForm_BT_OK);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ServiceError";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Error";
			this.Load += new System.EventHandler(this.ServiceError_Load);
			this.panel_Service.ResumeLayout(false);
			this.panel_Service.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
