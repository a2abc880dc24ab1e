/*
 * Starts the main form unlicensed and checks that the licence dialog was the only dialog shown,
 * that the trial label and website link are visible, and that LOCAL is offered as a server.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZStoredProc.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsUnlicensedWithTheLicenceDialogFirstAndTheTrialControls()
		{
			TestHelper.ResetRegistry();
			List<string> dialogs = new List<string>();
			using (MainForm mainForm = TestHelper.StartMainForm(dialogs))
			{
				mainForm.Show();
				Assert.Equal(new[] { "LicenseForm" }, dialogs);
				Assert.True(TestHelper.Get<Label>(mainForm, "trialVersionLabel").Visible);
				Assert.True(TestHelper.Get<LinkLabel>(mainForm, "websiteLinkLabel").Visible);
				Assert.Contains("LOCAL", TestHelper.Get<ComboBox>(mainForm, "selServers").Items.Cast<object>());
			}
		}
	}
}
