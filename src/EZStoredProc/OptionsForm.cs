/*
 * Shows a modal options dialog for generating stored procedures and keeps its settings in the
 * shared CachedObject. The constructor builds the controls with their designer defaults, then
 * copies the cached values over them. The CheckedChanged handlers keep at least one generate
 * option and at least one WHERE-clause key option checked, and they enable or disable the
 * dependent text boxes. OK copies every control back into the cached object and then writes each
 * value through RegHelper. Cancel only closes the form, so neither the cached object nor the
 * registry changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace EZStoredProc
{
	public class OptionsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Settings object passed in by the caller. populateControls reads the starting values from
		/// it, and setCachedObject writes the user's choices back into it when OK is clicked.
		/// </summary>
		CachedObject cachedObject;
		private System.Windows.Forms.CheckBox addSquareBracketsToTableNameCheckBox;
		private System.Windows.Forms.CheckBox addSquareBracketsToStoredProcNameCheckBox;
		private System.Windows.Forms.CheckBox addSquareBracketsToRoleOrUserNameCheckBox;
		private System.Windows.Forms.CheckBox generateGrantExecCheckBox;
		private System.Windows.Forms.Label grantExecuteToUserLabel;
		private System.Windows.Forms.TextBox grantExecuteToUserTextBox;
		private System.Windows.Forms.CheckBox generateInsertCheckBox;
		private System.Windows.Forms.CheckBox generateSelectCheckBox;
		private System.Windows.Forms.CheckBox generateUpdateCheckBox;
		private System.Windows.Forms.CheckBox generateDeleteCheckBox;
		private System.Windows.Forms.CheckBox generateSelectScopeIdentityCheckBox;
		private System.Windows.Forms.CheckBox useIdentityFieldInWhereClauseCheckBox;
		private System.Windows.Forms.CheckBox usePrimaryKeyInWhereClauseCheckBox;
		private System.Windows.Forms.TabControl optionsTabControl;
		private System.Windows.Forms.TabPage squareBracketsTabPage;
		private System.Windows.Forms.TabPage storedProcTabPage;
		private System.Windows.Forms.TabPage GrantExecTabPage;
		private System.Windows.Forms.TabPage returnIdentityValueTabPage;
		private System.Windows.Forms.TabPage whereClauseTabPage;
		private System.Windows.Forms.TextBox storedProcPrefixTextBox;
		private System.Windows.Forms.Label storedProcPrefixLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox addDBOToStoredProcCheckBox;
		private System.Windows.Forms.CheckBox addDBOToTableCheckBox;
		private System.Windows.Forms.TextBox suffixForSelectStoredProcTextBox;
		private System.Windows.Forms.Label suffixSelectLabel;
		private System.Windows.Forms.Label suffixInsertLabel;
		private System.Windows.Forms.TextBox suffixForInsertStoredProcTextBox;
		private System.Windows.Forms.Label suffixUpdateLabel;
		private System.Windows.Forms.TextBox suffixForUpdateStoredProcTextBox;
		private System.Windows.Forms.Label suffixDeleteLabel;
		private System.Windows.Forms.TextBox suffixForDeleteStoredProcTextBox;
		private System.Windows.Forms.CheckBox addSquareBracketsToFieldNameCheckBox;
		private System.Windows.Forms.CheckBox defaultInputParametersToNullCheckBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region constructor to initilize
		/// <summary>
		/// InitializeComponent must run first because it creates the controls that populateControls
		/// fills. The designer defaults it sets (all boxes checked, "public", "sproc_" and the
		/// suffixes) are then overwritten by the cached values.
		/// </summary>
		public OptionsForm(CachedObject cachedObject)
		{
			//save the passed in parameter
			this.cachedObject = cachedObject;

			//initialize the InitializeComponent method
			InitializeComponent();

			#region set the icon for the form
			// The icon comes from MainForm's resources under the designer's "$this.Icon" key, so
			// this dialog shows the same icon as the main window.
			ResourceManager resources = new ResourceManager(typeof(MainForm));
			//get the icon
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			#endregion

			//populate all the controls
			populateControls();
		}
		#endregion

		#region implementating graceful disposal of components
		/// <summary>
		/// components stays null unless the designer adds components to it, so the null check is
		/// needed before disposing. Owned components are released only on an explicit dispose, not
		/// during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.addSquareBracketsToTableNameCheckBox = new System.Windows.Forms.CheckBox();
			this.addSquareBracketsToStoredProcNameCheckBox = new System.Windows.Forms.CheckBox();
			this.addSquareBracketsToRoleOrUserNameCheckBox = new System.Windows.Forms.CheckBox();
			this.generateGrantExecCheckBox = new System.Windows.Forms.CheckBox();
			this.grantExecuteToUserLabel = new System.Windows.Forms.Label();
			this.grantExecuteToUserTextBox = new System.Windows.Forms.TextBox();
			this.generateInsertCheckBox = new System.Windows.Forms.CheckBox();
			this.generateSelectCheckBox = new System.Windows.Forms.CheckBox();
			this.generateUpdateCheckBox = new System.Windows.Forms.CheckBox();
			this.generateDeleteCheckBox = new System.Windows.Forms.CheckBox();
			this.generateSelectScopeIdentityCheckBox = new System.Windows.Forms.CheckBox();
			this.useIdentityFieldInWhereClauseCheckBox = new System.Windows.Forms.CheckBox();
			this.usePrimaryKeyInWhereClauseCheckBox = new System.Windows.Forms.CheckBox();
			this.optionsTabControl = new System.Windows.Forms.TabControl();
			this.squareBracketsTabPage = new System.Windows.Forms.TabPage();
			this.addDBOToTableCheckBox = new System.Windows.Forms.CheckBox();
			this.addDBOToStoredProcCheckBox = new System.Windows.Forms.CheckBox();
			this.storedProcTabPage = new System.Windows.Forms.TabPage();
			this.suffixDeleteLabel = new System.Windows.Forms.Label();
			this.suffixForDeleteStoredProcTextBox = new System.Windows.Forms.TextBox();
			this.suffixUpdateLabel = new System.Windows.Forms.Label();
			this.suffixForUpdateStoredProcTextBox = new System.Windows.Forms.TextBox();
			this.suffixInsertLabel = new System.Windows.Forms.Label();
			this.suffixForInsertStoredProcTextBox = new System.Windows.Forms.TextBox();
			this.suffixSelectLabel = new System.Windows.Forms.Label();
			this.suffixForSelectStoredProcTextBox = new System.Windows.Forms.TextBox();
			this.storedProcPrefixTextBox = new System.Windows.Forms.TextBox();
			this.storedProcPrefixLabel = new System.Windows.Forms.Label();
			this.GrantExecTabPage = new System.Windows.Forms.TabPage();
			this.returnIdentityValueTabPage = new System.Windows.Forms.TabPage();
			this.whereClauseTabPage = new System.Windows.Forms.TabPage();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.addSquareBracketsToFieldNameCheckBox = new System.Windows.Forms.CheckBox();
			this.defaultInputParametersToNullCheckBox = new System.Windows.Forms.CheckBox();
			this.optionsTabControl.SuspendLayout();
			this.squareBracketsTabPage.SuspendLayout();
			this.storedProcTabPage.SuspendLayout();
			this.GrantExecTabPage.SuspendLayout();
			this.returnIdentityValueTabPage.SuspendLayout();
			this.whereClauseTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// addSquareBracketsToTableNameCheckBox
			// 
			this.addSquareBracketsToTableNameCheckBox.Checked = true;
			this.addSquareBracketsToTableNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addSquareBracketsToTableNameCheckBox.Location = new System.Drawing.Point(16, 6);
			this.addSquareBracketsToTableNameCheckBox.Name = "addSquareBracketsToTableNameCheckBox";
			this.addSquareBracketsToTableNameCheckBox.Size = new System.Drawing.Size(192, 16);
			this.addSquareBracketsToTableNameCheckBox.TabIndex = 0;
			this.addSquareBracketsToTableNameCheckBox.Text = "Put [ ] around table name.";
			// 
			// addSquareBracketsToStoredProcNameCheckBox
			// 
			this.addSquareBracketsToStoredProcNameCheckBox.Checked = true;
			this.addSquareBracketsToStoredProcNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addSquareBracketsToStoredProcNameCheckBox.Location = new System.Drawing.Point(16, 46);
			this.addSquareBracketsToStoredProcNameCheckBox.Name = "addSquareBracketsToStoredProcNameCheckBox";
			this.addSquareBracketsToStoredProcNameCheckBox.Size = new System.Drawing.Size(224, 16);
			this.addSquareBracketsToStoredProcNameCheckBox.TabIndex = 2;
			this.addSquareBracketsToStoredProcNameCheckBox.Text = "Put [ ] around stored procedure name.";
			// 
			// addSquareBracketsToRoleOrUserNameCheckBox
			// 
			this.addSquareBracketsToRoleOrUserNameCheckBox.Checked = true;
			this.addSquareBracketsToRoleOrUserNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addSquareBracketsToRoleOrUserNameCheckBox.Location = new System.Drawing.Point(16, 26);
			this.addSquareBracketsToRoleOrUserNameCheckBox.Name = "addSquareBracketsToRoleOrUserNameCheckBox";
			this.addSquareBracketsToRoleOrUserNameCheckBox.Size = new System.Drawing.Size(312, 16);
			this.addSquareBracketsToRoleOrUserNameCheckBox.TabIndex = 1;
			this.addSquareBracketsToRoleOrUserNameCheckBox.Text = "Put [ ] around role/user name in Grant Execute statement.";
			// 
			// generateGrantExecCheckBox
			// 
			this.generateGrantExecCheckBox.Checked = true;
			this.generateGrantExecCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateGrantExecCheckBox.Location = new System.Drawing.Point(16, 24);
			this.generateGrantExecCheckBox.Name = "generateGrantExecCheckBox";
			this.generateGrantExecCheckBox.Size = new System.Drawing.Size(360, 16);
			this.generateGrantExecCheckBox.TabIndex = 3;
			this.generateGrantExecCheckBox.Text = "Generate \"Grant Execute\" statement for each stored procedure";
			this.generateGrantExecCheckBox.CheckedChanged += new System.EventHandler(this.generateGrantExecCheckBox_CheckedChanged);
			// 
			// grantExecuteToUserLabel
			// 
			this.grantExecuteToUserLabel.Location = new System.Drawing.Point(32, 56);
			this.grantExecuteToUserLabel.Name = "grantExecuteToUserLabel";
			this.grantExecuteToUserLabel.Size = new System.Drawing.Size(184, 16);
			this.grantExecuteToUserLabel.TabIndex = 4;
			this.grantExecuteToUserLabel.Text = "Grant Execute access to user/role:";
			// 
			// grantExecuteToUserTextBox
			// 
			this.grantExecuteToUserTextBox.Location = new System.Drawing.Point(208, 56);
			this.grantExecuteToUserTextBox.Name = "grantExecuteToUserTextBox";
			this.grantExecuteToUserTextBox.Size = new System.Drawing.Size(96, 20);
			this.grantExecuteToUserTextBox.TabIndex = 5;
			this.grantExecuteToUserTextBox.Text = "public";
			// 
			// generateInsertCheckBox
			// 
			this.generateInsertCheckBox.Checked = true;
			this.generateInsertCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateInsertCheckBox.Location = new System.Drawing.Point(16, 45);
			this.generateInsertCheckBox.Name = "generateInsertCheckBox";
			this.generateInsertCheckBox.Size = new System.Drawing.Size(216, 16);
			this.generateInsertCheckBox.TabIndex = 2;
			this.generateInsertCheckBox.Text = "Generate INSERT stored procedures.";
			this.generateInsertCheckBox.CheckedChanged += new System.EventHandler(this.generateInsertCheckBox_CheckedChanged);
			// 
			// generateSelectCheckBox
			// 
			this.generateSelectCheckBox.Checked = true;
			this.generateSelectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateSelectCheckBox.Location = new System.Drawing.Point(16, 67);
			this.generateSelectCheckBox.Name = "generateSelectCheckBox";
			this.generateSelectCheckBox.Size = new System.Drawing.Size(216, 16);
			this.generateSelectCheckBox.TabIndex = 4;
			this.generateSelectCheckBox.Text = "Generate SELECT stored procedures.";
			this.generateSelectCheckBox.CheckedChanged += new System.EventHandler(this.generateSelectCheckBox_CheckedChanged);
			// 
			// generateUpdateCheckBox
			// 
			this.generateUpdateCheckBox.Checked = true;
			this.generateUpdateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateUpdateCheckBox.Location = new System.Drawing.Point(16, 90);
			this.generateUpdateCheckBox.Name = "generateUpdateCheckBox";
			this.generateUpdateCheckBox.Size = new System.Drawing.Size(224, 16);
			this.generateUpdateCheckBox.TabIndex = 6;
			this.generateUpdateCheckBox.Text = "Generate UPDATE stored procedures.";
			this.generateUpdateCheckBox.CheckedChanged += new System.EventHandler(this.generateUpdateCheckBox_CheckedChanged);
			// 
			// generateDeleteCheckBox
			// 
			this.generateDeleteCheckBox.Checked = true;
			this.generateDeleteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateDeleteCheckBox.Location = new System.Drawing.Point(16, 113);
			this.generateDeleteCheckBox.Name = "generateDeleteCheckBox";
			this.generateDeleteCheckBox.Size = new System.Drawing.Size(216, 16);
			this.generateDeleteCheckBox.TabIndex = 8;
			this.generateDeleteCheckBox.Text = "Generate DELETE stored procedures.";
			this.generateDeleteCheckBox.CheckedChanged += new System.EventHandler(this.generateDeleteCheckBox_CheckedChanged);
			// 
			// generateSelectScopeIdentityCheckBox
			// 
			this.generateSelectScopeIdentityCheckBox.Checked = true;
			this.generateSelectScopeIdentityCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.generateSelectScopeIdentityCheckBox.Location = new System.Drawing.Point(16, 16);
			this.generateSelectScopeIdentityCheckBox.Name = "generateSelectScopeIdentityCheckBox";
			this.generateSelectScopeIdentityCheckBox.Size = new System.Drawing.Size(392, 40);
			this.generateSelectScopeIdentityCheckBox.TabIndex = 10;
			this.generateSelectScopeIdentityCheckBox.Text = "Generate \"Select Scope_Identity()\" statement for INSERT stored procedures (if iden" +
				"tity field exists).";
			// 
			// useIdentityFieldInWhereClauseCheckBox
			// 
			this.useIdentityFieldInWhereClauseCheckBox.Checked = true;
			this.useIdentityFieldInWhereClauseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.useIdentityFieldInWhereClauseCheckBox.Location = new System.Drawing.Point(16, 16);
			this.useIdentityFieldInWhereClauseCheckBox.Name = "useIdentityFieldInWhereClauseCheckBox";
			this.useIdentityFieldInWhereClauseCheckBox.Size = new System.Drawing.Size(368, 40);
			this.useIdentityFieldInWhereClauseCheckBox.TabIndex = 11;
			this.useIdentityFieldInWhereClauseCheckBox.Text = "Use Identity field (if exists) in WHERE clause for SELECT, UPDATE, and DELETE stor" +
				"ed procedures.";
			this.useIdentityFieldInWhereClauseCheckBox.CheckedChanged += new System.EventHandler(this.useIdentityFieldInWhereClauseCheckBox_CheckedChanged);
			// 
			// usePrimaryKeyInWhereClauseCheckBox
			// 
			this.usePrimaryKeyInWhereClauseCheckBox.Checked = true;
			this.usePrimaryKeyInWhereClauseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.usePrimaryKeyInWhereClauseCheckBox.Location = new System.Drawing.Point(16, 64);
			this.usePrimaryKeyInWhereClauseCheckBox.Name = "usePrimaryKeyInWhereClauseCheckBox";
			this.usePrimaryKeyInWhereClauseCheckBox.Size = new System.Drawing.Size(368, 32);
			this.usePrimaryKeyInWhereClauseCheckBox.TabIndex = 12;
			this.usePrimaryKeyInWhereClauseCheckBox.Text = "Use primary key or composite keys (if exist) in WHERE clause for SELECT, UPDATE, " +
				"and DELETE stored procedures.";
			this.usePrimaryKeyInWhereClauseCheckBox.CheckedChanged += new System.EventHandler(this.usePrimaryKeyInWhereClauseCheckBox_CheckedChanged);
			// 
			// optionsTabControl
			// 
			this.optionsTabControl.Controls.Add(this.squareBracketsTabPage);
			this.optionsTabControl.Controls.Add(this.storedProcTabPage);
			this.optionsTabControl.Controls.Add(this.GrantExecTabPage);
			this.optionsTabControl.Controls.Add(this.returnIdentityValueTabPage);
			this.optionsTabControl.Controls.Add(this.whereClauseTabPage);
			this.optionsTabControl.Location = new System.Drawing.Point(8, 8);
			this.optionsTabControl.Name = "optionsTabControl";
			this.optionsTabControl.SelectedIndex = 0;
			this.optionsTabControl.Size = new System.Drawing.Size(448, 178);
			this.optionsTabControl.TabIndex = 0;
			// 
			// squareBracketsTabPage
			// 
			this.squareBracketsTabPage.Controls.Add(this.defaultInputParametersToNullCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addSquareBracketsToFieldNameCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addDBOToTableCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addDBOToStoredProcCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addSquareBracketsToTableNameCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addSquareBracketsToRoleOrUserNameCheckBox);
			this.squareBracketsTabPage.Controls.Add(this.addSquareBracketsToStoredProcNameCheckBox);
			this.squareBracketsTabPage.Location = new System.Drawing.Point(4, 22);
			this.squareBracketsTabPage.Name = "squareBracketsTabPage";
			this.squareBracketsTabPage.Size = new System.Drawing.Size(440, 152);
			this.squareBracketsTabPage.TabIndex = 0;
			this.squareBracketsTabPage.Text = "Formatting";
			// 
			// addDBOToTableCheckBox
			// 
			this.addDBOToTableCheckBox.Checked = true;
			this.addDBOToTableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addDBOToTableCheckBox.Location = new System.Drawing.Point(16, 106);
			this.addDBOToTableCheckBox.Name = "addDBOToTableCheckBox";
			this.addDBOToTableCheckBox.Size = new System.Drawing.Size(224, 16);
			this.addDBOToTableCheckBox.TabIndex = 4;
			this.addDBOToTableCheckBox.Text = "Use \'dbo\' for tables.";
			// 
			// addDBOToStoredProcCheckBox
			// 
			this.addDBOToStoredProcCheckBox.Checked = true;
			this.addDBOToStoredProcCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addDBOToStoredProcCheckBox.Location = new System.Drawing.Point(16, 86);
			this.addDBOToStoredProcCheckBox.Name = "addDBOToStoredProcCheckBox";
			this.addDBOToStoredProcCheckBox.Size = new System.Drawing.Size(224, 16);
			this.addDBOToStoredProcCheckBox.TabIndex = 3;
			this.addDBOToStoredProcCheckBox.Text = "Use \'dbo\' for stored procedures.";
			// 
			// storedProcTabPage
			// 
			this.storedProcTabPage.Controls.Add(this.suffixDeleteLabel);
			this.storedProcTabPage.Controls.Add(this.suffixForDeleteStoredProcTextBox);
			this.storedProcTabPage.Controls.Add(this.suffixUpdateLabel);
			this.storedProcTabPage.Controls.Add(this.suffixForUpdateStoredProcTextBox);
			this.storedProcTabPage.Controls.Add(this.suffixInsertLabel);
			this.storedProcTabPage.Controls.Add(this.suffixForInsertStoredProcTextBox);
			this.storedProcTabPage.Controls.Add(this.suffixSelectLabel);
			this.storedProcTabPage.Controls.Add(this.suffixForSelectStoredProcTextBox);
			this.storedProcTabPage.Controls.Add(this.storedProcPrefixTextBox);
			this.storedProcTabPage.Controls.Add(this.storedProcPrefixLabel);
			this.storedProcTabPage.Controls.Add(this.generateInsertCheckBox);
			this.storedProcTabPage.Controls.Add(this.generateSelectCheckBox);
			this.storedProcTabPage.Controls.Add(this.generateUpdateCheckBox);
			this.storedProcTabPage.Controls.Add(this.generateDeleteCheckBox);
			this.storedProcTabPage.Location = new System.Drawing.Point(4, 22);
			this.storedProcTabPage.Name = "storedProcTabPage";
			this.storedProcTabPage.Size = new System.Drawing.Size(440, 152);
			this.storedProcTabPage.TabIndex = 1;
			this.storedProcTabPage.Text = "Output Stored Proc";
			// 
			// suffixDeleteLabel
			// 
			this.suffixDeleteLabel.Location = new System.Drawing.Point(248, 113);
			this.suffixDeleteLabel.Name = "suffixDeleteLabel";
			this.suffixDeleteLabel.Size = new System.Drawing.Size(40, 16);
			this.suffixDeleteLabel.TabIndex = 26;
			this.suffixDeleteLabel.Text = "Suffix:";
			// 
			// suffixForDeleteStoredProcTextBox
			// 
			this.suffixForDeleteStoredProcTextBox.Location = new System.Drawing.Point(296, 109);
			this.suffixForDeleteStoredProcTextBox.Name = "suffixForDeleteStoredProcTextBox";
			this.suffixForDeleteStoredProcTextBox.Size = new System.Drawing.Size(64, 20);
			this.suffixForDeleteStoredProcTextBox.TabIndex = 9;
			this.suffixForDeleteStoredProcTextBox.Text = "Delete";
			// 
			// suffixUpdateLabel
			// 
			this.suffixUpdateLabel.Location = new System.Drawing.Point(248, 90);
			this.suffixUpdateLabel.Name = "suffixUpdateLabel";
			this.suffixUpdateLabel.Size = new System.Drawing.Size(40, 16);
			this.suffixUpdateLabel.TabIndex = 24;
			this.suffixUpdateLabel.Text = "Suffix:";
			// 
			// suffixForUpdateStoredProcTextBox
			// 
			this.suffixForUpdateStoredProcTextBox.Location = new System.Drawing.Point(296, 86);
			this.suffixForUpdateStoredProcTextBox.Name = "suffixForUpdateStoredProcTextBox";
			this.suffixForUpdateStoredProcTextBox.Size = new System.Drawing.Size(64, 20);
			this.suffixForUpdateStoredProcTextBox.TabIndex = 7;
			this.suffixForUpdateStoredProcTextBox.Text = "Update";
			// 
			// suffixInsertLabel
			// 
			this.suffixInsertLabel.Location = new System.Drawing.Point(248, 45);
			this.suffixInsertLabel.Name = "suffixInsertLabel";
			this.suffixInsertLabel.Size = new System.Drawing.Size(40, 16);
			this.suffixInsertLabel.TabIndex = 22;
			this.suffixInsertLabel.Text = "Suffix:";
			// 
			// suffixForInsertStoredProcTextBox
			// 
			this.suffixForInsertStoredProcTextBox.Location = new System.Drawing.Point(296, 41);
			this.suffixForInsertStoredProcTextBox.Name = "suffixForInsertStoredProcTextBox";
			this.suffixForInsertStoredProcTextBox.Size = new System.Drawing.Size(64, 20);
			this.suffixForInsertStoredProcTextBox.TabIndex = 3;
			this.suffixForInsertStoredProcTextBox.Text = "Insert";
			// 
			// suffixSelectLabel
			// 
			this.suffixSelectLabel.Location = new System.Drawing.Point(248, 67);
			this.suffixSelectLabel.Name = "suffixSelectLabel";
			this.suffixSelectLabel.Size = new System.Drawing.Size(40, 16);
			this.suffixSelectLabel.TabIndex = 20;
			this.suffixSelectLabel.Text = "Suffix:";
			// 
			// suffixForSelectStoredProcTextBox
			// 
			this.suffixForSelectStoredProcTextBox.Location = new System.Drawing.Point(296, 63);
			this.suffixForSelectStoredProcTextBox.Name = "suffixForSelectStoredProcTextBox";
			this.suffixForSelectStoredProcTextBox.Size = new System.Drawing.Size(64, 20);
			this.suffixForSelectStoredProcTextBox.TabIndex = 5;
			this.suffixForSelectStoredProcTextBox.Text = "Select";
			// 
			// storedProcPrefixTextBox
			// 
			this.storedProcPrefixTextBox.Location = new System.Drawing.Point(296, 17);
			this.storedProcPrefixTextBox.Name = "storedProcPrefixTextBox";
			this.storedProcPrefixTextBox.Size = new System.Drawing.Size(64, 20);
			this.storedProcPrefixTextBox.TabIndex = 1;
			this.storedProcPrefixTextBox.Text = "sproc_";
			// 
			// storedProcPrefixLabel
			// 
			this.storedProcPrefixLabel.Location = new System.Drawing.Point(92, 21);
			this.storedProcPrefixLabel.Name = "storedProcPrefixLabel";
			this.storedProcPrefixLabel.Size = new System.Drawing.Size(200, 16);
			this.storedProcPrefixLabel.TabIndex = 0;
			this.storedProcPrefixLabel.Text = "Add this prefix to all stored procedures:";
			// 
			// GrantExecTabPage
			// 
			this.GrantExecTabPage.Controls.Add(this.generateGrantExecCheckBox);
			this.GrantExecTabPage.Controls.Add(this.grantExecuteToUserTextBox);
			this.GrantExecTabPage.Controls.Add(this.grantExecuteToUserLabel);
			this.GrantExecTabPage.Location = new System.Drawing.Point(4, 22);
			this.GrantExecTabPage.Name = "GrantExecTabPage";
			this.GrantExecTabPage.Size = new System.Drawing.Size(440, 152);
			this.GrantExecTabPage.TabIndex = 3;
			this.GrantExecTabPage.Text = "Grant Exec";
			// 
			// returnIdentityValueTabPage
			// 
			this.returnIdentityValueTabPage.Controls.Add(this.generateSelectScopeIdentityCheckBox);
			this.returnIdentityValueTabPage.Location = new System.Drawing.Point(4, 22);
			this.returnIdentityValueTabPage.Name = "returnIdentityValueTabPage";
			this.returnIdentityValueTabPage.Size = new System.Drawing.Size(440, 152);
			this.returnIdentityValueTabPage.TabIndex = 4;
			this.returnIdentityValueTabPage.Text = "Return Identity Value";
			// 
			// whereClauseTabPage
			// 
			this.whereClauseTabPage.Controls.Add(this.useIdentityFieldInWhereClauseCheckBox);
			this.whereClauseTabPage.Controls.Add(this.usePrimaryKeyInWhereClauseCheckBox);
			this.whereClauseTabPage.Location = new System.Drawing.Point(4, 22);
			this.whereClauseTabPage.Name = "whereClauseTabPage";
			this.whereClauseTabPage.Size = new System.Drawing.Size(440, 152);
			this.whereClauseTabPage.TabIndex = 5;
			this.whereClauseTabPage.Text = "WHERE Clause";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(280, 192);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(376, 192);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// addSquareBracketsToFieldNameCheckBox
			// 
			this.addSquareBracketsToFieldNameCheckBox.Checked = true;
			this.addSquareBracketsToFieldNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.addSquareBracketsToFieldNameCheckBox.Location = new System.Drawing.Point(16, 66);
			this.addSquareBracketsToFieldNameCheckBox.Name = "addSquareBracketsToFieldNameCheckBox";
			this.addSquareBracketsToFieldNameCheckBox.Size = new System.Drawing.Size(159, 16);
			this.addSquareBracketsToFieldNameCheckBox.TabIndex = 5;
			this.addSquareBracketsToFieldNameCheckBox.Text = "Put [ ] around field name.";
			// 
			// defaultInputParametersToNullCheckBox
			// 
			this.defaultInputParametersToNullCheckBox.Checked = true;
			this.defaultInputParametersToNullCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.defaultInputParametersToNullCheckBox.Location = new System.Drawing.Point(16, 126);
			this.defaultInputParametersToNullCheckBox.Name = "defaultInputParametersToNullCheckBox";
			this.defaultInputParametersToNullCheckBox.Size = new System.Drawing.Size(332, 16);
			this.defaultInputParametersToNullCheckBox.TabIndex = 28;
			this.defaultInputParametersToNullCheckBox.Text = "Default all input parameters to Null for Insert or Update.";
			// 
			// OptionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(466, 223);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.optionsTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.optionsTabControl.ResumeLayout(false);
			this.squareBracketsTabPage.ResumeLayout(false);
			this.storedProcTabPage.ResumeLayout(false);
			this.storedProcTabPage.PerformLayout();
			this.GrantExecTabPage.ResumeLayout(false);
			this.GrantExecTabPage.PerformLayout();
			this.returnIdentityValueTabPage.ResumeLayout(false);
			this.whereClauseTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region method to initilize the controls / populate with defaults
		/// <summary>
		/// Setting Checked raises CheckedChanged for every box whose value changes, so the
		/// interlock handlers run during loading. For example, if all four cached generate flags
		/// are false, Insert, Select and Update switch off while the others are still true, but
		/// clearing Delete would leave none checked, so its handler forces Delete back on.
		/// </summary>
		private void populateControls()
		{
			addSquareBracketsToTableNameCheckBox.Checked = cachedObject.AddSquareBracketsToTable;
			addSquareBracketsToRoleOrUserNameCheckBox.Checked = cachedObject.AddSquareBracketsToRole;
			addSquareBracketsToStoredProcNameCheckBox.Checked = cachedObject.AddSquareBracketsToStorecProc;
			addSquareBracketsToFieldNameCheckBox.Checked = cachedObject.AddSquareBracketsToField;

			addDBOToStoredProcCheckBox.Checked = cachedObject.AddDBOToStoredProc;
			addDBOToTableCheckBox.Checked = cachedObject.AddDBOToTable;

			storedProcPrefixTextBox.Text = cachedObject.StoredProcPrefix;

			generateInsertCheckBox.Checked = cachedObject.GenerateInsertStoredProc;
			generateSelectCheckBox.Checked = cachedObject.GenerateSelectStoredProc;
			generateUpdateCheckBox.Checked = cachedObject.GenerateUpdateStoredProc;
			generateDeleteCheckBox.Checked = cachedObject.GenerateDeleteStoredProc;

			suffixForInsertStoredProcTextBox.Text = cachedObject.SuffixForInsertStoredProc;
			suffixForSelectStoredProcTextBox.Text = cachedObject.SuffixForSelectStoredProc;
			suffixForUpdateStoredProcTextBox.Text = cachedObject.SuffixForUpdateStoredProc;
			suffixForDeleteStoredProcTextBox.Text = cachedObject.SuffixForDeleteStoredProc;

			defaultInputParametersToNullCheckBox.Checked = cachedObject.DefaultInputParametersToNull;

			generateGrantExecCheckBox.Checked = cachedObject.GenerateGrantExecuteStatement;
			grantExecuteToUserTextBox.Text = cachedObject.RoleOrUserNameToGrantExecuteTo;

			generateSelectScopeIdentityCheckBox.Checked = cachedObject.GenerateScopeIdentityForInsertStoredProc;
			useIdentityFieldInWhereClauseCheckBox.Checked = cachedObject.UseIdentityFieldInWhereClause;
			usePrimaryKeyInWhereClauseCheckBox.Checked = cachedObject.UsePrimaryKeysInWhereClause;

			// These calls are needed because a box whose cached value matches its designer default
			// raises no event. The enabled state is then synced to the loaded values either way.
			enableOrDisableGrantExecuteToUserControls();
			enableOrDisableSuffixTextBoxes();
		}

		/// <summary>
		/// Each suffix label and text box follows its generate check box. A disabled suffix keeps
		/// its text, and setCachedObject still saves it.
		/// </summary>
		private void enableOrDisableSuffixTextBoxes()
		{
			suffixInsertLabel.Enabled = generateInsertCheckBox.Checked;
			suffixForInsertStoredProcTextBox.Enabled = generateInsertCheckBox.Checked;

			suffixSelectLabel.Enabled = generateSelectCheckBox.Checked;
			suffixForSelectStoredProcTextBox.Enabled = generateSelectCheckBox.Checked;

			suffixUpdateLabel.Enabled = generateUpdateCheckBox.Checked;
			suffixForUpdateStoredProcTextBox.Enabled = generateUpdateCheckBox.Checked;

			suffixDeleteLabel.Enabled = generateDeleteCheckBox.Checked;
			suffixForDeleteStoredProcTextBox.Enabled = generateDeleteCheckBox.Checked;
		}
		#endregion

		#region controls event handler
		/// <summary>
		/// Nothing is copied to the cached object or the registry, so all edits in the dialog are
		/// discarded.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			//as this is a modal dialog box, close it when cancel is clicked
			this.Close();
		}

		/// <summary>
		/// setCachedObject must run before saveToRegistry, because saveToRegistry reads every value
		/// from the cached object rather than from the controls. The form closes even if saving
		/// failed, because saveToRegistry catches its own errors.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			//set the cacheObject
			setCachedObject();

			//save to the registry
			saveToRegistry();

			//close the form
			this.Close();
		}

		private void setCachedObject()
		{
			//set the variable in the CachedObject class to whatever the user has selected for each of the option
			cachedObject.AddSquareBracketsToTable = addSquareBracketsToTableNameCheckBox.Checked;
			cachedObject.AddSquareBracketsToStorecProc = addSquareBracketsToStoredProcNameCheckBox.Checked;
			cachedObject.AddSquareBracketsToField = addSquareBracketsToFieldNameCheckBox.Checked;
			cachedObject.AddSquareBracketsToRole = addSquareBracketsToRoleOrUserNameCheckBox.Checked;
			cachedObject.GenerateGrantExecuteStatement = generateGrantExecCheckBox.Checked;
			// This relies on GenerateGrantExecuteStatement having just been set on the line above.
			// With the box unchecked it stores "", and with the box checked and the text box empty
			// it stores "public".
			cachedObject.RoleOrUserNameToGrantExecuteTo = getUserOrRoleName(cachedObject.GenerateGrantExecuteStatement);
		
			cachedObject.AddDBOToStoredProc = addDBOToStoredProcCheckBox.Checked;
			cachedObject.AddDBOToTable = addDBOToTableCheckBox.Checked;

			cachedObject.GenerateSelectStoredProc = generateSelectCheckBox.Checked;
			cachedObject.GenerateInsertStoredProc = generateInsertCheckBox.Checked;
			cachedObject.GenerateUpdateStoredProc = generateUpdateCheckBox.Checked;
			cachedObject.GenerateDeleteStoredProc = generateDeleteCheckBox.Checked;

			cachedObject.SuffixForInsertStoredProc = suffixForInsertStoredProcTextBox.Text;
			cachedObject.SuffixForSelectStoredProc = suffixForSelectStoredProcTextBox.Text;
			cachedObject.SuffixForUpdateStoredProc = suffixForUpdateStoredProcTextBox.Text;
			cachedObject.SuffixForDeleteStoredProc = suffixForDeleteStoredProcTextBox.Text;

			cachedObject.DefaultInputParametersToNull = defaultInputParametersToNullCheckBox.Checked;

			cachedObject.GenerateScopeIdentityForInsertStoredProc = generateSelectScopeIdentityCheckBox.Checked;

			cachedObject.StoredProcPrefix = storedProcPrefixTextBox.Text;

			cachedObject.UseIdentityFieldInWhereClause = useIdentityFieldInWhereClauseCheckBox.Checked;
			cachedObject.UsePrimaryKeysInWhereClause = usePrimaryKeyInWhereClauseCheckBox.Checked;

		}

		/// <summary>
		/// The else belongs to the inner if, so a false flag always returns "". When a name is
		/// needed, only an exactly empty text falls back to "public". Whitespace or any other text
		/// is returned unchanged.
		/// </summary>
		private string getUserOrRoleName(bool needAUserOrRole)
		{
			string roleOrUserName="";

			if (needAUserOrRole)
				if(grantExecuteToUserTextBox.Text == "")
					roleOrUserName = "public";
				else
					roleOrUserName = grantExecuteToUserTextBox.Text;

			return roleOrUserName;
		}

		/// <summary>
		/// Each value set by setCachedObject is written under a key equal to its property name.
		/// Booleans are stored as the strings "True" or "False", and text values are stored as they
		/// are.
		/// </summary>
		private void saveToRegistry()
		{
			//save all to the registry
			try
			{
				RegHelper.SetRegistryValue("AddSquareBracketsToTable",cachedObject.AddSquareBracketsToTable.ToString());
				RegHelper.SetRegistryValue("AddSquareBracketsToStorecProc",cachedObject.AddSquareBracketsToStorecProc.ToString());
				RegHelper.SetRegistryValue("AddSquareBracketsToField", cachedObject.AddSquareBracketsToField.ToString());
				RegHelper.SetRegistryValue("AddSquareBracketsToRole",cachedObject.AddSquareBracketsToRole.ToString());
				RegHelper.SetRegistryValue("GenerateGrantExecuteStatement",cachedObject.GenerateGrantExecuteStatement.ToString());
				RegHelper.SetRegistryValue("RoleOrUserNameToGrantExecuteTo",cachedObject.RoleOrUserNameToGrantExecuteTo);

				RegHelper.SetRegistryValue("GenerateSelectStoredProc", cachedObject.GenerateSelectStoredProc.ToString());
				RegHelper.SetRegistryValue("GenerateInsertStoredProc",cachedObject.GenerateInsertStoredProc.ToString());
				RegHelper.SetRegistryValue("GenerateUpdateStoredProc",cachedObject.GenerateUpdateStoredProc.ToString());
				RegHelper.SetRegistryValue("GenerateDeleteStoredProc", cachedObject.GenerateDeleteStoredProc.ToString());

				RegHelper.SetRegistryValue("GenerateScopeIdentityForInsertStoredProc", cachedObject.GenerateScopeIdentityForInsertStoredProc.ToString());

				RegHelper.SetRegistryValue("StoredProcPrefix", cachedObject.StoredProcPrefix);

				RegHelper.SetRegistryValue("UseIdentityFieldInWhereClause", cachedObject.UseIdentityFieldInWhereClause.ToString());
				RegHelper.SetRegistryValue("UsePrimaryKeysInWhereClause", cachedObject.UsePrimaryKeysInWhereClause.ToString());

				RegHelper.SetRegistryValue("AddDBOToStoredProc", cachedObject.AddDBOToStoredProc.ToString());
				RegHelper.SetRegistryValue("AddDBOToTable", cachedObject.AddDBOToTable.ToString());

				RegHelper.SetRegistryValue("SuffixForInsertStoredProc", cachedObject.SuffixForInsertStoredProc);
				RegHelper.SetRegistryValue("SuffixForSelectStoredProc", cachedObject.SuffixForSelectStoredProc);
				RegHelper.SetRegistryValue("SuffixForUpdateStoredProc", cachedObject.SuffixForUpdateStoredProc);
				RegHelper.SetRegistryValue("SuffixForDeleteStoredProc", cachedObject.SuffixForDeleteStoredProc);

				RegHelper.SetRegistryValue("DefaultInputParametersToNull", cachedObject.DefaultInputParametersToNull.ToString());
			}
			catch(Exception ex)
			{
				MessageBox.Show("An error occurred. Error message: " + ex.Message);
			}
		}
		#endregion

		#region other events
		/// <summary>
		/// The grant label and text box are tied to this box and are refreshed on every change.
		/// </summary>
		private void generateGrantExecCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			enableOrDisableGrantExecuteToUserControls();
		}

		/// <summary>
		/// When the grant box is turned on with an empty name, the name is reset to "public". When
		/// it is turned off, the text is kept but disabled, and getUserOrRoleName then ignores it.
		/// </summary>
		private void enableOrDisableGrantExecuteToUserControls()
		{
			if (!generateGrantExecCheckBox.Checked)
			{
				grantExecuteToUserLabel.Enabled = false;
				grantExecuteToUserTextBox.Enabled = false;
			}
			else
			{
				//set the text box default to point to public
				if (grantExecuteToUserTextBox.Text == "")
					grantExecuteToUserTextBox.Text="public";

				grantExecuteToUserLabel.Enabled = true;
				grantExecuteToUserTextBox.Enabled = true;
			}
		}

		private void useIdentityFieldInWhereClauseCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOnKeyOptionIsSelected(sender);
		}

		private void usePrimaryKeyInWhereClauseCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOnKeyOptionIsSelected(sender);
		}

		/// <summary>
		/// If the user clears the last of the two key options, the box just cleared is checked
		/// again. Setting Checked raises CheckedChanged once more, but at that point one option is
		/// checked, so the repeat call does nothing. The non-short-circuit | gives the same result
		/// as ||.
		/// </summary>
		private void makeSureAtLeastOnKeyOptionIsSelected (object sender)
		{
			if (!(usePrimaryKeyInWhereClauseCheckBox.Checked | useIdentityFieldInWhereClauseCheckBox.Checked))
			{
				((CheckBox)sender).Checked = true;
			}
		}

		/// <summary>
		/// The rule runs first, so the suffix controls are enabled or disabled from the state left
		/// after any forced re-check.
		/// </summary>
		private void generateInsertCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOneStoredProcedureIsSelected(sender);
			enableOrDisableSuffixTextBoxes();
		}

		private void generateSelectCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOneStoredProcedureIsSelected(sender);
			enableOrDisableSuffixTextBoxes();
		}

		private void generateUpdateCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOneStoredProcedureIsSelected(sender);
			enableOrDisableSuffixTextBoxes();
		}

		private void generateDeleteCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			makeSureAtLeastOneStoredProcedureIsSelected(sender);
			enableOrDisableSuffixTextBoxes();
		}

		/// <summary>
		/// This keeps at least one of the four generate options checked. If the user unchecks, say,
		/// Delete while the other three are already off, Delete is checked again and its suffix box
		/// stays enabled.
		/// </summary>
		private void makeSureAtLeastOneStoredProcedureIsSelected(object sender)
		{
			if(!(generateInsertCheckBox.Checked | generateSelectCheckBox.Checked |	generateUpdateCheckBox.Checked | generateDeleteCheckBox.Checked))
			{
				((CheckBox)sender).Checked = true;
			}
		}
		#endregion
	}
}
