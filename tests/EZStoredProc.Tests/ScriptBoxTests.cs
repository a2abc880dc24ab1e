/*
 * Checks the trial limits on the generated script box. Its two-item context menu has the first
 * item disabled and the second selecting the whole script, Ctrl+C is swallowed, and Execute Script
 * raises a single message without running the script.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZStoredProc.Tests
{
	public class ScriptBoxTests
	{
		[Fact]
		public void InTheTrialCopyIsDisabledKeysAreDroppedAndSelectAllSelectsTheScript()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				mainForm.Show();
				TextBox script = TestHelper.Get<TextBox>(mainForm, "txtGeneratedCode");
				script.Text = "SELECT Name FROM Customers";
				script.Select(0, 6);
				// The menu pops up in a loop of its own: a message posted from another thread reads
				// and answers it, then hides it.
				int items = 0;
				bool copyEnabled = true;
				// Fires once after 300 ms on a pool thread; BeginInvoke moves the work onto the UI
				// thread, where the menu's own loop picks it up.
				using (new System.Threading.Timer(_ => script.BeginInvoke((MethodInvoker)delegate
				{
					items = script.ContextMenu.MenuItems.Count;
					copyEnabled = script.ContextMenu.MenuItems[0].Enabled;
					script.ContextMenu.MenuItems[1].PerformClick();
					TestHelper.Call(script.ContextMenu, "Hide");
				}), null, 300, System.Threading.Timeout.Infinite))
				{
					// A right mouse-down shows the menu and returns only once the posted work has
					// hidden it.
					TestHelper.Call(mainForm, "txtGeneratedCode_MouseDown", script, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
				}
				Assert.Equal(2, items);
				Assert.False(copyEnabled);
				Assert.Equal(script.Text.Length, script.SelectionLength);

				KeyEventArgs keyPress = new KeyEventArgs(Keys.Control | Keys.C);
				TestHelper.Call(mainForm, "txtGeneratedCode_KeyDown", script, keyPress);
				Assert.True(keyPress.SuppressKeyPress);
			}
		}

		[Fact]
		public void ExecuteScriptInTheTrialIsRefusedAndRunsNothing()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				TestHelper.Connect(mainForm, "LOCAL");
				SQLSMOHelper helper = TestHelper.Get<SQLSMOHelper>(mainForm, "sqlSMOHelper");
				helper.Database = "shop";
				TextBox script = TestHelper.Get<TextBox>(mainForm, "txtGeneratedCode");
				script.Text = "CREATE TABLE Made (Id int)";
				script.SelectAll();

				Assert.Single(TestHelper.Answering(() => TestHelper.Call(mainForm, "executeScriptButton_Click", mainForm, EventArgs.Empty)));
				// The table the script would have made is not among shop's tables.
				Assert.DoesNotContain("Made", helper.Tables.Cast<string>());
			}
		}
	}
}
