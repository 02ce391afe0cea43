/*
 * Shows usage reports for the client that a serial number belongs to. The constructor builds one
 * DataAccessLayer from the serial number, asks it for the client name and shows that name together
 * with the instance's failure text. Each click of Show Report then runs four date-ranged queries
 * through that same instance and binds two of their results to the grids. The failure box is
 * refreshed only after all four queries, so it shows whatever text the instance holds at that
 * point.
 */
using System;
using System.Windows.Forms;

namespace Dashboard
{
	/// <summary>
	/// Usage reports for the client a validated serial number is registered to: usage hours and
	/// license requests over a date range, per-day request data and distinct user names.
	/// </summary>
	public class Reports : Form
	{
		private DataAccessLayer _dataAccessLayer;

		public Reports(string serialNumber)
		{
			InitializeComponent();
			_dataAccessLayer = new DataAccessLayer(serialNumber);
			_dataAccessLayer._clientName = _dataAccessLayer.getClientName();
			lblClientName.Text = _dataAccessLayer._clientName;
			// Shows whatever failure text the instance holds after its construction and the
			// client-name lookup, before any report has run.
			tbxFailures.Text = _dataAccessLayer._failureMessages;
		}

		/// <summary>
		/// Runs the report for the picked date range, for this client only or for all clients.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnShowReport_Click(object sender, EventArgs e)
		{
			// .Date drops the time of day, so both ends of the range are midnight of the picked
			// days, whatever time the pickers hold.
			DateTime dateStart = dtpDateStart.Value.Date;
			DateTime dateEnd = dtpDateEnd.Value.Date;
			// The checkbox narrows only the usage-hour and license-request figures; the two grid
			// fills below take just the two dates.
			lblUsageHours.Text = "Usage hours: " + _dataAccessLayer.getUsageHoursDateRanged(dateStart, dateEnd, cbxThisClientOnly.Checked);
			lblLicenseRequests.Text = "License requests: " + _dataAccessLayer.getLicenseRequestsDateRangedReader(dateStart, dateEnd, cbxThisClientOnly.Checked);
			_dataAccessLayer.getLicenseRequestsData_DateRanged_FillDataSet(dateStart, dateEnd);
			dgvRequestsData.DataSource = _dataAccessLayer._dataTable;
			_dataAccessLayer.getUserNamesDistinct_DateRanged_FillDataSet(dateStart, dateEnd);
			dgvUserNames.DataSource = _dataAccessLayer._dataTable;
			// Read after all four queries, so any failure any of them recorded in the instance
			// appears together here.
			tbxFailures.Text = _dataAccessLayer._failureMessages;
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.Label lblClient;
		private System.Windows.Forms.Label lblClientName;
		private System.Windows.Forms.Label lblDateStart;
		private System.Windows.Forms.DateTimePicker dtpDateStart;
		private System.Windows.Forms.Label lblDateEnd;
		private System.Windows.Forms.DateTimePicker dtpDateEnd;
		private System.Windows.Forms.CheckBox cbxThisClientOnly;
		private System.Windows.Forms.Button btnShowReport;
		private System.Windows.Forms.Label lblUsageHours;
		private System.Windows.Forms.Label lblLicenseRequests;
		private System.Windows.Forms.Label lblRequestsData;
		private System.Windows.Forms.DataGridView dgvRequestsData;
		private System.Windows.Forms.Label lblUserNames;
		private System.Windows.Forms.DataGridView dgvUserNames;
		private System.Windows.Forms.Label lblFailures;
		private System.Windows.Forms.TextBox tbxFailures;

		private void InitializeComponent()
		{
			this.lblClient = new System.Windows.Forms.Label();
			this.lblClientName = new System.Windows.Forms.Label();
			this.lblDateStart = new System.Windows.Forms.Label();
			this.dtpDateStart = new System.Windows.Forms.DateTimePicker();
			this.lblDateEnd = new System.Windows.Forms.Label();
			this.dtpDateEnd = new System.Windows.Forms.DateTimePicker();
			this.cbxThisClientOnly = new System.Windows.Forms.CheckBox();
			this.btnShowReport = new System.Windows.Forms.Button();
			this.lblUsageHours = new System.Windows.Forms.Label();
			this.lblLicenseRequests = new System.Windows.Forms.Label();
			this.lblRequestsData = new System.Windows.Forms.Label();
			this.dgvRequestsData = new System.Windows.Forms.DataGridView();
			this.lblUserNames = new System.Windows.Forms.Label();
			this.dgvUserNames = new System.Windows.Forms.DataGridView();
			this.lblFailures = new System.Windows.Forms.Label();
			this.tbxFailures = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dgvRequestsData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvUserNames)).BeginInit();
			this.SuspendLayout();
			// 
			// lblClient
			// 
			this.lblClient.AutoSize = true;
			this.lblClient.Location = new System.Drawing.Point(12, 15);
			this.lblClient.Name = "lblClient";
			this.lblClient.Size = new System.Drawing.Size(36, 13);
			this.lblClient.TabIndex = 0;
			this.lblClient.Text = "Client:";
			// 
			// lblClientName
			// 
			this.lblClientName.AutoSize = true;
			this.lblClientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblClientName.Location = new System.Drawing.Point(60, 15);
			this.lblClientName.Name = "lblClientName";
			this.lblClientName.Size = new System.Drawing.Size(0, 13);
			this.lblClientName.TabIndex = 1;
			// 
			// lblDateStart
			// 
			this.lblDateStart.AutoSize = true;
			this.lblDateStart.Location = new System.Drawing.Point(12, 45);
			this.lblDateStart.Name = "lblDateStart";
			this.lblDateStart.Size = new System.Drawing.Size(33, 13);
			this.lblDateStart.TabIndex = 2;
			this.lblDateStart.Text = "From:";
			// 
			// dtpDateStart
			// 
			this.dtpDateStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDateStart.Location = new System.Drawing.Point(60, 41);
			this.dtpDateStart.Name = "dtpDateStart";
			this.dtpDateStart.Size = new System.Drawing.Size(110, 20);
			this.dtpDateStart.TabIndex = 3;
			// 
			// lblDateEnd
			// 
			this.lblDateEnd.AutoSize = true;
			this.lblDateEnd.Location = new System.Drawing.Point(185, 45);
			this.lblDateEnd.Name = "lblDateEnd";
			this.lblDateEnd.Size = new System.Drawing.Size(23, 13);
			this.lblDateEnd.TabIndex = 4;
			this.lblDateEnd.Text = "To:";
			// 
			// dtpDateEnd
			// 
			this.dtpDateEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDateEnd.Location = new System.Drawing.Point(215, 41);
			this.dtpDateEnd.Name = "dtpDateEnd";
			this.dtpDateEnd.Size = new System.Drawing.Size(110, 20);
			this.dtpDateEnd.TabIndex = 5;
			// 
			// cbxThisClientOnly
			// 
			this.cbxThisClientOnly.AutoSize = true;
			this.cbxThisClientOnly.Checked = true;
			this.cbxThisClientOnly.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxThisClientOnly.Location = new System.Drawing.Point(340, 43);
			this.cbxThisClientOnly.Name = "cbxThisClientOnly";
			this.cbxThisClientOnly.Size = new System.Drawing.Size(100, 17);
			this.cbxThisClientOnly.TabIndex = 6;
			this.cbxThisClientOnly.Text = "This client only";
			this.cbxThisClientOnly.UseVisualStyleBackColor = true;
			// 
			// btnShowReport
			// 
			this.btnShowReport.Location = new System.Drawing.Point(457, 40);
			this.btnShowReport.Name = "btnShowReport";
			this.btnShowReport.Size = new System.Drawing.Size(91, 23);
			this.btnShowReport.TabIndex = 7;
			this.btnShowReport.Text = "Show Report";
			this.btnShowReport.UseVisualStyleBackColor = true;
			this.btnShowReport.Click += new System.EventHandler(this.btnShowReport_Click);
			// 
			// lblUsageHours
			// 
			this.lblUsageHours.AutoSize = true;
			this.lblUsageHours.Location = new System.Drawing.Point(12, 80);
			this.lblUsageHours.Name = "lblUsageHours";
			this.lblUsageHours.Size = new System.Drawing.Size(70, 13);
			this.lblUsageHours.TabIndex = 8;
			this.lblUsageHours.Text = "Usage hours:";
			// 
			// lblLicenseRequests
			// 
			this.lblLicenseRequests.AutoSize = true;
			this.lblLicenseRequests.Location = new System.Drawing.Point(200, 80);
			this.lblLicenseRequests.Name = "lblLicenseRequests";
			this.lblLicenseRequests.Size = new System.Drawing.Size(93, 13);
			this.lblLicenseRequests.TabIndex = 9;
			this.lblLicenseRequests.Text = "License requests:";
			// 
			// lblRequestsData
			// 
			this.lblRequestsData.AutoSize = true;
			this.lblRequestsData.Location = new System.Drawing.Point(12, 105);
			this.lblRequestsData.Name = "lblRequestsData";
			this.lblRequestsData.Size = new System.Drawing.Size(95, 13);
			this.lblRequestsData.TabIndex = 10;
			this.lblRequestsData.Text = "Requests per day:";
			// 
			// dgvRequestsData
			// 
			this.dgvRequestsData.AllowUserToAddRows = false;
			this.dgvRequestsData.Location = new System.Drawing.Point(12, 122);
			this.dgvRequestsData.Name = "dgvRequestsData";
			this.dgvRequestsData.ReadOnly = true;
			this.dgvRequestsData.Size = new System.Drawing.Size(260, 150);
			this.dgvRequestsData.TabIndex = 11;
			// 
			// lblUserNames
			// 
			this.lblUserNames.AutoSize = true;
			this.lblUserNames.Location = new System.Drawing.Point(288, 105);
			this.lblUserNames.Name = "lblUserNames";
			this.lblUserNames.Size = new System.Drawing.Size(65, 13);
			this.lblUserNames.TabIndex = 12;
			this.lblUserNames.Text = "User names:";
			// 
			// dgvUserNames
			// 
			this.dgvUserNames.AllowUserToAddRows = false;
			this.dgvUserNames.Location = new System.Drawing.Point(288, 122);
			this.dgvUserNames.Name = "dgvUserNames";
			this.dgvUserNames.ReadOnly = true;
			this.dgvUserNames.Size = new System.Drawing.Size(260, 150);
			this.dgvUserNames.TabIndex = 13;
			// 
			// lblFailures
			// 
			this.lblFailures.AutoSize = true;
			this.lblFailures.Location = new System.Drawing.Point(12, 285);
			this.lblFailures.Name = "lblFailures";
			this.lblFailures.Size = new System.Drawing.Size(82, 13);
			this.lblFailures.TabIndex = 14;
			this.lblFailures.Text = "Failed queries:";
			// 
			// tbxFailures
			// 
			this.tbxFailures.Location = new System.Drawing.Point(12, 302);
			this.tbxFailures.Multiline = true;
			this.tbxFailures.Name = "tbxFailures";
			this.tbxFailures.ReadOnly = true;
			this.tbxFailures.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbxFailures.Size = new System.Drawing.Size(536, 100);
			this.tbxFailures.TabIndex = 15;
			this.tbxFailures.WordWrap = false;
			// 
			// Reports
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 414);
			this.Controls.Add(this.tbxFailures);
			this.Controls.Add(this.lblFailures);
			this.Controls.Add(this.dgvUserNames);
			this.Controls.Add(this.lblUserNames);
			this.Controls.Add(this.dgvRequestsData);
			this.Controls.Add(this.lblRequestsData);
			this.Controls.Add(this.lblLicenseRequests);
			this.Controls.Add(this.lblUsageHours);
			this.Controls.Add(this.btnShowReport);
			this.Controls.Add(this.cbxThisClientOnly);
			this.Controls.Add(this.dtpDateEnd);
			this.Controls.Add(this.lblDateEnd);
			this.Controls.Add(this.dtpDateStart);
			this.Controls.Add(this.lblDateStart);
			this.Controls.Add(this.lblClientName);
			this.Controls.Add(this.lblClient);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Reports";
			this.Text = "Usage Reports";
			((System.ComponentModel.ISupportInitialize)(this.dgvRequestsData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvUserNames)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
