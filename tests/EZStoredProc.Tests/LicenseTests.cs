/*
 * Exercises the licence dialogs by setting their text boxes and calling their button and link
 * handlers. It checks the messages raised and that no user name, key or reference number lands in
 * the registry. One test runs a local HTTP listener that refuses activation, one runs none so the
 * request fails, and the rest are refused before any request. The About box is read from the main
 * form.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using SharedComponents;
using SharedComponents.SharedObjects;
using Xunit;

namespace EZStoredProc.Tests
{
	public class LicenseTests
	{
		private static LicenseForm showLicenseForm(string userName, string userKey)
		{
			TestHelper.ResetRegistry();
			LicenseForm licenseForm = new LicenseForm(SystemIcons.Application, 27262, "EZStoredProc", "Copying or execution of script is disabled.", RegHelper.SoftwareSubKey);
			licenseForm.Show();
			TestHelper.Get<TextBox>(licenseForm, "userNameTextBox").Text = userName;
			TestHelper.Get<TextBox>(licenseForm, "userKeyTextBox").Text = userKey;
			return licenseForm;
		}

		private static string register(LicenseForm licenseForm)
		{
			// Joins the messages a Register click raises with |, so one call yields one string to
			// compare.
			return string.Join("|", TestHelper.Answering(() => TestHelper.Call(licenseForm, "registerButton_Click", licenseForm, EventArgs.Empty)));
		}

		private static void assertNothingStored(Form form)
		{
			Assert.NotEqual(DialogResult.OK, form.DialogResult);
			foreach (string name in new[] { RegistryManager.UserNameValueName, RegistryManager.UserKeyValueName, RegistryManager.ReferenceNumberValueName })
			{
				// None of the three licence values may exist under the software key after a
				// refused attempt.
				Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegHelper.SoftwareSubKey).GetValue(name));
			}
		}

		[Fact]
		public void RegisteringIsRefusedByTheLicenceServerAndStoresNothing()
		{
			TestHelper.ResetRegistry();
			// Started before the dialog and closed in finally, so no later test finds it running.
			HttpListener server = LicenseServer.Program.Start();
			try
			{
				using (LicenseForm licenseForm = showLicenseForm("Me@Example.com", "KEY-1"))
				{
					Assert.Equal("This licence server stand-in refuses every ActivateProduct request.", register(licenseForm));
					// The server answered, so the proxy settings stay hidden.
					Assert.False(TestHelper.Get<GroupBox>(licenseForm, "proxyGroupBox").Visible);
					assertNothingStored(licenseForm);
				}
			}
			finally
			{
				server.Close();
			}
		}

		[Fact]
		public void WithNoServerTheErrorAndTheProxySettingsShowAndTheProxyIsChecked()
		{
			using (LicenseForm licenseForm = showLicenseForm("me@example.com", "KEY-1"))
			{
				int shortHeight = licenseForm.Height;
				// With nothing listening the request fails: the error spans several lines, the
				// proxy group appears and the form grows to hold it.
				Assert.Contains("\n", register(licenseForm));
				Assert.True(TestHelper.Get<GroupBox>(licenseForm, "proxyGroupBox").Visible);
				Assert.True(licenseForm.Height > shortHeight);
				Assert.NotEqual("", TestHelper.Get<TextBox>(licenseForm, "errorMessageTextBox").Text.Trim());

				TestHelper.Get<TextBox>(licenseForm, "proxyServerNameTextBox").Text = "";
				string noProxyName = register(licenseForm);
				TestHelper.Get<TextBox>(licenseForm, "proxyServerNameTextBox").Text = "http://127.0.0.1";
				TestHelper.Get<TextBox>(licenseForm, "proxyServerPortNumberTextBox").Text = "80a";
				string badPort = register(licenseForm);
				// An empty proxy name and a non-numeric port are each caught before a request,
				// with differing one-line messages.
				Assert.DoesNotContain("\n", noProxyName + badPort);
				Assert.NotEqual(noProxyName, badPort);
				assertNothingStored(licenseForm);
			}
		}

		[Fact]
		public void EmptyFieldsAndAUserNameThatIsNoEmailAddressAreRefusedBeforeAnyCall()
		{
			// A key of one space counts as empty.
			using (LicenseForm licenseForm = showLicenseForm("me@example.com", " "))
			{
				string emptyField = register(licenseForm);
				TestHelper.Get<TextBox>(licenseForm, "userKeyTextBox").Text = "KEY-1";
				TestHelper.Get<TextBox>(licenseForm, "userNameTextBox").Text = "me at example.com";
				string noEmail = register(licenseForm);
				Assert.DoesNotContain("\n", emptyField + noEmail);
				Assert.NotEqual(emptyField, noEmail);
				// No request was made, so the proxy group stays hidden.
				Assert.False(TestHelper.Get<GroupBox>(licenseForm, "proxyGroupBox").Visible);
			}
		}

		[Fact]
		public void AlternateRegistrationOpensFromTheLinkAndRefusesAMadeUpReferenceNumber()
		{
			using (LicenseForm licenseForm = showLicenseForm("", ""))
			{
				// The link opens the alternate registration form and nothing more.
				Assert.Equal(new[] { "AlternateRegistrationForm" },
					TestHelper.Answering(() => TestHelper.Call(licenseForm, "alternateRegistrationLinkLabel_LinkClicked", licenseForm, null)));
				assertNothingStored(licenseForm);
			}

			using (AlternateRegistrationForm form = new AlternateRegistrationForm(new RegistryManager(RegHelper.SoftwareSubKey)))
			{
				form.Show();
				TestHelper.Get<TextBox>(form, "userNameTextBox").Text = "me@example.com";
				TestHelper.Get<TextBox>(form, "userKeyTextBox").Text = "KEY-1";
				// Neither made-up reference number matches this computer, user name and key, so
				// each gets the same refusal and nothing is stored.
				foreach (string referenceNumber in new[] { Convert.ToBase64String(new byte[16]), "not a number" })
				{
					TestHelper.Get<TextBox>(form, "referenceNumberTextBox").Text = referenceNumber;
					Assert.Equal(new[] { "The reference number is not valid for this computer, user name and user key." },
						TestHelper.Answering(() => TestHelper.Call(form, "okButton_Click", form, EventArgs.Empty)));
					assertNothingStored(form);
				}
			}
		}

		[Fact]
		public void TheAboutBoxShowsTheLicensedUserAndTheVersion()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				TestHelper.Get<CachedObject>(mainForm, "cachedObject").UserName = "me@example.com";
				string shown = "";
				Assert.Equal(new[] { "AboutForm" }, TestHelper.Answering(() => TestHelper.Call(mainForm, "aboutMenuItem_Click", mainForm, EventArgs.Empty), about =>
				{
					shown = TestHelper.Get<Label>(about, "productNameLabel").Text + "|" + TestHelper.Get<Label>(about, "userNameLabel").Text + "|" + TestHelper.Get<Label>(about, "versionLabel").Text;
					about.Close();
				}));
				// The labels show the product name, the cached user name after a prefix, and the
				// version.
				Assert.Equal("EZStoredProc|Licensed to: me@example.com|Version 1.0.0", shown);
			}
		}
	}
}
