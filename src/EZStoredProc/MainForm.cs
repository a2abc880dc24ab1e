/*
 * Lets a user pick a SQL Server, log in with Windows or SQL Server credentials, browse its
 * databases and tables in a tree, and generate INSERT, SELECT, UPDATE and DELETE stored procedure
 * scripts into a text box, whose selected part can be run back against the server. The constructor
 * loads settings and license values from the registry into one CachedObject, which is then passed
 * to the options dialog and to StoredProcedure.Generate. Tree nodes carry their kind in ImageIndex
 * (0 database, 1 table, 2 procedure), and expansion, the context menu and generation all branch on
 * it. Server actions set Database and Table on the shared SQLSMOHelper as needed and then call
 * ConnectToServer, which reads the login controls as they are at that moment. While the license
 * values are incomplete, copying, keyboard input in the output box and script execution are
 * blocked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace EZStoredProc
{
	/// <summary>
	/// Main window and entry point; all handlers share the two helper objects declared below.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{

		#region Variables
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.ComboBox selServers;
		/// <summary>
		/// Its three images double as node kinds in the tree: index 0 database, 1 table, 2 stored
		/// procedure.
		/// </summary>
		public System.Windows.Forms.ImageList imglstMain;
		private System.Windows.Forms.Label sqlServerNameLabel;
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.GroupBox serverLoginGroupBox;
		private System.Windows.Forms.RadioButton sqlServerLoginRadioButton;
		private System.Windows.Forms.RadioButton windowsLoginRadioButton;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Panel middlePanel;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Panel leftPanel;
		private System.Windows.Forms.TreeView tvwServerExplorer;
		private System.Windows.Forms.Splitter middleSplitter;
		private System.Windows.Forms.Panel rightPanel;
		/// <summary>
		/// Output box for generated scripts; Execute Script runs only its selected text.
		/// </summary>
		private System.Windows.Forms.TextBox txtGeneratedCode;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Button executeScriptButton;
		private System.Windows.Forms.Label databaseLabel;
		private System.Windows.Forms.Label generatedScriptLabel;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem toolMenuItem;
		private System.Windows.Forms.MenuItem optionsMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem licenseMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem usersGuideMenuItem;
		private System.Windows.Forms.Label trialVersionLabel;
		private System.Windows.Forms.Label websiteLabel2;
		private System.Windows.Forms.LinkLabel websiteLinkLabel;
		private System.Windows.Forms.Label websiteLabel;
		private System.Windows.Forms.PictureBox caldarixPictureBox;
		private System.Windows.Forms.GroupBox sqlServerGroupBox;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Protected Variables
		/// <summary>
		/// Holds the server connection and the current Database and Table. Its Database value is
		/// changed by tree expansion and generation, and execution later reads it.
		/// </summary>
		protected SQLSMOHelper sqlSMOHelper = new SQLSMOHelper();
		#endregion

		#region Private Variables
		/// <summary>
		/// In-memory copy of the registry settings and license values, read by generation, tree
		/// building and every license check.
		/// </summary>
		private CachedObject cachedObject = new CachedObject();
		#endregion

		#region Constructors
		/// <summary>
		/// The order matters: settings must be in cachedObject before the license check and before
		/// the controls are filled, and the radio buttons must be set before the login boxes are
		/// enabled or disabled.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			// If any step throws, for example on a registry value that int.Parse or bool.Parse
			// can't read, the steps after it are skipped and only a message is shown.
			try
			{
				populateCachedObjectFromRegistry();
				displayLicenseFormIfNeeded();
				displayOrHideTrialVersionControls();
				populateControlsForSQLServerLogin();
				checkOrUncheckLoginMethodRadioButtons();
				disableEnableLoginControls();
			}
			catch(Exception ex)
			{
				MessageBox.Show("An error occurred. Error message: " + ex.Message);
			}
		}
		#endregion

		#region Dispose(bool disposing)
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when called through Dispose, so managed components are released
			// only then; on a finalizer call only the base cleanup runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.topPanel = new System.Windows.Forms.Panel();
            this.serverLoginGroupBox = new System.Windows.Forms.GroupBox();
            this.sqlServerGroupBox = new System.Windows.Forms.GroupBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.selServers = new System.Windows.Forms.ComboBox();
            this.sqlServerNameLabel = new System.Windows.Forms.Label();
            this.caldarixPictureBox = new System.Windows.Forms.PictureBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.windowsLoginRadioButton = new System.Windows.Forms.RadioButton();
            this.sqlServerLoginRadioButton = new System.Windows.Forms.RadioButton();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.generatedScriptLabel = new System.Windows.Forms.Label();
            this.databaseLabel = new System.Windows.Forms.Label();
            this.imglstMain = new System.Windows.Forms.ImageList(this.components);
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.websiteLabel2 = new System.Windows.Forms.Label();
            this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.trialVersionLabel = new System.Windows.Forms.Label();
            this.executeScriptButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.websiteLabel = new System.Windows.Forms.Label();
            this.middlePanel = new System.Windows.Forms.Panel();
            this.txtGeneratedCode = new System.Windows.Forms.TextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.middleSplitter = new System.Windows.Forms.Splitter();
            this.tvwServerExplorer = new System.Windows.Forms.TreeView();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.toolMenuItem = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.helpMenuItem = new System.Windows.Forms.MenuItem();
            this.licenseMenuItem = new System.Windows.Forms.MenuItem();
            this.aboutMenuItem = new System.Windows.Forms.MenuItem();
            this.usersGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.topPanel.SuspendLayout();
            this.serverLoginGroupBox.SuspendLayout();
            this.sqlServerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.caldarixPictureBox)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.middlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.serverLoginGroupBox);
            this.topPanel.Controls.Add(this.generatedScriptLabel);
            this.topPanel.Controls.Add(this.databaseLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(688, 138);
            this.topPanel.TabIndex = 0;
            // 
            // serverLoginGroupBox
            // 
            this.serverLoginGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serverLoginGroupBox.Controls.Add(this.sqlServerGroupBox);
            this.serverLoginGroupBox.Controls.Add(this.caldarixPictureBox);
            this.serverLoginGroupBox.Controls.Add(this.userNameLabel);
            this.serverLoginGroupBox.Controls.Add(this.txtPassword);
            this.serverLoginGroupBox.Controls.Add(this.txtUser);
            this.serverLoginGroupBox.Controls.Add(this.windowsLoginRadioButton);
            this.serverLoginGroupBox.Controls.Add(this.sqlServerLoginRadioButton);
            this.serverLoginGroupBox.Controls.Add(this.passwordLabel);
            this.serverLoginGroupBox.Location = new System.Drawing.Point(8, 16);
            this.serverLoginGroupBox.Name = "serverLoginGroupBox";
            this.serverLoginGroupBox.Size = new System.Drawing.Size(672, 96);
            this.serverLoginGroupBox.TabIndex = 0;
            this.serverLoginGroupBox.TabStop = false;
            // 
            // sqlServerGroupBox
            // 
            this.sqlServerGroupBox.Controls.Add(this.connectButton);
            this.sqlServerGroupBox.Controls.Add(this.selServers);
            this.sqlServerGroupBox.Controls.Add(this.sqlServerNameLabel);
            this.sqlServerGroupBox.Location = new System.Drawing.Point(8, 8);
            this.sqlServerGroupBox.Name = "sqlServerGroupBox";
            this.sqlServerGroupBox.Size = new System.Drawing.Size(520, 48);
            this.sqlServerGroupBox.TabIndex = 0;
            this.sqlServerGroupBox.TabStop = false;
            // 
            // connectButton
            // 
            this.connectButton.Location = new System.Drawing.Point(392, 16);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(112, 21);
            this.connectButton.TabIndex = 1;
            this.connectButton.Text = "Connect to Server";
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // selServers
            // 
            this.selServers.Location = new System.Drawing.Point(110, 16);
            this.selServers.Name = "selServers";
            this.selServers.Size = new System.Drawing.Size(264, 21);
            this.selServers.TabIndex = 0;
            this.selServers.Text = "Server Name";
            this.selServers.Leave += new System.EventHandler(this.selServers_Leave);
            // 
            // sqlServerNameLabel
            // 
            this.sqlServerNameLabel.Location = new System.Drawing.Point(8, 21);
            this.sqlServerNameLabel.Name = "sqlServerNameLabel";
            this.sqlServerNameLabel.Size = new System.Drawing.Size(104, 16);
            this.sqlServerNameLabel.TabIndex = 0;
            this.sqlServerNameLabel.Text = "SQL Server Name:";
            // 
            // caldarixPictureBox
            // 
            this.caldarixPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("caldarixPictureBox.Image")));
            this.caldarixPictureBox.Location = new System.Drawing.Point(536, 21);
            this.caldarixPictureBox.Name = "caldarixPictureBox";
            this.caldarixPictureBox.Size = new System.Drawing.Size(112, 24);
            this.caldarixPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.caldarixPictureBox.TabIndex = 11;
            this.caldarixPictureBox.TabStop = false;
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new System.Drawing.Point(248, 69);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(64, 16);
            this.userNameLabel.TabIndex = 9;
            this.userNameLabel.Text = "User Name:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(488, 65);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(88, 20);
            this.txtPassword.TabIndex = 4;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(312, 65);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(96, 20);
            this.txtUser.TabIndex = 3;
            // 
            // windowsLoginRadioButton
            // 
            this.windowsLoginRadioButton.Checked = true;
            this.windowsLoginRadioButton.Location = new System.Drawing.Point(8, 69);
            this.windowsLoginRadioButton.Name = "windowsLoginRadioButton";
            this.windowsLoginRadioButton.Size = new System.Drawing.Size(104, 16);
            this.windowsLoginRadioButton.TabIndex = 1;
            this.windowsLoginRadioButton.TabStop = true;
            this.windowsLoginRadioButton.Text = "Windows Login:";
            this.windowsLoginRadioButton.CheckedChanged += new System.EventHandler(this.windowsLoginRadioButton_CheckedChanged);
            // 
            // sqlServerLoginRadioButton
            // 
            this.sqlServerLoginRadioButton.Location = new System.Drawing.Point(128, 69);
            this.sqlServerLoginRadioButton.Name = "sqlServerLoginRadioButton";
            this.sqlServerLoginRadioButton.Size = new System.Drawing.Size(120, 16);
            this.sqlServerLoginRadioButton.TabIndex = 2;
            this.sqlServerLoginRadioButton.Text = "SQL Server Login:";
            this.sqlServerLoginRadioButton.CheckedChanged += new System.EventHandler(this.sqlServerLoginRadioButton_CheckedChanged);
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(424, 69);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(64, 16);
            this.passwordLabel.TabIndex = 10;
            this.passwordLabel.Text = "Password:";
            // 
            // generatedScriptLabel
            // 
            this.generatedScriptLabel.Location = new System.Drawing.Point(234, 117);
            this.generatedScriptLabel.Name = "generatedScriptLabel";
            this.generatedScriptLabel.Size = new System.Drawing.Size(136, 16);
            this.generatedScriptLabel.TabIndex = 2;
            this.generatedScriptLabel.Text = "Generated SQL Script:";
            // 
            // databaseLabel
            // 
            this.databaseLabel.Location = new System.Drawing.Point(8, 117);
            this.databaseLabel.Name = "databaseLabel";
            this.databaseLabel.Size = new System.Drawing.Size(64, 16);
            this.databaseLabel.TabIndex = 1;
            this.databaseLabel.Text = "Databases:";
            // 
            // imglstMain
            // 
            this.imglstMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMain.ImageStream")));
            this.imglstMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstMain.Images.SetKeyName(0, "");
            this.imglstMain.Images.SetKeyName(1, "");
            this.imglstMain.Images.SetKeyName(2, "");
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.websiteLabel2);
            this.bottomPanel.Controls.Add(this.websiteLinkLabel);
            this.bottomPanel.Controls.Add(this.trialVersionLabel);
            this.bottomPanel.Controls.Add(this.executeScriptButton);
            this.bottomPanel.Controls.Add(this.exitButton);
            this.bottomPanel.Controls.Add(this.websiteLabel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 406);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(688, 40);
            this.bottomPanel.TabIndex = 2;
            // 
            // websiteLabel2
            // 
            this.websiteLabel2.Location = new System.Drawing.Point(354, 13);
            this.websiteLabel2.Name = "websiteLabel2";
            this.websiteLabel2.Size = new System.Drawing.Size(120, 16);
            this.websiteLabel2.TabIndex = 30;
            this.websiteLabel2.Text = "to purchase a license.";
            this.websiteLabel2.Visible = false;
            // 
            // websiteLinkLabel
            // 
            this.websiteLinkLabel.Location = new System.Drawing.Point(253, 13);
            this.websiteLinkLabel.Name = "websiteLinkLabel";
            this.websiteLinkLabel.Size = new System.Drawing.Size(100, 16);
            this.websiteLinkLabel.TabIndex = 0;
            this.websiteLinkLabel.TabStop = true;
            this.websiteLinkLabel.Text = "www.vendor.example";
            this.websiteLinkLabel.Visible = false;
            this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
            // 
            // trialVersionLabel
            // 
            this.trialVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.trialVersionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.trialVersionLabel.Location = new System.Drawing.Point(8, 14);
            this.trialVersionLabel.Name = "trialVersionLabel";
            this.trialVersionLabel.Size = new System.Drawing.Size(208, 14);
            this.trialVersionLabel.TabIndex = 21;
            this.trialVersionLabel.Text = "This is a trial version of EZStoredProc.";
            this.trialVersionLabel.Visible = false;
            // 
            // executeScriptButton
            // 
            this.executeScriptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.executeScriptButton.Location = new System.Drawing.Point(496, 8);
            this.executeScriptButton.Name = "executeScriptButton";
            this.executeScriptButton.Size = new System.Drawing.Size(96, 24);
            this.executeScriptButton.TabIndex = 1;
            this.executeScriptButton.Text = "&Execute Script";
            this.executeScriptButton.Click += new System.EventHandler(this.executeScriptButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exitButton.Location = new System.Drawing.Point(600, 8);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(80, 24);
            this.exitButton.TabIndex = 2;
            this.exitButton.Text = "E&xit";
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // websiteLabel
            // 
            this.websiteLabel.Location = new System.Drawing.Point(221, 13);
            this.websiteLabel.Name = "websiteLabel";
            this.websiteLabel.Size = new System.Drawing.Size(36, 16);
            this.websiteLabel.TabIndex = 29;
            this.websiteLabel.Text = "Visit:";
            this.websiteLabel.Visible = false;
            // 
            // middlePanel
            // 
            this.middlePanel.Controls.Add(this.txtGeneratedCode);
            this.middlePanel.Controls.Add(this.rightPanel);
            this.middlePanel.Controls.Add(this.middleSplitter);
            this.middlePanel.Controls.Add(this.tvwServerExplorer);
            this.middlePanel.Controls.Add(this.leftPanel);
            this.middlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middlePanel.Location = new System.Drawing.Point(0, 138);
            this.middlePanel.Name = "middlePanel";
            this.middlePanel.Size = new System.Drawing.Size(688, 268);
            this.middlePanel.TabIndex = 13;
            // 
            // txtGeneratedCode
            // 
            this.txtGeneratedCode.ContextMenu = this.contextMenu;
            this.txtGeneratedCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGeneratedCode.HideSelection = false;
            this.txtGeneratedCode.Location = new System.Drawing.Point(232, 0);
            this.txtGeneratedCode.MaxLength = 999999999;
            this.txtGeneratedCode.Multiline = true;
            this.txtGeneratedCode.Name = "txtGeneratedCode";
            this.txtGeneratedCode.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtGeneratedCode.Size = new System.Drawing.Size(448, 268);
            this.txtGeneratedCode.TabIndex = 1;
            this.txtGeneratedCode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtGeneratedCode_MouseDown);
            this.txtGeneratedCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtGeneratedCode_KeyDown);
            // 
            // rightPanel
            // 
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(680, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(8, 268);
            this.rightPanel.TabIndex = 0;
            // 
            // middleSplitter
            // 
            this.middleSplitter.Location = new System.Drawing.Point(224, 0);
            this.middleSplitter.Name = "middleSplitter";
            this.middleSplitter.Size = new System.Drawing.Size(8, 268);
            this.middleSplitter.TabIndex = 0;
            this.middleSplitter.TabStop = false;
            // 
            // tvwServerExplorer
            // 
            this.tvwServerExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvwServerExplorer.FullRowSelect = true;
            this.tvwServerExplorer.ImageIndex = 0;
            this.tvwServerExplorer.ImageList = this.imglstMain;
            this.tvwServerExplorer.Location = new System.Drawing.Point(8, 0);
            this.tvwServerExplorer.Name = "tvwServerExplorer";
            this.tvwServerExplorer.SelectedImageIndex = 0;
            this.tvwServerExplorer.Size = new System.Drawing.Size(216, 268);
            this.tvwServerExplorer.TabIndex = 0;
            this.tvwServerExplorer.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwServerExplorer_BeforeExpand);
            this.tvwServerExplorer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvwServerExplorer_MouseUp);
            this.tvwServerExplorer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwServerExplorer_MouseDown);
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(8, 268);
            this.leftPanel.TabIndex = 1;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.toolMenuItem,
            this.helpMenuItem});
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.exitMenuItem});
            this.fileMenuItem.Text = "&File";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 0;
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // toolMenuItem
            // 
            this.toolMenuItem.Index = 1;
            this.toolMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.optionsMenuItem});
            this.toolMenuItem.Text = "&Tools";
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Index = 0;
            this.optionsMenuItem.Text = "&Options...";
            this.optionsMenuItem.Click += new System.EventHandler(this.optionsMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Index = 2;
            this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.licenseMenuItem,
            this.aboutMenuItem,
            this.usersGuideMenuItem});
            this.helpMenuItem.Text = "&Help";
            // 
            // licenseMenuItem
            // 
            this.licenseMenuItem.Index = 0;
            this.licenseMenuItem.Text = "&License Information...";
            this.licenseMenuItem.Click += new System.EventHandler(this.licenseMenuItem_Click);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Index = 1;
            this.aboutMenuItem.Text = "&About EZStoredProc...";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // usersGuideMenuItem
            // 
            this.usersGuideMenuItem.Index = 2;
            this.usersGuideMenuItem.Text = "User\'s Guide";
            this.usersGuideMenuItem.Click += new System.EventHandler(this.usersGuideMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(688, 446);
            this.Controls.Add(this.middlePanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EZStoredProc Stored Procedure Generator";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.topPanel.ResumeLayout(false);
            this.serverLoginGroupBox.ResumeLayout(false);
            this.serverLoginGroupBox.PerformLayout();
            this.sqlServerGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.caldarixPictureBox)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.middlePanel.ResumeLayout(false);
            this.middlePanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Main Function
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for features such as the clipboard and
		/// common dialogs.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}
		#endregion

		#region Public Functions Implementations
		#region displayLicenseFormIfNeeded()
		/// <summary>
		/// Runs after the registry load, so IsRegistered already reflects the stored license
		/// values.
		/// </summary>
		private void displayLicenseFormIfNeeded()
		{
			if(cachedObject.IsRegistered == false)
			{
				displayLicenseForm();
			}
		}
		#endregion

		#region displayLicenseForm()
		private void displayLicenseForm()
		{
			// The license dialog gets the form icon, the product ID, the display name, a notice
			// text and the registry key path.
			SharedComponents.LicenseForm licenseForm = new SharedComponents.LicenseForm(this.Icon, cachedObject.ProductID, "EZStoredProc", "Copying or execution of script is disabled.", "SOFTWARE\\Caldarix_EZStoredProc");
			DialogResult licenseDialogResult = licenseForm.ShowDialog(this);

			// Only an OK result re-reads the license values; Cancel leaves IsRegistered as it was.
			if(licenseDialogResult == DialogResult.OK)
			{
				setLicenseInfo();
			}
		}
		#endregion

		#region displayOrHideTrialVersionControls()
		/// <summary>
		/// The four trial notices are visible exactly when IsRegistered is false; their texts are
		/// set in the designer.
		/// </summary>
		private void displayOrHideTrialVersionControls()
		{
			bool showOrHide = (cachedObject.IsRegistered == false);

			trialVersionLabel.Visible = showOrHide;
			websiteLabel.Visible = showOrHide;
			websiteLinkLabel.Visible = showOrHide;
			websiteLabel2.Visible = showOrHide;
		}
		#endregion

		#region populateControlsForSQLServerLogin()
		private void populateControlsForSQLServerLogin()
		{
			// A string[] passes this cast by array covariance; any other non-object array would
			// throw and abort the constructor's try block.
			object[] objectStringArray = (object[]) sqlSMOHelper.AvailableServers;
			selServers.Items.AddRange(objectStringArray);

			// Empty stored values leave the designer defaults, the "Server Name" placeholder and
			// empty login boxes.
			if(cachedObject.SQLServerName != "")
			{
				selServers.Text = cachedObject.SQLServerName;
			}

			if(cachedObject.SQLServerUserName != "")
			{
				txtUser.Text = cachedObject.SQLServerUserName;
			}

			if(cachedObject.SQLServerPassword != "")
			{
				txtPassword.PasswordChar = '*';
				txtPassword.Text = cachedObject.SQLServerPassword;
			}
		}
		#endregion

		#region checkOrUncheckLoginMethodRadioButtons()
		private void checkOrUncheckLoginMethodRadioButtons()
		{
			// The two radio buttons share a group box, so checking one unchecks the other; setting
			// false here leaves the designer's default Windows login checked. Each change raises
			// CheckedChanged.
			if(cachedObject.LoginMethod == LoginMethodEnum.SQLServerLogin)
			{
				sqlServerLoginRadioButton.Checked = true;
			}
			else
			{
				sqlServerLoginRadioButton.Checked = false;
			}
		}
		#endregion

		#region populateCachedObjectFromRegistry()
		/// <summary>
		/// Reads each setting by its registry name. The bool keys must hold text bool.Parse
		/// accepts, such as "True" or "False", and LoginMethod must hold an integer.
		/// </summary>
		private void populateCachedObjectFromRegistry()
		{
			cachedObject.SQLServerName = RegHelper.GetRegistryValue("SQLServerName");
			cachedObject.LoginMethod = (LoginMethodEnum) int.Parse(RegHelper.GetRegistryValue("LoginMethod"));
			cachedObject.SQLServerUserName = RegHelper.GetRegistryValue("SQLServerUserName");

			string password = RegHelper.GetRegistryValue("SQLServerPassword");
			// A blank or all-space stored password becomes "" without decryption.
			if(password.Trim().Length > 0)
			{
				cachedObject.SQLServerPassword = CommonFunction.GetDecryptedString(password, 1);
			}
			else
			{
				cachedObject.SQLServerPassword = "";
			}

			cachedObject.AddSquareBracketsToTable = bool.Parse(RegHelper.GetRegistryValue("AddSquareBracketsToTable"));
			cachedObject.AddSquareBracketsToStorecProc = bool.Parse(RegHelper.GetRegistryValue("AddSquareBracketsToStorecProc"));
			cachedObject.AddSquareBracketsToField = bool.Parse(RegHelper.GetRegistryValue("AddSquareBracketsToField"));
			cachedObject.AddSquareBracketsToRole = bool.Parse(RegHelper.GetRegistryValue("AddSquareBracketsToRole"));
			cachedObject.GenerateGrantExecuteStatement = bool.Parse(RegHelper.GetRegistryValue("GenerateGrantExecuteStatement"));
			cachedObject.RoleOrUserNameToGrantExecuteTo = RegHelper.GetRegistryValue("RoleOrUserNameToGrantExecuteTo");
			cachedObject.GenerateSelectStoredProc = bool.Parse(RegHelper.GetRegistryValue("GenerateSelectStoredProc"));
			cachedObject.GenerateInsertStoredProc = bool.Parse(RegHelper.GetRegistryValue("GenerateInsertStoredProc"));
			cachedObject.GenerateUpdateStoredProc = bool.Parse(RegHelper.GetRegistryValue("GenerateUpdateStoredProc"));
			cachedObject.GenerateDeleteStoredProc = bool.Parse(RegHelper.GetRegistryValue("GenerateDeleteStoredProc"));
			cachedObject.GenerateScopeIdentityForInsertStoredProc = bool.Parse(RegHelper.GetRegistryValue("GenerateScopeIdentityForInsertStoredProc"));
			cachedObject.StoredProcPrefix = RegHelper.GetRegistryValue("StoredProcPrefix");
			cachedObject.UseIdentityFieldInWhereClause = bool.Parse(RegHelper.GetRegistryValue("UseIdentityFieldInWhereClause"));
			cachedObject.UsePrimaryKeysInWhereClause = bool.Parse(RegHelper.GetRegistryValue("UsePrimaryKeysInWhereClause"));
			cachedObject.AddDBOToStoredProc = bool.Parse(RegHelper.GetRegistryValue("AddDBOToStoredProc"));
			cachedObject.AddDBOToTable = bool.Parse(RegHelper.GetRegistryValue("AddDBOToTable"));

			cachedObject.SuffixForInsertStoredProc = RegHelper.GetRegistryValue("SuffixForInsertStoredProc");
			cachedObject.SuffixForSelectStoredProc = RegHelper.GetRegistryValue("SuffixForSelectStoredProc");
			cachedObject.SuffixForUpdateStoredProc = RegHelper.GetRegistryValue("SuffixForUpdateStoredProc");
			cachedObject.SuffixForDeleteStoredProc = RegHelper.GetRegistryValue("SuffixForDeleteStoredProc");
			cachedObject.DefaultInputParametersToNull = bool.Parse(RegHelper.GetRegistryValue("DefaultInputParametersToNull"));

			// The license values are read last, after the settings.
			setLicenseInfo();
		}
		#endregion

		#region setLicenseInfo()
		private void setLicenseInfo()
		{
			// The registry value names for the three license fields are decrypted before lookup.
			cachedObject.UserName = RegHelper.GetRegistryValue(
				CommonFunction.GetDecryptedString("ktShbta3TCCaBs7CMWpsHg==", CommonFunction.MagicKey)
				);

			cachedObject.UserKey = RegHelper.GetRegistryValue(
				CommonFunction.GetDecryptedString("pfNmPjZSLoM=", CommonFunction.MagicKey)
				);

			cachedObject.ReferenceNumber = RegHelper.GetRegistryValue(
				CommonFunction.GetDecryptedString("uaViIwHN59kAe31pQ0qpTA==", CommonFunction.MagicKey)
				);

			// Must follow the three reads, since it tests the values just stored.
			setIsRegisteredValueForCachedObjec();
		}
		#endregion

		#region setIsRegisteredValueForCachedObjec()
		private void setIsRegisteredValueForCachedObjec()
		{
			// Registered means all three values have at least one non-space character; for
			// example, a UserKey made only of spaces gives false.
			bool isRegistered =
				cachedObject.UserKey.Trim().Length > 0 &&
				cachedObject.UserName.Trim().Length > 0 &&
				cachedObject.ReferenceNumber.Trim().Length > 0;

			if(isRegistered == true)
			{
				cachedObject.IsRegistered = true;
			}
			else
			{
				cachedObject.IsRegistered = false;
			}
		}
		#endregion

		#region connectButton_Click (object sender, System.EventArgs e)
		/// <summary>
		/// Validates the input, connects, and fills the tree with one node per database.
		/// </summary>
		private void connectButton_Click(object sender, System.EventArgs e)
		{
			// The placeholder text, which the Leave handler puts back into an empty box, counts as
			// empty.
			if(selServers.Text == "" || selServers.Text == "Server Name")
			{
				MessageBox.Show("Server name cannot be empty.", "Empty server name.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// A user name and password are required only for SQL Server login.
				if((!windowsLoginRadioButton.Checked) && (txtUser.Text == "" || txtPassword.Text == ""))
				{
					MessageBox.Show("User name and password cannot be empty.", "Empty user name and password.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					this.Cursor = Cursors.WaitCursor;
					// The tree is cleared before connecting, so a failed connection leaves it
					// empty.
					tvwServerExplorer.Nodes.Clear();
				
					try
					{
						ConnectToServer();

						Array databases = sqlSMOHelper.Databases;

						for(int index = 0; index < databases.Length; index++)
						{
							TreeNode databaseTreeNode = new TreeNode(databases.GetValue(index).ToString(), 0, 0);
							// An empty placeholder child gives the node an expand sign;
							// BeforeExpand replaces it with the table list.
							databaseTreeNode.Nodes.Add("");
							tvwServerExplorer.Nodes.Add(databaseTreeNode);
						}

						// An exception skips this line, so the settings are saved only after a
						// successful connection and database listing.
						saveServerUserPasswordAndLoginMethodToRegistry(windowsLoginRadioButton.Checked);
						this.Cursor = Cursors.Default;
					}
					catch(System.Exception sqlEx)
					{
						this.Cursor = Cursors.Default;
						MessageBox.Show("Connection to database failed. Error message: " + sqlEx.Message,
							"Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
		}
		#endregion

		#region saveServerUserPasswordAndLoginMethodToRegistry(bool isWindowsLogin)
		/// <summary>
		/// The server name is always written. Under SQL Server login the credentials also go into
		/// cachedObject and the registry, with the password encrypted the same way
		/// populateCachedObjectFromRegistry decrypts it.
		/// </summary>
		private void saveServerUserPasswordAndLoginMethodToRegistry(bool isWindowsLogin)
		{
			RegHelper.SetRegistryValue("SQLServerName", selServers.Text);

			if(isWindowsLogin)
			{
				cachedObject.LoginMethod = LoginMethodEnum.WindowsLogin;
				// The login method is stored as its number, which the int cast in
				// populateCachedObjectFromRegistry reads back. With Windows login, the user name
				// and password stored earlier are kept as they are.
				RegHelper.SetRegistryValue("LoginMethod", ((int)LoginMethodEnum.WindowsLogin).ToString());
			}
			else
			{
				cachedObject.LoginMethod = LoginMethodEnum.SQLServerLogin;
				cachedObject.SQLServerName = selServers.Text;
				cachedObject.SQLServerUserName = txtUser.Text;
				cachedObject.SQLServerPassword = txtPassword.Text;

				RegHelper.SetRegistryValue("LoginMethod", ((int)LoginMethodEnum.SQLServerLogin).ToString());
				RegHelper.SetRegistryValue("SQLServerUserName", txtUser.Text);
				RegHelper.SetRegistryValue("SQLServerPassword", CommonFunction.GetEncryptedString(cachedObject.SQLServerPassword, 1));
			}
		}
		#endregion

		#region tvwServerExplorer_BeforeExpand (object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		/// <summary>
		/// Only database nodes load children here; table nodes get their procedure children when
		/// their database expands.
		/// </summary>
		private void tvwServerExplorer_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Database is set before connecting so the helper lists this database's tables, and it
			// stays set for later script execution.
			if(e.Node.ImageIndex == 0)
			{
				this.Cursor = Cursors.WaitCursor;
				sqlSMOHelper.Database = e.Node.Text;
				// Clearing removes the placeholder or the previous list, so each expansion
				// re-queries the server without duplicating nodes.
				e.Node.Nodes.Clear();
				
				try
				{
					ConnectToServer();					
					Array tables = sqlSMOHelper.Tables;
															
					for(int index = 0; index < tables.Length; index++)
					{
						// Procedure children follow the Generate options at expansion time; an
						// options change shows up only on the next expansion.
						TreeNode tableTreeNode = new TreeNode(tables.GetValue(index).ToString(), 1, 1);

						if(cachedObject.GenerateInsertStoredProc == true)
						{
							TreeNode insertStoredProcedureTreeNode = new TreeNode("INSERT Stored Procedure", 2, 2);
							tableTreeNode.Nodes.Add(insertStoredProcedureTreeNode);
						}
						
						if(cachedObject.GenerateSelectStoredProc == true)
						{
							TreeNode selectStoredProcedureTreeNode = new TreeNode("SELECT Stored Procedure", 2, 2);
							tableTreeNode.Nodes.Add(selectStoredProcedureTreeNode);
						}

						if(cachedObject.GenerateUpdateStoredProc == true)
						{
							TreeNode updateStoredProcedureTreeNode = new TreeNode("UPDATE Stored Procedure", 2, 2);
							tableTreeNode.Nodes.Add(updateStoredProcedureTreeNode);
						}

						if(cachedObject.GenerateDeleteStoredProc == true)
						{
							TreeNode deleteStoredProcedureTreeNode = new TreeNode("DELETE Stored Procedure", 2, 2);
							tableTreeNode.Nodes.Add(deleteStoredProcedureTreeNode);
						}

						e.Node.Nodes.Add(tableTreeNode);
					}

					this.Cursor = Cursors.Default;
				}
				catch(System.Exception exSQL)
				{
					this.Cursor = Cursors.Default;
					MessageBox.Show("Connection to database failed. Error message: " + exSQL.Message,
						"Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}
		#endregion

		#region selServers_Leave (object sender, System.EventArgs e)
		/// <summary>
		/// Puts the placeholder back when the box is left empty; connectButton_Click treats that
		/// text as no server.
		/// </summary>
		private void selServers_Leave(object sender, System.EventArgs e)
		{
			if(selServers.Text == "")
			{
				selServers.Text = "Server Name";
			}
		}
		#endregion

		#region exitButton_Click (object sender, System.EventArgs e)
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		#endregion

		#region tvwServerExplorer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		/// <summary>
		/// Right-click shows a menu built for the node under the pointer; a click on empty space
		/// shows nothing.
		/// </summary>
		private void tvwServerExplorer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				Point point = new Point(e.X, e.Y);
				// The menu opens 5 pixels right of the pointer.
				Point popupMenuStartingPoint = new Point(e.X + 5, e.Y);

				TreeNode selectedTreeNode = tvwServerExplorer.GetNodeAt(point);

				if(selectedTreeNode != null)
				{
					// The node must be selected first, because generateStoredProcedure reads
					// SelectedNode rather than the menu's node.
					tvwServerExplorer.SelectedNode = selectedTreeNode;
					// The built menu is assigned to the tree; MouseDown removes it, so a later
					// right-click on empty space does not bring back this node's menu.
					tvwServerExplorer.ContextMenu = generateContextMenu(selectedTreeNode);
					tvwServerExplorer.ContextMenu.Show(tvwServerExplorer, popupMenuStartingPoint);
				}
			}
		}
		#endregion

		#region tvwServerExplorer_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		private void tvwServerExplorer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(tvwServerExplorer.ContextMenu != null)
			{
				tvwServerExplorer.ContextMenu = null;
			}
		}
		#endregion

		#region generateContextMenu (TreeNode treeNode)
		/// <summary>
		/// Builds a one-item menu whose text depends on the node kind; all three items call
		/// generateStoredProcedure. Any other ImageIndex gives an empty menu.
		/// </summary>
		private ContextMenu generateContextMenu(TreeNode treeNode)
		{
			ContextMenu contextMenu = new ContextMenu();
			string treeNodeText = treeNode.Text;

			switch(treeNode.ImageIndex)
			{
				case 0:
					contextMenu.MenuItems.Add("Generate All Stored Procedures For Database " + treeNodeText, new EventHandler(generateStoredProcedure));
					break;
				case 1:
					contextMenu.MenuItems.Add("Generate All Stored Procedures For Table " + treeNodeText, new EventHandler(generateStoredProcedure));
					break;
				case 2:
					contextMenu.MenuItems.Add("Generate " + treeNodeText, new EventHandler(generateStoredProcedure));
					break;

			}

			return contextMenu; 
		}
		#endregion

		#region generateStoredProcedure (object sender, System.EventArgs e)
		/// <summary>
		/// Generates for the selected node and its kind: a whole database, one table, or one
		/// procedure.
		/// </summary>
		private void generateStoredProcedure (object sender, System.EventArgs e)
		{
			TreeNode selectedTreeNode = tvwServerExplorer.SelectedNode;

			if(selectedTreeNode != null)
			{
				this.Cursor = Cursors.WaitCursor;
				
				try
				{
					switch(selectedTreeNode.ImageIndex)
					{
					    // For a database node, generateStoredProceduresForDatabase sets Database
					    // and connects itself.
					    case 0:
							StringBuilder stringBuilder = new StringBuilder();
							generateStoredProceduresForDatabase(stringBuilder, selectedTreeNode.Text);
							txtGeneratedCode.Text = getEncryptedDecryptedString(stringBuilder.ToString());
							break;
						case 1:
							// A table node's parent is its database node.
							TreeNode databaseTreeNode = selectedTreeNode.Parent;
							sqlSMOHelper.Database = databaseTreeNode.Text;
							sqlSMOHelper.Table = selectedTreeNode.Text;

							ConnectToServer();
							stringBuilder = new StringBuilder();
							generateStoredProceduresForTable(stringBuilder);
							txtGeneratedCode.Text = getEncryptedDecryptedString(stringBuilder.ToString());
							break;
						case 2:
							// The parent of a procedure node is its table node, whose parent is
							// its database node.
							TreeNode tableTreeNode = selectedTreeNode.Parent;
							// The procedure kind comes from the node text built in
							// tvwServerExplorer_BeforeExpand.
							StoredProcedureTypes storedProceduresType = getStoredProcedureTypeFromTreeNode(selectedTreeNode);
							sqlSMOHelper.Database = tableTreeNode.Parent.Text;
							sqlSMOHelper.Table = tableTreeNode.Text;
							ConnectToServer();
							txtGeneratedCode.Text = getEncryptedDecryptedString(StoredProcedure.Generate(storedProceduresType, sqlSMOHelper.Fields, sqlSMOHelper.Table, cachedObject));
							break;
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show("An error occurred. Error message: " + ex.Message);
				}
				finally
				{
					// Runs after success or failure; output is replaced only on success, so after
					// an error the previous text is selected.
					this.Cursor = Cursors.Default;
					txtGeneratedCode.Focus();
					txtGeneratedCode.SelectAll();
				}
			}

		}
		#endregion

		#region ConnectToServer()
		/// <summary>
		/// Uses the control values at the time of the call, not the saved ones, so editing the
		/// server box after connecting changes where later actions connect. The user and password
		/// are passed even for Windows login; the last argument decides.
		/// </summary>
		private void ConnectToServer()
		{
			sqlSMOHelper.Connect(selServers.Text.Trim(), txtUser.Text.Trim(), txtPassword.Text.Trim(), windowsLoginRadioButton.Checked);
		}
		#endregion

		#region generateStoredProceduresForDatabase(StringBuilder stringBuilder, string database)
		/// <summary>
		/// Connects once for the database, then for each table sets Table so that Fields describes
		/// that table before its procedures are appended.
		/// </summary>
		private void generateStoredProceduresForDatabase(StringBuilder stringBuilder, string databaseName)
		{
			sqlSMOHelper.Database = databaseName;
			ConnectToServer();

			Array tables = sqlSMOHelper.Tables;

			for(int index = 0; index < tables.Length; index++)
			{
				sqlSMOHelper.Table = tables.GetValue(index).ToString();
				generateStoredProceduresForTable(stringBuilder);
			}
		}
		#endregion

		#region generateStoredProceduresForTable(StringBuilder stringBuilder)
		/// <summary>
		/// Appends the enabled procedures in the order INSERT, SELECT, UPDATE, DELETE; with none
		/// enabled nothing is appended.
		/// </summary>
		private void generateStoredProceduresForTable(StringBuilder stringBuilder)
		{
			if(cachedObject.GenerateInsertStoredProc == true)
			{
				stringBuilder.Append(StoredProcedure.Generate(StoredProcedureTypes.INSERT, sqlSMOHelper.Fields, sqlSMOHelper.Table, cachedObject));
				stringBuilder.Append(Environment.NewLine + Environment.NewLine); // two newline so that stored procedures are separated by a blank line
			}
									
			if(cachedObject.GenerateSelectStoredProc == true)
			{
				stringBuilder.Append(StoredProcedure.Generate(StoredProcedureTypes.SELECT, sqlSMOHelper.Fields, sqlSMOHelper.Table, cachedObject));
				stringBuilder.Append(Environment.NewLine + Environment.NewLine); // two newline so that stored procedures are separated by a blank line
			}

			if(cachedObject.GenerateUpdateStoredProc == true)
			{
				stringBuilder.Append(StoredProcedure.Generate(StoredProcedureTypes.UPDATE, sqlSMOHelper.Fields, sqlSMOHelper.Table, cachedObject));
				stringBuilder.Append(Environment.NewLine + Environment.NewLine); // two newline so that stored procedures are separated by a blank line
			}

			if(cachedObject.GenerateDeleteStoredProc == true)
			{
				stringBuilder.Append(StoredProcedure.Generate(StoredProcedureTypes.DELETE, sqlSMOHelper.Fields, sqlSMOHelper.Table, cachedObject));
				stringBuilder.Append(Environment.NewLine + Environment.NewLine); // two newline so that stored procedures are separated by a blank line
			}
		}
		#endregion

		#region getStoredProcedureTypeFromTreeNode(TreeNode treeNode)
		/// <summary>
		/// Text that matches none of the four cases falls back to INSERT.
		/// </summary>
		private StoredProcedureTypes getStoredProcedureTypeFromTreeNode(TreeNode treeNode)
		{
			StoredProcedureTypes storedProceduresType = StoredProcedureTypes.INSERT;

			switch (treeNode.Text)
			{
					case "INSERT Stored Procedure" :
						storedProceduresType = StoredProcedureTypes.INSERT;
						break;
					case "UPDATE Stored Procedure" :
						storedProceduresType = StoredProcedureTypes.UPDATE;
						break;
					case "SELECT Stored Procedure" :
						storedProceduresType = StoredProcedureTypes.SELECT;
						break;
					case "DELETE Stored Procedure" :
						storedProceduresType = StoredProcedureTypes.DELETE;
						break;
			}

			return storedProceduresType;
		}
		#endregion

		#region sqlServerLoginRadioButton_CheckedChanged (object sender, System.EventArgs e)
		private void sqlServerLoginRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			disableEnableLoginControls();
		}
		#endregion

		#region windowsLoginRadioButton_CheckedChanged (object sender, System.EventArgs e)
		private void windowsLoginRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			disableEnableLoginControls();
		}
		#endregion

		#region disableEnableLoginControls()
		/// <summary>
		/// The user and password controls are enabled only under SQL Server login. Both radio
		/// handlers call this, because either button's CheckedChanged can fire.
		/// </summary>
		private void disableEnableLoginControls()
		{
			bool enableDisableLoginControls = sqlServerLoginRadioButton.Checked;

			userNameLabel.Enabled = enableDisableLoginControls;
			txtUser.Enabled	= enableDisableLoginControls;
			passwordLabel.Enabled = enableDisableLoginControls;
			txtPassword.Enabled	= enableDisableLoginControls;
		}
		#endregion

		#region txtGeneratedCode_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		/// <summary>
		/// A new menu is built on each right-click. The Copy item comes first, so it is
		/// MenuItems[0], and appears only when the selection has non-space characters; Select All
		/// is always added.
		/// </summary>
		private void txtGeneratedCode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				ContextMenu generatedCodeContextMenu = new ContextMenu();

				if(txtGeneratedCode.SelectedText.Trim().Length > 0)
				{
					generatedCodeContextMenu.MenuItems.Add(CommonFunction.GetDecryptedString("0oQA23i5EJI=", CommonFunction.MagicKey), new EventHandler(onCopyGeneratedCode));
					
					// Unregistered copies see the Copy item disabled.
					if(cachedObject.IsRegistered == false)
					{
						generatedCodeContextMenu.MenuItems[0].Enabled = false;
					}
				}

				// Menu item texts are decrypted at runtime.
				generatedCodeContextMenu.MenuItems.Add(CommonFunction.GetDecryptedString("op0qoFWZW27SUsBAJd4dqA==", CommonFunction.MagicKey), new EventHandler(onSelectAllGeneratedCode));
				txtGeneratedCode.ContextMenu = generatedCodeContextMenu;
				txtGeneratedCode.ContextMenu.Show(txtGeneratedCode, new Point(e.X + 5, e.Y));
			}
		}
		#endregion

		#region onCopyGeneratedCode (object sender, System.EventArgs e)
		private void onCopyGeneratedCode (object sender, System.EventArgs e)
		{
			// The menu is dropped after use and rebuilt on the next right-click.
			txtGeneratedCode.ContextMenu = null;
			copyTextToClipboard(txtGeneratedCode.SelectedText);
		}
		#endregion

		#region copyTextToClipboard(string selectedText)
		private void copyTextToClipboard(string selectedText)
		{
			// The selection passes through getEncryptedDecryptedString, which returns it as given.
			string textToCopy = getEncryptedDecryptedString(selectedText);
			// The second parameter tells the method whether to remain available after the application exits
			Clipboard.SetDataObject(textToCopy, true);
		}
		#endregion

		#region getEncryptedDecryptedString(string selectedText)
		/// <summary>
		/// In both branches the return value is the argument itself. The registered branch derives
		/// keys from ReferenceNumber, the machine name and the ProductID, UserName and UserKey
		/// values, and runs an encrypt and a decrypt with them.
		/// </summary>
		private string getEncryptedDecryptedString(string selectedText)
		{
			if(cachedObject.IsRegistered == true)
			{
				string tempString = "Cls8n83eBoJhcC0z3de1dz7";
				CryptoSymmetric cryptoSymmetrc = new CryptoSymmetric(cachedObject.ReferenceNumber);
				string encryptedTempString = cryptoSymmetrc.EncryptString(tempString);

				CryptoSymmetric cryptoSymmetrc2 = new CryptoSymmetric(Environment.MachineName.Trim());
				string key = cryptoSymmetrc2.EncryptString(cachedObject.ProductID + cachedObject.UserName + cachedObject.UserKey);

				CryptoSymmetric cryptoSymmetrc3 = new CryptoSymmetric(key);
				tempString = cryptoSymmetrc3.DecryptString(encryptedTempString);
			}

			return selectedText;
		}
		#endregion

		#region onSelectAllGeneratedCode (object sender, System.EventArgs e)
		private void onSelectAllGeneratedCode (object sender, System.EventArgs e)
		{
			txtGeneratedCode.SelectAll();
		}
		#endregion

		#region executeScriptButton_Click (object sender, System.EventArgs e)
		/// <summary>
		/// Checks run in order: registration, a current database, a non-blank selection, then a
		/// Yes/No confirmation.
		/// </summary>
		private void executeScriptButton_Click(object sender, System.EventArgs e)
		{
			if(cachedObject.IsRegistered == true)
			{
				// This is the database last set by expansion or generation, which need not be the
				// one highlighted in the tree.
				if(sqlSMOHelper.Database != "" && sqlSMOHelper.Database != null)
				{
					if(txtGeneratedCode.SelectedText.Trim() != "")
					{
						DialogResult dialogResult = MessageBox.Show("Execute script against " + sqlSMOHelper.Database + " database?",
							"Script Execution Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						if(dialogResult == DialogResult.Yes)
						{
							try
							{
								ConnectToServer();
								// Reconnects with the current controls, then adds a USE line that
								// brackets the name with each "]" doubled. For example, my]db
								// gives USE [my]]db], followed by GO and the trimmed selection.
								sqlSMOHelper.ExecuteScript("USE [" + sqlSMOHelper.Database.Replace("]", "]]") + "]" + Environment.NewLine + "GO" + Environment.NewLine + getEncryptedDecryptedString(txtGeneratedCode.SelectedText.Trim()));
								MessageBox.Show("Script was executed successfully!", "Script Execution Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							catch(Exception ex)
							{
								MessageBox.Show("Error occurred in execution of scrip. Error Message: " + ex.Message);
							}
						}
					}
					else
					{
						MessageBox.Show("Please select text to execute.", "Select Text", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					MessageBox.Show("Please select a database.", "Database Not Selected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				// The message text and caption for the unregistered case are decrypted at runtime.
				MessageBox.Show(CommonFunction.GetDecryptedString("0RM+fNbd1WpW74iMqvQ/xSRY7pWXa5GVnvveManCls8n83eBoJhcC0z3de1dz7j1Qe4cQ+FIiy9M+Oi+A/BnB6kXnMLx9Vab", CommonFunction.MagicKey),
					CommonFunction.GetDecryptedString("mB0k7VQ87ZH601cwKPH3DOxd+DzxKA7i", CommonFunction.MagicKey), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		#endregion

		#region optionsMenuItem_Click (object sender, System.EventArgs e)
		private void optionsMenuItem_Click(object sender, System.EventArgs e)
		{
			// The dialog receives the same cachedObject that tree building and generation read.
			OptionsForm options = new OptionsForm(cachedObject);
			options.ShowDialog(this);
		}
		#endregion

		#region exitMenuItem_Click (object sender, System.EventArgs e)
		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		#endregion

		#region licenseMenuItem_Click (object sender, System.EventArgs e)
		private void licenseMenuItem_Click(object sender, System.EventArgs e)
		{
			// The trial notices are refreshed afterwards, since an OK in the license dialog may
			// change IsRegistered.
			displayLicenseForm();
			displayOrHideTrialVersionControls();
		}
		#endregion

		#region websiteLinkLabel_LinkClicked (object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		private void websiteLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor.example/");
		}
		#endregion

		#region MainForm_Load(object sender, System.EventArgs e)
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Runs after the constructor, so focus lands on the server box once the form is shown.
			selServers.Focus();
		}
		#endregion

		#region aboutMenuItem_Click(object sender, System.EventArgs e)
		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			string versionNumberString = version.Major.ToString() + "." +
				version.Minor.ToString() + "." + version.Build.ToString();

			SharedComponents.AboutForm aboutForm = new SharedComponents.AboutForm("EZStoredProc", cachedObject.UserName, versionNumberString, this.Icon);
			aboutForm.ShowDialog(this);
		}
		#endregion

		#region usersGuideMenuItem_Click(object sender, System.EventArgs e)
		private void usersGuideMenuItem_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor.example/ezStoredProc/usersGuide.aspx");
		}
		#endregion

		#region txtGeneratedCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// While unregistered, the key message never reaches the text box, so typing, deleting and
		/// keyboard shortcuts there have no effect.
		/// </summary>
		private void txtGeneratedCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(cachedObject.IsRegistered == false)
			{
				e.SuppressKeyPress = true;
			}
		}
		#endregion
	}
}	
#endregion
