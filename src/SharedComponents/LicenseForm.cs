/*
 * Shows a product's license state and lets the user activate or deactivate it through a remote web
 * service. The constructor builds the controls, shrinks the form to hide the proxy section, and
 * reads the saved registration from the registry through a RegistryManager, then shows either the
 * trial panel or the registered user's details. Register and Unregister both go to callWebService,
 * which validates the input, routes the call through a proxy built from the proxy fields when that
 * section is visible, and calls ActivateProduct or InactivateProduct. A successful call writes or
 * clears three registry values. A failed call expands the form and reveals the proxy section, so
 * later attempts validate and use those settings.
 */
namespace SharedComponents
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Net;
	using EZStoredProc;
	using SharedComponents.CaldarixServices;
	using SharedComponents.SharedObjects;

	/// <summary>
	/// Product license form.
	/// </summary>
	public class LicenseForm : System.Windows.Forms.Form
	{
		#region Private Member//{{{

		/// <summary>
		/// Height with the proxy section hidden, set in the constructor from formHeightLong. The
		/// form uses this height until a web service call fails.
		/// </summary>
		private int				formHeightShort;
		/// <summary>
		/// Full designer height of the form, proxy section included. callWebService restores it
		/// after a failed call.
		/// </summary>
		private int				formHeightLong;
		private string			productName = "";
		private string			trialLimitation = "";
		/// <summary>
		/// Built from the registry subkey passed to the constructor. It reads the registration
		/// status and writes the user name, key and service result. The same instance is handed to
		/// AlternateRegistrationForm, so both forms work on the same subkey.
		/// </summary>
		private RegistryManager	registryManager;
		/// <summary>
		/// Snapshot of the last registry read, replaced on every refreshRegistrationStatus call.
		/// </summary>
		private RegistrationSettings	registrationSettings;
		/// <summary>
		/// Sent with every ActivateProduct and InactivateProduct request to identify the product.
		/// </summary>
		private int				productID;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Read-only log inside the proxy group box. Each exception message from a failed call is
		/// appended, so the log is only seen once that box is revealed.
		/// </summary>
		private System.Windows.Forms.TextBox errorMessageTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox proxyPasswordTextBox;
		private System.Windows.Forms.TextBox proxyUserNameTextBox;
		private System.Windows.Forms.Label proxyPasswordLabel;
		private System.Windows.Forms.Label proxyUserNameLabel;
		private System.Windows.Forms.Button unregisterButton;
		/// <summary>
		/// Its Visible flag decides whether callWebService validates the proxy fields and whether
		/// setProxyServerSettingsIfNeeded attaches a proxy to the service client.
		/// </summary>
		private System.Windows.Forms.GroupBox proxyGroupBox;
		private System.Windows.Forms.TextBox proxyServerPortNumberTextBox;
		private System.Windows.Forms.Label proxyServerPortNumberLabel;
		private System.Windows.Forms.TextBox proxyServerNameTextBox;
		private System.Windows.Forms.Label proxyServerLabel;
		private System.Windows.Forms.Label websiteLabel2;
		private System.Windows.Forms.Button registerButton;
		private System.Windows.Forms.TextBox userKeyTextBox;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label tiralLimitationLabel;
		private System.Windows.Forms.Label trialVersionLabel;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.LinkLabel websiteLinkLabel;
		private System.Windows.Forms.Label websiteLabel;
		private System.Windows.Forms.GroupBox trialGroupBox;
		private System.Windows.Forms.LinkLabel alternateRegistrationLinkLabel;
		private System.Windows.Forms.LinkLabel licenseResetRequestLinkLabel;

		#endregion

		#region Constructor//{{{

		/// <summary>
		/// Initializes LicenseForm.
		/// </summary>
		public LicenseForm(Icon productIcon, int productID, string productName, string trialLimitation, string softwareSubKey)
		{
			// Must run first, because the height arithmetic below reads the sizes of the
			// designer-built controls.
			InitializeComponent();

			this.Text = productName + " Product License";
			this.productID = productID;

			this.formHeightLong = this.Height;
            // Removes the docked proxy box plus a 15-pixel margin. For example, a form height of
            // 434 with the box's 197 gives a short height of 222.
            this.formHeightShort = this.formHeightLong - this.proxyGroupBox.Height - 15;
		    this.Height = this.formHeightShort;

			this.Icon = productIcon;
			this.productName = productName;
			this.trialLimitation = trialLimitation;

			// The manager must exist before refreshRegistrationStatus, which reads through it.
			registryManager = new RegistryManager(softwareSubKey);
			this.refreshRegistrationStatus();

		}

		/// <summary>
		/// Re-reads the registry and sets the form to one of two states. An unregistered product
		/// shows the trial panel. A registered one fills in the saved name and key, hides the trial
		/// panel, disables Register and shows Unregister.
		/// </summary>
		private void refreshRegistrationStatus()
		{
			registrationSettings = registryManager.GetRegistrationSettings();
			if (!registrationSettings.IsUserRegistered)
				this.displayTrialGroupBox();
			else
			{
				userNameTextBox.Text = registrationSettings.UserName;
				userKeyTextBox.Text = registrationSettings.UserKey;
				trialGroupBox.Visible = false;
				registerButton.Enabled = false;
				unregisterButton.Visible = true;
			}
		}
		private void displayTrialGroupBox()
		{
			this.trialGroupBox.Visible = true;
			// Replaces the designer's placeholder text with the product name passed to the
			// constructor.
			this.trialVersionLabel.Text = "Trial version of " + this.productName;
			this.tiralLimitationLabel.Text = this.trialLimitation;
			
		}
        
		private void websiteLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.product-vendor.example");
		}
		#endregion

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
			this.DialogResult = DialogResult.Cancel;
		}

		private void unregisterButton_Click(object sender, System.EventArgs e)
		{
			// Passes a constant that differs from the Register button's. callWebService treats any
			// value other than the register constant as a deactivation.
			this.callWebService(CommonFunction.GetDecryptedString("2KC+XaaAZa38jKXsGvRuLg==", CommonFunction.MagicKey));
		}

		private void registerButton_Click(object sender, System.EventArgs e)
		{
			// callWebService compares its argument against this same decrypted value to choose
			// ActivateProduct.
			this.callWebService(CommonFunction.GetDecryptedString("z0wjGVYxjuCYt5TDt036Cw==", CommonFunction.MagicKey));
		}

		/// <summary>
		/// Checks run in order and each failure shows a message and returns before any network
		/// call. First both fields must be non-blank, then the user name must pass
		/// CommonFunction.IsEmailAddress. When the proxy section is visible, the proxy server name
		/// must be non-empty and the port must pass CommonFunction.IsPositiveInteger.
		/// </summary>
		private void callWebService(string processName)
		{
			if (this.userNameTextBox.Text.Trim() == "" || this.userKeyTextBox.Text.Trim() == "")
			{
                MessageBox.Show(CommonFunction.GetDecryptedString("U3Bc9HzPR+I98qZXq7isN1PqEyxFkQb8N5Vi0ti6UUHm7Mf8GbW2b1aU2QVen4f6gtg7Hv6YFQ2TJKqujGJrmA==", CommonFunction.MagicKey));
				return;
			}

            if (CommonFunction.IsEmailAddress(this.userNameTextBox.Text.Trim()) == false)
            {
                MessageBox.Show(CommonFunction.GetDecryptedString("U3Bc9HzPR+KxgrJ9W8Xw1DOvI3eohoCWq2QZ+D5OYeUVCtmNzLpXY+Eu5P/ZiaLy9MKH/ePgn2pdhKADbqlepN9RuLdMqkqnD5yQwfsCEMTC1f1RXF44TA==", CommonFunction.MagicKey));
                return;
            }

			if (this.proxyGroupBox.Visible == true)
			{
				#region validate proxy server settings
				if (this.proxyServerNameTextBox.Text.Length == 0)
				{
                    MessageBox.Show(CommonFunction.GetDecryptedString("lOZ5zcftNR6k3O0CJccyCdAWW+XtN6hTQL6ZZ8J6i5W05hMqFF9hVQ==", CommonFunction.MagicKey));
					return;
				}
				if (CommonFunction.IsPositiveInteger(this.proxyServerPortNumberTextBox.Text) == false)
				{
                    MessageBox.Show(CommonFunction.GetDecryptedString("lOZ5zcftNR7Hl2VgjEfsjW3JA9pJVQGwOKOyqL4Tno82uW8VR3Mi7A==", CommonFunction.MagicKey));
					return;
				}
				#endregion
			}

			// The user name is trimmed and lower-cased, but the key is only trimmed. These exact
			// values are both sent and, on activation, stored.
			string	userName = this.userNameTextBox.Text.Trim().ToLower();
			string	userKey = this.userKeyTextBox.Text.Trim();

			try
			{
				// Shows the wait cursor and disables Register. The finally block undoes this
				// whatever the outcome.
				this.resetCursorAndButton(true);

				CaldarixServices.CaldarixServices caldaRixServices = new SharedComponents.CaldarixServices.CaldarixServices();

				// Must come before the service call, so the proxy is in place for this request.
				this.setProxyServerSettingsIfNeeded(caldaRixServices);

                if (processName == CommonFunction.GetDecryptedString("z0wjGVYxjuCYt5TDt036Cw==", CommonFunction.MagicKey))
                {
                    string resultStr = caldaRixServices.ActivateProduct(this.productID, userName, userKey,
                        System.Environment.MachineName.Trim());

                    // A reply starting with this marker is shown to the user with the marker
                    // removed, and nothing is stored. Any other reply counts as success, and the
                    // whole reply string is saved as the third registry value.
                    if (resultStr.StartsWith(CommonFunction.GetDecryptedString("XBrC667zK39lxlpaDRHslQ==", CommonFunction.MagicKey)))
                        MessageBox.Show(resultStr.Replace(CommonFunction.GetDecryptedString("XBrC667zK39lxlpaDRHslQ==", CommonFunction.MagicKey), ""), CommonFunction.GetDecryptedString("z0wjGVYxjuBHyG36LXYlvSBhP+f1er+l", CommonFunction.MagicKey));
                    else
                    {
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("ktShbta3TCCaBs7CMWpsHg==", CommonFunction.MagicKey), userName);
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("pfNmPjZSLoM=", CommonFunction.MagicKey), userKey);
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("uaViIwHN59kAe31pQ0qpTA==", CommonFunction.MagicKey), resultStr);

                        MessageBox.Show(this, CommonFunction.GetDecryptedString("gHhUP5i2n5PuddFCeWsXki52pa74HRzZmA/ApYfqe3jFD35uU0JyC/UCjolRE4Ue", CommonFunction.MagicKey), CommonFunction.GetDecryptedString("z0wjGVYxjuDvSmsFz7hmbrz1uY4i3PCT", CommonFunction.MagicKey),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Asterisk);

                        // Setting DialogResult to OK closes a modal dialog and tells the caller
                        // that the license changed.
                        this.DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    string resultStr = caldaRixServices.InactivateProduct(this.productID, userName, userKey,
                        System.Environment.MachineName.Trim());

                    if (resultStr.StartsWith(CommonFunction.GetDecryptedString("XBrC667zK39lxlpaDRHslQ==", CommonFunction.MagicKey)))
                        MessageBox.Show(resultStr.Replace(CommonFunction.GetDecryptedString("XBrC667zK39lxlpaDRHslQ==", CommonFunction.MagicKey), ""), CommonFunction.GetDecryptedString("2KC+XaaAZa3PBaKKZBa3acgo5//AKze3", CommonFunction.MagicKey));
                    else
                    {
                        // Deactivation blanks the same three registry values that activation
                        // writes, rather than deleting them.
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("ktShbta3TCCaBs7CMWpsHg==", CommonFunction.MagicKey), "");
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("pfNmPjZSLoM=", CommonFunction.MagicKey), "");
                        this.registryManager.SetRegistryValue(CommonFunction.GetDecryptedString("uaViIwHN59kAe31pQ0qpTA==", CommonFunction.MagicKey), "");

                        MessageBox.Show(this, CommonFunction.GetDecryptedString("gHhUP5i2n5PuddFCeWsXkscoqLD9/uTfoL4w0YEfy4TWGqqA8j+6tWzH5aLdmY1qO8teK6F10pU=", CommonFunction.MagicKey));

                        this.DialogResult = DialogResult.OK;
                    }
                }
			}
			catch (Exception ex)
			{
				string	errorMessage = "";
				if (processName == CommonFunction.GetDecryptedString("z0wjGVYxjuCYt5TDt036Cw==", CommonFunction.MagicKey))
					errorMessage = CommonFunction.GetDecryptedString("qfR+QjS2sdGCyeCgF5gMx7JCJ2GPr6B8a1AklTsoOj71uKiwIyaTr8+iFqqi9msOGKMJgXJu89rFMg6w+hk1DCQUeyI11zxbhOP913G2POZJnP5YepBJVeCNCp/uBYQtzD9LYj307hDypSKnFlufeKXsGg3sd0NgKLOi4IAOYc4kAaabOoZqZ/NluHMIqCOyV9Rk420g++iSScA7ZRMwBRSEN3WDOTmdaXhgdxjWKEKQFdLr5miYfacoP+qKuE2YXuDG24tPL2HcX82MGVHKgfuvilluFbtlyCuAKdRCK4NFpybKZJ2TpE9GdRmdjRIvkkLrQ9unkW79vWr+saCDSt8pcEHyGUsYtEVg3d2e6SAXckZm3Jo0t2rUF1wPxAuGa4Hv4x1T153zaXToS4N2kmyV+LcjlTGlMo/N+wXPyNrYpwE5oxrQOQxyu20haRGdY6Jc6R4SEqX+2PJT1OPH7tX9adwPiCAeSPtfuPpoREesFIVAGkNGR5tm9+mlHbNrEQZJJOkfJ0NMbQ3sOAb9s7vT440ZxmxFiXZpAskpfKCKnKqg88jgVmoU80CW1HS4WlXHY6HM7ZgLDybuTseLbFmWtASA6bEa9zSi5z3kdXSbCjnDyEZXvA==", CommonFunction.MagicKey);
				else
					errorMessage = CommonFunction.GetDecryptedString("/j2C8y2XE0c4WRJjmG4gviYLFXUadJosO4qtBddEWrGup0XBq1JBnJTm81JkojdrsdY8XjAFId+AFtXh3DiSw5A31gSqNfJ3bLDnaNorgYi4nIn5K6X2qsRq+aFHrQc9RRkKUXCDZXF0b1g+EJqlldMHHHWUFmpzDDOdgy32eDI1G4lA15BF7/ZrRr9nz8152/pOg60H0NkFFFYjpfDKsODXFjOXGata8tRuu5rjMjzxcmg2O3RATLKNRMm91wnwjSvuZ2KIqzccuNHvQQt3kR5sRYUgMOYRSBsniH3p7wWEogv5MS2MnCoaRMqvUltZ1SS7JBni5DwZtthhgVZcC8xaMXp/j3urfaKh4jZ5knAbnecp71LOGLNTsiMHkHfWccacXtlj4pF60Uw1bQqamx6NSJobvQc/AtKfQ8wyIOI4vwfwsv2QRlq8r7dO1jnYYglTFmige8pMEVXpbn9K5e7GOIiNLnE8VmHzKQnuz1uTwzz7KlyCrDz2bfbPx9cTQo5uT0m/n+oD2vRMonGuYE0qr97ebPM/kB2RMtkIHpisN9lXSm+Sp4AyvxYnTvDLC679Dl3pBTq/bXO3TXSsYLbI3YzDpMKoNPeKqDkI9VJzCSXVWwsADM/xj+LisOPD", CommonFunction.MagicKey);

				errorMessage = errorMessage + Environment.NewLine + ex.Message;

				MessageBox.Show(this, errorMessage);

                this.errorMessageTextBox.Text = this.errorMessageTextBox.Text + Environment.NewLine + ex.Message;
				this.Height = this.formHeightLong;
				this.proxyGroupBox.Visible = true;
			}
			finally
			{
				this.resetCursorAndButton(false);
			}
		}

		private void setProxyServerSettingsIfNeeded(CaldarixServices.CaldarixServices caldaRixServices)
		{
			if (this.proxyGroupBox.Visible == true)
			{
				WebProxy	proxy = new WebProxy(this.proxyServerNameTextBox.Text + ":" + this.proxyServerPortNumberTextBox.Text, true);
				// Credentials are attached only when both the user name and the password are
				// non-blank after trimming. Otherwise the proxy is used without credentials.
				if (proxyUserNameTextBox.Text.Trim().Length > 0 && this.proxyPasswordTextBox.Text.Trim().Length > 0)
					proxy.Credentials = new NetworkCredential(this.proxyUserNameTextBox.Text.Trim(), this.proxyPasswordTextBox.Text.Trim());

				caldaRixServices.Proxy = proxy;
			}
		}

		/// <summary>
		/// Pass true before a service call and false afterwards. Only the Register button is
		/// toggled.
		/// </summary>
		private void resetCursorAndButton(bool beginningOfCall)
		{
			if (beginningOfCall == true)
			{
				this.Cursor = Cursors.WaitCursor;
				this.registerButton.Enabled = false;
			}
			else
			{
				this.Cursor = Cursors.Default;
				this.registerButton.Enabled = true;
			}
		}

		private void licenseResetRequestLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the reset-request page with the default handler and adds this computer's name
			// as the ComputerName query parameter.
			System.Diagnostics.Process.Start("http://www.product-vendor.example/licenseResetRequest.aspx" + "?ComputerName="+System.Environment.MachineName);
		}

		private void alternateRegistrationLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The dialog shares this form's registry manager. When it returns OK, the registry is
			// read again so this form shows the new state.
			AlternateRegistrationForm	form = new AlternateRegistrationForm(this.registryManager);
			DialogResult dr = form.ShowDialog(this);
			if (dr == DialogResult.OK)
				this.refreshRegistrationStatus();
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
		/// <summary>
		/// The proxy group box is docked to the bottom and starts hidden, as do the trial panel and
		/// the Unregister button. The constructor relies on the docked box's height to compute the
		/// short form height.
		/// </summary>
		private void InitializeComponent()
		{
			this.errorMessageTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.proxyPasswordTextBox = new System.Windows.Forms.TextBox();
			this.proxyUserNameTextBox = new System.Windows.Forms.TextBox();
			this.proxyPasswordLabel = new System.Windows.Forms.Label();
			this.proxyUserNameLabel = new System.Windows.Forms.Label();
			this.unregisterButton = new System.Windows.Forms.Button();
			this.proxyGroupBox = new System.Windows.Forms.GroupBox();
			this.proxyServerPortNumberTextBox = new System.Windows.Forms.TextBox();
			this.proxyServerPortNumberLabel = new System.Windows.Forms.Label();
			this.proxyServerNameTextBox = new System.Windows.Forms.TextBox();
			this.proxyServerLabel = new System.Windows.Forms.Label();
			this.websiteLabel2 = new System.Windows.Forms.Label();
			this.registerButton = new System.Windows.Forms.Button();
			this.userKeyTextBox = new System.Windows.Forms.TextBox();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tiralLimitationLabel = new System.Windows.Forms.Label();
			this.trialVersionLabel = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
			this.websiteLabel = new System.Windows.Forms.Label();
			this.trialGroupBox = new System.Windows.Forms.GroupBox();
			this.alternateRegistrationLinkLabel = new System.Windows.Forms.LinkLabel();
			this.licenseResetRequestLinkLabel = new System.Windows.Forms.LinkLabel();
			this.proxyGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.trialGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorMessageTextBox
			// 
			this.errorMessageTextBox.Location = new System.Drawing.Point(12, 130);
			this.errorMessageTextBox.Multiline = true;
			this.errorMessageTextBox.Name = "errorMessageTextBox";
			this.errorMessageTextBox.ReadOnly = true;
			this.errorMessageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.errorMessageTextBox.Size = new System.Drawing.Size(401, 58);
			this.errorMessageTextBox.TabIndex = 45;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(12, 114);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(91, 16);
			this.label2.TabIndex = 44;
			this.label2.Text = "Error Message:";
			// 
			// proxyPasswordTextBox
			// 
			this.proxyPasswordTextBox.Location = new System.Drawing.Point(175, 92);
			this.proxyPasswordTextBox.Name = "proxyPasswordTextBox";
			this.proxyPasswordTextBox.Size = new System.Drawing.Size(152, 20);
			this.proxyPasswordTextBox.TabIndex = 43;
			// 
			// proxyUserNameTextBox
			// 
			this.proxyUserNameTextBox.Location = new System.Drawing.Point(175, 66);
			this.proxyUserNameTextBox.Name = "proxyUserNameTextBox";
			this.proxyUserNameTextBox.Size = new System.Drawing.Size(152, 20);
			this.proxyUserNameTextBox.TabIndex = 42;
			// 
			// proxyPasswordLabel
			// 
			this.proxyPasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.proxyPasswordLabel.Location = new System.Drawing.Point(12, 96);
			this.proxyPasswordLabel.Name = "proxyPasswordLabel";
			this.proxyPasswordLabel.Size = new System.Drawing.Size(160, 16);
			this.proxyPasswordLabel.TabIndex = 41;
			this.proxyPasswordLabel.Text = "Proxy Password (if applicable):";
			// 
			// proxyUserNameLabel
			// 
			this.proxyUserNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.proxyUserNameLabel.Location = new System.Drawing.Point(12, 70);
			this.proxyUserNameLabel.Name = "proxyUserNameLabel";
			this.proxyUserNameLabel.Size = new System.Drawing.Size(168, 16);
			this.proxyUserNameLabel.TabIndex = 40;
			this.proxyUserNameLabel.Text = "Proxy User Name (if applicable):";
			// 
			// unregisterButton
			// 
			this.unregisterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.unregisterButton.Location = new System.Drawing.Point(328, 134);
			this.unregisterButton.Name = "unregisterButton";
			this.unregisterButton.Size = new System.Drawing.Size(104, 24);
			this.unregisterButton.TabIndex = 47;
			this.unregisterButton.Text = "&Unregister";
			this.unregisterButton.Visible = false;
			this.unregisterButton.Click += new System.EventHandler(this.unregisterButton_Click);
			// 
			// proxyGroupBox
			// 
			this.proxyGroupBox.Controls.Add(this.errorMessageTextBox);
			this.proxyGroupBox.Controls.Add(this.label2);
			this.proxyGroupBox.Controls.Add(this.proxyPasswordTextBox);
			this.proxyGroupBox.Controls.Add(this.proxyUserNameTextBox);
			this.proxyGroupBox.Controls.Add(this.proxyPasswordLabel);
			this.proxyGroupBox.Controls.Add(this.proxyUserNameLabel);
			this.proxyGroupBox.Controls.Add(this.proxyServerPortNumberTextBox);
			this.proxyGroupBox.Controls.Add(this.proxyServerPortNumberLabel);
			this.proxyGroupBox.Controls.Add(this.proxyServerNameTextBox);
			this.proxyGroupBox.Controls.Add(this.proxyServerLabel);
			this.proxyGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.proxyGroupBox.Location = new System.Drawing.Point(0, 208);
			this.proxyGroupBox.Name = "proxyGroupBox";
			this.proxyGroupBox.Size = new System.Drawing.Size(440, 197);
			this.proxyGroupBox.TabIndex = 46;
			this.proxyGroupBox.TabStop = false;
			this.proxyGroupBox.Text = "Proxy Server Settings";
			this.proxyGroupBox.Visible = false;
			// 
			// proxyServerPortNumberTextBox
			// 
			this.proxyServerPortNumberTextBox.Location = new System.Drawing.Point(175, 40);
			this.proxyServerPortNumberTextBox.Name = "proxyServerPortNumberTextBox";
			this.proxyServerPortNumberTextBox.Size = new System.Drawing.Size(40, 20);
			this.proxyServerPortNumberTextBox.TabIndex = 38;
			// 
			// proxyServerPortNumberLabel
			// 
			this.proxyServerPortNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.proxyServerPortNumberLabel.Location = new System.Drawing.Point(12, 44);
			this.proxyServerPortNumberLabel.Name = "proxyServerPortNumberLabel";
			this.proxyServerPortNumberLabel.Size = new System.Drawing.Size(144, 16);
			this.proxyServerPortNumberLabel.TabIndex = 39;
			this.proxyServerPortNumberLabel.Text = "Proxy Server Port Number:";
			// 
			// proxyServerNameTextBox
			// 
			this.proxyServerNameTextBox.Location = new System.Drawing.Point(175, 14);
			this.proxyServerNameTextBox.Name = "proxyServerNameTextBox";
			this.proxyServerNameTextBox.Size = new System.Drawing.Size(234, 20);
			this.proxyServerNameTextBox.TabIndex = 36;
			this.proxyServerNameTextBox.Text = "http://";
			// 
			// proxyServerLabel
			// 
			this.proxyServerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.proxyServerLabel.Location = new System.Drawing.Point(12, 18);
			this.proxyServerLabel.Name = "proxyServerLabel";
			this.proxyServerLabel.Size = new System.Drawing.Size(112, 16);
			this.proxyServerLabel.TabIndex = 37;
			this.proxyServerLabel.Text = "Proxy Server Name:";
			// 
			// websiteLabel2
			// 
			this.websiteLabel2.Location = new System.Drawing.Point(177, 52);
			this.websiteLabel2.Name = "websiteLabel2";
			this.websiteLabel2.Size = new System.Drawing.Size(120, 16);
			this.websiteLabel2.TabIndex = 45;
			this.websiteLabel2.Text = "to purchase a license.";
			// 
			// registerButton
			// 
			this.registerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.registerButton.Location = new System.Drawing.Point(320, 77);
			this.registerButton.Name = "registerButton";
			this.registerButton.Size = new System.Drawing.Size(88, 24);
			this.registerButton.TabIndex = 2;
			this.registerButton.Text = "&Register";
			this.registerButton.Click += new System.EventHandler(this.registerButton_Click);
			// 
			// userKeyTextBox
			// 
			this.userKeyTextBox.Location = new System.Drawing.Point(80, 46);
			this.userKeyTextBox.Name = "userKeyTextBox";
			this.userKeyTextBox.Size = new System.Drawing.Size(328, 20);
			this.userKeyTextBox.TabIndex = 1;
			// 
			// userNameTextBox
			// 
			this.userNameTextBox.Location = new System.Drawing.Point(80, 22);
			this.userNameTextBox.Name = "userNameTextBox";
			this.userNameTextBox.Size = new System.Drawing.Size(328, 20);
			this.userNameTextBox.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.alternateRegistrationLinkLabel);
			this.groupBox1.Controls.Add(this.registerButton);
			this.groupBox1.Controls.Add(this.userKeyTextBox);
			this.groupBox1.Controls.Add(this.userNameTextBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.licenseResetRequestLinkLabel);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 106);
			this.groupBox1.TabIndex = 39;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "This Product Is Licensed To:";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 26;
			this.label3.Text = "User Key:";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 24;
			this.label1.Text = "User Name:";
			// 
			// tiralLimitationLabel
			// 
			this.tiralLimitationLabel.Location = new System.Drawing.Point(8, 34);
			this.tiralLimitationLabel.Name = "tiralLimitationLabel";
			this.tiralLimitationLabel.Size = new System.Drawing.Size(296, 16);
			this.tiralLimitationLabel.TabIndex = 43;
			this.tiralLimitationLabel.Text = "Processed Images will be watermarked with \'Trial Version\'";
			// 
			// trialVersionLabel
			// 
			this.trialVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.trialVersionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.trialVersionLabel.Location = new System.Drawing.Point(8, 16);
			this.trialVersionLabel.Name = "trialVersionLabel";
			this.trialVersionLabel.Size = new System.Drawing.Size(304, 14);
			this.trialVersionLabel.TabIndex = 42;
			this.trialVersionLabel.Text = "Trial version of XXXXX";
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(328, 162);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(104, 24);
			this.closeButton.TabIndex = 41;
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// websiteLinkLabel
			// 
			this.websiteLinkLabel.Location = new System.Drawing.Point(77, 52);
			this.websiteLinkLabel.Name = "websiteLinkLabel";
			this.websiteLinkLabel.Size = new System.Drawing.Size(103, 16);
			this.websiteLinkLabel.TabIndex = 40;
			this.websiteLinkLabel.TabStop = true;
			this.websiteLinkLabel.Text = "www.product-vendor.example";
			this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
			// 
			// websiteLabel
			// 
			this.websiteLabel.Location = new System.Drawing.Point(8, 52);
			this.websiteLabel.Name = "websiteLabel";
			this.websiteLabel.Size = new System.Drawing.Size(66, 16);
			this.websiteLabel.TabIndex = 44;
			this.websiteLabel.Text = "Please visit:";
			// 
			// trialGroupBox
			// 
			this.trialGroupBox.Controls.Add(this.websiteLinkLabel);
			this.trialGroupBox.Controls.Add(this.websiteLabel2);
			this.trialGroupBox.Controls.Add(this.trialVersionLabel);
			this.trialGroupBox.Controls.Add(this.tiralLimitationLabel);
			this.trialGroupBox.Controls.Add(this.websiteLabel);
			this.trialGroupBox.Location = new System.Drawing.Point(8, 115);
			this.trialGroupBox.Name = "trialGroupBox";
			this.trialGroupBox.Size = new System.Drawing.Size(314, 71);
			this.trialGroupBox.TabIndex = 48;
			this.trialGroupBox.TabStop = false;
			this.trialGroupBox.Visible = false;
			// 
			// alternateRegistrationLinkLabel
			// 
			this.alternateRegistrationLinkLabel.Location = new System.Drawing.Point(77, 83);
			this.alternateRegistrationLinkLabel.Name = "alternateRegistrationLinkLabel";
			this.alternateRegistrationLinkLabel.Size = new System.Drawing.Size(116, 16);
			this.alternateRegistrationLinkLabel.TabIndex = 50;
			this.alternateRegistrationLinkLabel.TabStop = true;
			this.alternateRegistrationLinkLabel.Text = "Alternate Registration";
			this.alternateRegistrationLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alternateRegistrationLinkLabel_LinkClicked);
			// 
			// licenseResetRequestLinkLabel
			// 
			this.licenseResetRequestLinkLabel.Location = new System.Drawing.Point(194, 83);
			this.licenseResetRequestLinkLabel.Name = "licenseResetRequestLinkLabel";
			this.licenseResetRequestLinkLabel.Size = new System.Drawing.Size(125, 16);
			this.licenseResetRequestLinkLabel.TabIndex = 51;
			this.licenseResetRequestLinkLabel.TabStop = true;
			this.licenseResetRequestLinkLabel.Text = "License Reset Request";
			this.licenseResetRequestLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.licenseResetRequestLinkLabel_LinkClicked);
			// 
			// LicenseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 405);
			this.Controls.Add(this.unregisterButton);
			this.Controls.Add(this.proxyGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.trialGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LicenseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Product License";
			this.TopMost = true;
			this.proxyGroupBox.ResumeLayout(false);
			this.proxyGroupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.trialGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
