/*
 * Registers the product offline. OK first checks that all three fields are filled and that the
 * user name is an e-mail address, then lower-cases the user name. It accepts the reference number
 * only if decrypting it with this computer's name gives text ending in the user name followed by
 * the user key. On success the three values are written through the RegistryManager passed in and
 * the dialog closes with OK. On a failed check a message is shown and the dialog stays open;
 * Cancel closes it without writing anything.
 */
namespace SharedComponents
{
	using System;
	using System.Windows.Forms;
	using EZStoredProc;
	using SharedComponents.SharedObjects;

	/// <summary>
	/// Registration without the web service: the user types the user name, the user key and the
	/// reference number issued for this computer. Only a reference number made for this computer,
	/// user name and user key is accepted and stored.
	/// </summary>
	public class AlternateRegistrationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplied by the caller; it decides which product's registry subkey receives the three
		/// values.
		/// </summary>
		private RegistryManager registryManager;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.Label userKeyLabel;
		private System.Windows.Forms.Label referenceNumberLabel;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.TextBox userKeyTextBox;
		private System.Windows.Forms.TextBox referenceNumberTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public AlternateRegistrationForm(RegistryManager registryManager)
		{
			InitializeComponent();
			this.registryManager = registryManager;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// A field holding only spaces counts as empty, because each field is trimmed before
			// the test.
			if (this.userNameTextBox.Text.Trim() == "" || this.userKeyTextBox.Text.Trim() == "" || this.referenceNumberTextBox.Text.Trim() == "")
			{
				// The message text is stored encrypted and is decrypted with
				// CommonFunction.MagicKey only when it is shown.
				MessageBox.Show(CommonFunction.GetDecryptedString("U3Bc9HzPR+I98qZXq7isN1PqEyxFkQb8N5Vi0ti6UUHm7Mf8GbW2b1aU2QVen4f6gtg7Hv6YFQ2TJKqujGJrmA==", CommonFunction.MagicKey));
				return;
			}

			if (CommonFunction.IsEmailAddress(this.userNameTextBox.Text.Trim()) == false)
			{
				MessageBox.Show(CommonFunction.GetDecryptedString("U3Bc9HzPR+KxgrJ9W8Xw1DOvI3eohoCWq2QZ+D5OYeUVCtmNzLpXY+Eu5P/ZiaLy9MKH/ePgn2pdhKADbqlepN9RuLdMqkqnD5yQwfsCEMTC1f1RXF44TA==", CommonFunction.MagicKey));
				return;
			}

			// The user name is stored lower-cased, so the reference number must have been made
			// with the lower-cased name for the check below to pass; the user key and reference
			// number keep their case.
			string userName = this.userNameTextBox.Text.Trim().ToLower();
			string userKey = this.userKeyTextBox.Text.Trim();
			string referenceNumber = this.referenceNumberTextBox.Text.Trim();

			if (!isReferenceNumberForThisComputer(referenceNumber, userName + userKey))
			{
				MessageBox.Show(this, "The reference number is not valid for this computer, user name and user key.", "Alternate Registration",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// These writes happen only after every check has passed; each one opens the product
			// subkey for writing.
			this.registryManager.SetRegistryValue(RegistryManager.UserNameValueName, userName);
			this.registryManager.SetRegistryValue(RegistryManager.UserKeyValueName, userKey);
			this.registryManager.SetRegistryValue(RegistryManager.ReferenceNumberValueName, referenceNumber);
			// The OK button has no DialogResult of its own, so the dialog stays open after a
			// failed check; setting DialogResult here closes a modally shown dialog.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A reference number is the product id, user name and user key encrypted with the
		/// computer name as the key, so decrypted with that key it ends with user name and key.
		/// </summary>
		private static bool isReferenceNumberForThisComputer(string referenceNumber, string userNameAndKey)
		{
			// FromBase64String throws on malformed text, and decrypting without padding throws
			// when the byte count is not a multiple of 8; either way the catch returns false.
			try
			{
				CryptoSymmetric cryptoSymmetric = new CryptoSymmetric(Environment.MachineName.Trim());
				// With the wrong computer name, DecryptString usually returns base64 of the raw
				// bytes rather than throwing, so the EndsWith test is what rejects it.
				return cryptoSymmetric.DecryptString(referenceNumber).EndsWith(userNameAndKey);
			}
			catch (Exception)
			{
				return false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.userNameLabel = new System.Windows.Forms.Label();
			this.userKeyLabel = new System.Windows.Forms.Label();
			this.referenceNumberLabel = new System.Windows.Forms.Label();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.userKeyTextBox = new System.Windows.Forms.TextBox();
			this.referenceNumberTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// userNameLabel
			// 
			this.userNameLabel.Location = new System.Drawing.Point(8, 16);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(104, 16);
			this.userNameLabel.TabIndex = 6;
			this.userNameLabel.Text = "User Name:";
			// 
			// userKeyLabel
			// 
			this.userKeyLabel.Location = new System.Drawing.Point(8, 42);
			this.userKeyLabel.Name = "userKeyLabel";
			this.userKeyLabel.Size = new System.Drawing.Size(104, 16);
			this.userKeyLabel.TabIndex = 7;
			this.userKeyLabel.Text = "User Key:";
			// 
			// referenceNumberLabel
			// 
			this.referenceNumberLabel.Location = new System.Drawing.Point(8, 68);
			this.referenceNumberLabel.Name = "referenceNumberLabel";
			this.referenceNumberLabel.Size = new System.Drawing.Size(104, 16);
			this.referenceNumberLabel.TabIndex = 8;
			this.referenceNumberLabel.Text = "Reference Number:";
			// 
			// userNameTextBox
			// 
			this.userNameTextBox.Location = new System.Drawing.Point(112, 12);
			this.userNameTextBox.Name = "userNameTextBox";
			this.userNameTextBox.Size = new System.Drawing.Size(296, 20);
			this.userNameTextBox.TabIndex = 0;
			// 
			// userKeyTextBox
			// 
			this.userKeyTextBox.Location = new System.Drawing.Point(112, 38);
			this.userKeyTextBox.Name = "userKeyTextBox";
			this.userKeyTextBox.Size = new System.Drawing.Size(296, 20);
			this.userKeyTextBox.TabIndex = 1;
			// 
			// referenceNumberTextBox
			// 
			this.referenceNumberTextBox.Location = new System.Drawing.Point(112, 64);
			this.referenceNumberTextBox.Name = "referenceNumberTextBox";
			this.referenceNumberTextBox.Size = new System.Drawing.Size(296, 20);
			this.referenceNumberTextBox.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(240, 96);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(328, 96);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "&Cancel";
			// 
			// AlternateRegistrationForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(420, 132);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.referenceNumberTextBox);
			this.Controls.Add(this.userKeyTextBox);
			this.Controls.Add(this.userNameTextBox);
			this.Controls.Add(this.referenceNumberLabel);
			this.Controls.Add(this.userKeyLabel);
			this.Controls.Add(this.userNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AlternateRegistrationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Alternate Registration";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
