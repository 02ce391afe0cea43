using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using System.Drawing;

namespace Dashboard
{
	/// <summary>
	/// Writes serial number to ASE/aseSerialNumber.txt 
	/// validates serial against database query. If match, enables opening the usage reports.
	/// </summary>
	public class validator : Form
	{
		public static string _storageFolder = "C:/Users/Public/Documents/ASE";
		private AseWebResponse _response;
		private string _userName = getuserName();
		public string _serialNumber = "";
		private string[] _serialNumbers;

		public validator()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Attempts to auto-load query value from file stored in ASE/aseSerialNumber.txt. Attempts to create ASE folder if not
		/// previously created. Attempts to retrieve available serial numbers from database, building web address in getDatabaseSerialNumbers().
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Validator_Load(object sender, EventArgs e)
		{
			btnShowUsage.Enabled = false; //set up for data validation
			auditStorageFolder();
			lblSerialNumberStatus.Text = "Hello " + _userName + @"! Enter your 12-digit serial#";
			lblSerialNumberStatus.ForeColor = Color.Blue;
			_serialNumbers = getDatabaseSerialNumbers(); //requests serial numbers from MySQL database
			getStoredSerialNumber(); //looks in saved files for serial number
		}

		/// <summary>
		///Create file folder (in \Users\Public\Documents, so it doesn't need to be user-created) if not found
		/// </summary>
		private void auditStorageFolder()
		{
			if (Directory.Exists(_storageFolder) == false) //create file folder if not found as a warranty
			{
				try
				{
					Directory.CreateDirectory(_storageFolder);
				}
				catch (Exception e)
				{
					MessageBox.Show("Error: " + e.Message.ToString());
				}
			}
		}
		/// <summary>
		/// Opens file stored in ASE/aseSerialNumber.txt and sets object serialNumber to first line in file.
		/// This is the most recent validated serial number.
		/// </summary>
		private void getStoredSerialNumber()
		{
			string sFirstLine = ""; //cleared out
			FoldersFiles _filesFolders = new FoldersFiles();
			if (File.Exists(_storageFolder + @"/aseSerialNumber.txt"))
			{
				sFirstLine = _filesFolders.readFileFirstLine(_storageFolder + @"/aseSerialNumber.txt");
			}
			if (sFirstLine.Length > 1)
			{
				_serialNumber = sFirstLine;
				this.tbxSerialNumber.Text = _serialNumber;
			}
		}
		/// <summary>
		/// Attempts to populate _serialNumbers array by sending a query
		/// to MySQL database via PHP. This script requires only population
		/// of query with distinct serial numbers found in active licenses
		/// table in database. Resulting comma-separated string is split here.
		/// </summary>
		private string[] getDatabaseSerialNumbers()
		{
			string uriName = webAddressBuilder(queryBuilder(1), "queryAgent.php");
			_response = new AseWebResponse(uriName);
			return _serialNumbers = _response.WebResponse.Split(',');
		}
		/// <summary>
		/// Builds URI string to database via PHP. Assumes the PHP script (queryAgent.php) resides
		/// on the licence server. Passes user name, serial number and query string.
		/// </summary>
		/// <param name="query">SQL Query to send</param>
		/// <param name="pageName">Use queryAgent.php for database access</param>
		/// <returns>A string parsable to query database index for login</returns>
		public string webAddressBuilder(string query, string pageName)
		{
			string sn = getSerialNumber(); //get serial number
			if (sn != null && _userName != null)
			{
				//only one query - returns available serial numbers
				return "http://www.licensing-portal.example/" + pageName + "?" + "user=" + _userName + "&serial=" + sn + "&query=" + queryBuilder(1);
			}
			else
			{
				return "";
			}
		}
		/// <summary>
		/// Creates SQL query string for databse for iType's query.
		/// </summary>
		/// <param name="iType">Switch for intential query by sender (1 = distinct serial numbers)</param>
		/// <returns>string full of SQL</returns>
		public string queryBuilder(int iType)
		{
			switch (iType)
			{
				case 1:
					return "SELECT DISTINCT `serialNumber` FROM `ActiveLicenses`"; //Select distinct occurences of serialNumber in ActiveLicenses
				default:
					break;
			}
			return "";
		}
		/// <summary>
		/// Reads stored serial number from handler tbxSerialNumber.Text, if tbxSerialNumber is not empty
		/// and is at least 8 chars long. Future-proof for serial numbers less than 12 chars.
		/// </summary>
		/// <returns>Empty string if user hasn't entered number yet</returns>
		private string getSerialNumber()
		{
			if (this.tbxSerialNumber.Text == "" || this.tbxSerialNumber.Text.Length < 8)
			{
				return "";
			}
			else
			{
				return this.tbxSerialNumber.Text;
			}
		}
	  
		/// <summary>
		/// Returns windows username without the domain part
		/// </summary>
		private static string getuserName()
		{
			string userName = WindowsIdentity.GetCurrent().Name; //http://msdn.microsoft.com/en-us/library/system.security.principal.windowsidentity.getcurrent%28v=VS.100%29.aspx
			int index = userName.IndexOf("\\");
			return userName.Substring(index + 1);
			
		}

		/// <summary>
		/// Executes validation against database rows. If valid entry, allows user to open
		/// reports. Invalid entry denies access to dashboard.
		/// </summary>
		private void userEntryTest()
		{
			if (_serialNumbers.Contains(this.tbxSerialNumber.Text)) //true if user serial number is valid
			{
				_serialNumber = this.tbxSerialNumber.Text;
				this.lblSerialNumberStatus.ForeColor = Color.Blue;
				this.lblSerialNumberStatus.Text = @"Thank you, " + _userName + "!";
				//Refresh so the label shows each text as it is set.
				this.Refresh();
				this.lblSerialNumberStatus.Text += @"...Loading report data. Please wait...";
				this.Refresh();
				FoldersFiles _filesFolders = new FoldersFiles();
				_filesFolders.fileWriterSingleLine(_storageFolder, "aseSerialNumber", ".txt", tbxSerialNumber.Text);
				btnShowUsage.Enabled = true;
			}
			else
			{
				btnShowUsage.Enabled = false;
				this.lblSerialNumberStatus.Text = "Invalid serial number!";
				this.lblSerialNumberStatus.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Runs user text check for serial number validation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbxSerialNumber_TextChanged(object sender, EventArgs e)
		{
			this.lblSerialNumberStatus.Text = ""; //clear out "invalid serial #"
			if (tbxSerialNumber.Text.Length == 9 || tbxSerialNumber.Text.Length == 12)
			{
				userEntryTest();
			}
		}

		/// <summary>
		/// Exchanges dialog window for Reports form, using the most recently entered valid serial number.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnShowUsage_Click(object sender, EventArgs e)
		{
			this.Hide();
			try
			{
				Reports reportDialog = new Reports(_serialNumber);
				reportDialog.ShowDialog();
			}
			catch (Exception exception)
			{
				MessageBox.Show(@"Error: " + exception.Message.ToString());
			}
			finally
			{
				this.Close();
			}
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

		private System.Windows.Forms.TextBox tbxSerialNumber;
		private System.Windows.Forms.Label lblSerialNumber;
		private System.Windows.Forms.Label lblSerialNumberStatus;
		private System.Windows.Forms.Button btnShowUsage;

		private void InitializeComponent()
		{
			this.tbxSerialNumber = new System.Windows.Forms.TextBox();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.lblSerialNumberStatus = new System.Windows.Forms.Label();
			this.btnShowUsage = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbxSerialNumber
			// 
			this.tbxSerialNumber.Location = new System.Drawing.Point(24, 57);
			this.tbxSerialNumber.Name = "tbxSerialNumber";
			this.tbxSerialNumber.Size = new System.Drawing.Size(190, 20);
			this.tbxSerialNumber.TabIndex = 0;
			this.tbxSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbxSerialNumber.TextChanged += new System.EventHandler(this.tbxSerialNumber_TextChanged);
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.AutoSize = true;
			this.lblSerialNumber.Location = new System.Drawing.Point(18, 30);
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.Size = new System.Drawing.Size(203, 13);
			this.lblSerialNumber.TabIndex = 2;
			this.lblSerialNumber.Text = "Please enter your ASE Civil serial number:";
			// 
			// lblSerialNumberStatus
			// 
			this.lblSerialNumberStatus.AutoSize = true;
			this.lblSerialNumberStatus.Font = new System.Drawing.Font("Calibri", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSerialNumberStatus.ForeColor = System.Drawing.Color.Red;
			this.lblSerialNumberStatus.Location = new System.Drawing.Point(21, 95);
			this.lblSerialNumberStatus.Name = "lblSerialNumberStatus";
			this.lblSerialNumberStatus.Size = new System.Drawing.Size(0, 11);
			this.lblSerialNumberStatus.TabIndex = 3;
			this.lblSerialNumberStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnShowUsage
			// 
			this.btnShowUsage.Enabled = false;
			this.btnShowUsage.Location = new System.Drawing.Point(74, 126);
			this.btnShowUsage.Name = "btnShowUsage";
			this.btnShowUsage.Size = new System.Drawing.Size(91, 23);
			this.btnShowUsage.TabIndex = 4;
			this.btnShowUsage.Text = "Show Usage";
			this.btnShowUsage.UseVisualStyleBackColor = true;
			this.btnShowUsage.Click += new System.EventHandler(this.btnShowUsage_Click);
			// 
			// validator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(239, 161);
			this.Controls.Add(this.btnShowUsage);
			this.Controls.Add(this.lblSerialNumberStatus);
			this.Controls.Add(this.lblSerialNumber);
			this.Controls.Add(this.tbxSerialNumber);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "validator";
			this.Text = "Serial Number Validation";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Validator_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
