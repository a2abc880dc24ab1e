/*
 * Checks the options dialog in two ways. Through the main form's menu, OK must copy the edits into
 * the cached settings and the registry, and Cancel must drop them. On its own, its check boxes
 * must keep at least one procedure kind and one key column on, and enable the boxes that belong to
 * them.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EZStoredProc.Tests
{
	public class OptionsTests
	{
		private static void click(object form, string handler)
		{
			TestHelper.Call(form, handler, form, EventArgs.Empty);
		}

		[Fact]
		public void OkWritesTheEditsToTheSettingsAndTheRegistryAndCancelDropsThem()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				CachedObject cachedObject = TestHelper.Get<CachedObject>(mainForm, "cachedObject");
				// Opens the dialog from the menu, makes the same two edits each time, and closes
				// it with the given button's handler.
				Action<string> edit = button => TestHelper.Answering(() => click(mainForm, "optionsMenuItem_Click"), options =>
				{
					// The dialog shows the cached prefix, so it still reads sproc_ after the
					// registry key is deleted.
					Assert.Equal("sproc_", TestHelper.Get<TextBox>(options, "storedProcPrefixTextBox").Text);
					TestHelper.Get<TextBox>(options, "storedProcPrefixTextBox").Text = "usp_";
					TestHelper.Get<CheckBox>(options, "addDBOToTableCheckBox").Checked = false;
					click(options, button);
				});

				edit("cancelButton_Click");
				Assert.Equal("sproc_", cachedObject.StoredProcPrefix);
				Assert.True(cachedObject.AddDBOToTable);
				Assert.Equal("sproc_", RegHelper.GetRegistryValue("StoredProcPrefix"));

				// Without the settings key a setting reads as empty, and OK creates the key.
				Registry.LocalMachine.DeleteSubKeyTree(RegHelper.SoftwareSubKey);
				Assert.Equal("", RegHelper.GetRegistryValue("StoredProcPrefix"));
				edit("okButton_Click");
				Assert.Equal("usp_", cachedObject.StoredProcPrefix);
				Assert.False(cachedObject.AddDBOToTable);
				Assert.Equal("usp_", RegHelper.GetRegistryValue("StoredProcPrefix"));
				// The check box is saved as the text False.
				Assert.Equal("False", RegHelper.GetRegistryValue("AddDBOToTable"));
			}
		}

		[Fact]
		public void AtLeastOneKindAndOneKeyStayCheckedAndTheBoxesFollowTheirCheckBoxes()
		{
			CachedObject cachedObject = new CachedObject();
			cachedObject.GenerateInsertStoredProc = cachedObject.GenerateSelectStoredProc = cachedObject.GenerateUpdateStoredProc = true;
			cachedObject.UsePrimaryKeysInWhereClause = true;
			cachedObject.GenerateGrantExecuteStatement = true;
			cachedObject.RoleOrUserNameToGrantExecuteTo = "readers";
			using (OptionsForm options = new OptionsForm(cachedObject))
			{
				// Loading shows the cached settings: Delete and the identity key are off.
				Assert.False(TestHelper.Get<CheckBox>(options, "generateDeleteCheckBox").Checked);
				Assert.False(TestHelper.Get<TextBox>(options, "suffixForDeleteStoredProcTextBox").Enabled);
				Assert.False(TestHelper.Get<CheckBox>(options, "useIdentityFieldInWhereClauseCheckBox").Checked);

				foreach (string kind in new[] { "generateInsertCheckBox", "generateSelectCheckBox", "generateUpdateCheckBox" })
				{
					TestHelper.Get<CheckBox>(options, kind).Checked = false;
				}
				// Delete was already off, so Update, the last kind unchecked, is kept checked;
				// Insert's suffix box follows its cleared check box.
				Assert.True(TestHelper.Get<CheckBox>(options, "generateUpdateCheckBox").Checked);
				Assert.False(TestHelper.Get<TextBox>(options, "suffixForInsertStoredProcTextBox").Enabled);
				Assert.True(TestHelper.Get<TextBox>(options, "suffixForUpdateStoredProcTextBox").Enabled);

				TestHelper.Get<CheckBox>(options, "usePrimaryKeyInWhereClauseCheckBox").Checked = false;
				// The identity key is off, so the primary key check can't be cleared.
				Assert.True(TestHelper.Get<CheckBox>(options, "usePrimaryKeyInWhereClauseCheckBox").Checked);

				CheckBox grant = TestHelper.Get<CheckBox>(options, "generateGrantExecCheckBox");
				TextBox grantName = TestHelper.Get<TextBox>(options, "grantExecuteToUserTextBox");
				grant.Checked = false;
				Assert.False(grantName.Enabled);
				grantName.Text = "";
				grant.Checked = true;
				Assert.True(grantName.Enabled);
				// Checking grant again with an empty name fills in public.
				Assert.Equal("public", grantName.Text);

				grantName.Text = "";
				// setCachedObject copies the dialog into the cached settings, and an empty grant
				// name is saved as public.
				TestHelper.Call(options, "setCachedObject");
				Assert.Equal("public", cachedObject.RoleOrUserNameToGrantExecuteTo);
			}
		}
	}
}
