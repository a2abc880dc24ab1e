/*
 * Drives the main form's connect path through its handlers and checks both the database tree it
 * fills and the login it saves in the registry. Each test first resets the registry, so every run
 * starts from the same settings. Refused input and a server that can't be reached must leave
 * SQLServerName empty. A good connect is read back by a second form on its next start.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZStoredProc.Tests
{
	public class ConnectTests
	{
		[Fact]
		public void ConnectListsTheDatabasesAndTheNextStartReadsTheSavedLoginBack()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				// True picks SQL Server login, and an empty answer means no message came up, so
				// the connect went through.
				Assert.Empty(TestHelper.Connect(mainForm, "LOCAL", true, "sa", "pa ss"));
				// There is one node per database file of LOCAL, in sorted name order.
				Assert.Equal(new[] { "hr", "rules", "shop" },
					TestHelper.Get<TreeView>(mainForm, "tvwServerExplorer").Nodes.Cast<TreeNode>().Select(node => node.Text));
			}
			// The saved value is not the typed password, yet the next start shows it as typed, so
			// it is stored in a changed form and turned back on read.
			Assert.NotEqual("pa ss", RegHelper.GetRegistryValue("SQLServerPassword"));

			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				Assert.Equal("LOCAL", TestHelper.Get<ComboBox>(mainForm, "selServers").Text);
				Assert.True(TestHelper.Get<RadioButton>(mainForm, "sqlServerLoginRadioButton").Checked);
				Assert.True(TestHelper.Get<TextBox>(mainForm, "txtUser").Enabled);
				Assert.Equal("sa", TestHelper.Get<TextBox>(mainForm, "txtUser").Text);
				Assert.Equal("pa ss", TestHelper.Get<TextBox>(mainForm, "txtPassword").Text);
			}
		}

		[Fact]
		public void EmptyServerNameAndSqlLoginWithoutUserOrPasswordAreRefusedBeforeConnecting()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				Assert.Equal(new[] { "Server name cannot be empty." }, TestHelper.Connect(mainForm, ""));

				// Leaving an emptied server box puts the placeholder back, which counts as empty.
				ComboBox selServers = TestHelper.Get<ComboBox>(mainForm, "selServers");
				selServers.Text = "";
				TestHelper.Call(mainForm, "selServers_Leave", selServers, EventArgs.Empty);
				Assert.Equal(new[] { "Server name cannot be empty." },
					TestHelper.Answering(() => TestHelper.Call(mainForm, "connectButton_Click", mainForm, EventArgs.Empty)));

				Assert.Equal(new[] { "User name and password cannot be empty." }, TestHelper.Connect(mainForm, "LOCAL", true, "sa", ""));
				Assert.Equal(new[] { "User name and password cannot be empty." }, TestHelper.Connect(mainForm, "LOCAL", true, "", "secret"));
				Assert.Empty(TestHelper.Get<TreeView>(mainForm, "tvwServerExplorer").Nodes);
			}
			Assert.Equal("", RegHelper.GetRegistryValue("SQLServerName"));
		}

		[Fact]
		public void AServerThatCannotBeReachedShowsTheFailureAndSavesNothing()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				string message = TestHelper.Connect(mainForm, "NOSUCHSERVER").Single();
				Assert.StartsWith("Connection to database failed. Error message: ", message);
				Assert.Contains("NOSUCHSERVER", message);
			}
			Assert.Equal("", RegHelper.GetRegistryValue("SQLServerName"));
		}
	}
}
