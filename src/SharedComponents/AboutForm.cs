/*
 * Shows the given icon, product name, version and licensed user name in a small fixed-size dialog.
 * The constructor builds the controls with InitializeComponent and only then fills in their text.
 * When the form is shown with ShowDialog, the OK button closes it with DialogResult.OK, whether it
 * is clicked or Enter is pressed.
 */
namespace SharedComponents
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Modal about box: the product's icon, name and version and the licensed user.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.Label productNameLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.Button okButton;

		public AboutForm(string productName, string userName, string version, Icon icon)
		{
			// This must run first, because it creates the picture box and labels that the lines
			// below fill; the icon must not be null, since ToBitmap is called on it.
			InitializeComponent();

			this.Text = "About " + productName;
			this.Icon = icon;
			this.iconPictureBox.Image = icon.ToBitmap();
			this.productNameLabel.Text = productName;
			this.versionLabel.Text = "Version " + version;
			this.userNameLabel.Text = "Licensed to: " + userName;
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
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.productNameLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Location = new System.Drawing.Point(12, 12);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.iconPictureBox.TabIndex = 0;
			this.iconPictureBox.TabStop = false;
			// 
			// productNameLabel
			// 
			this.productNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.productNameLabel.Location = new System.Drawing.Point(56, 12);
			this.productNameLabel.Name = "productNameLabel";
			this.productNameLabel.Size = new System.Drawing.Size(224, 16);
			this.productNameLabel.TabIndex = 1;
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(56, 32);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(224, 16);
			this.versionLabel.TabIndex = 2;
			// 
			// userNameLabel
			// 
			this.userNameLabel.Location = new System.Drawing.Point(56, 52);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(224, 16);
			this.userNameLabel.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(200, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 116);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.userNameLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.productNameLabel);
			this.Controls.Add(this.iconPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
