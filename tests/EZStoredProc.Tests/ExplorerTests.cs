/*
 * Walks the server tree the main form builds: expanding a database adds its tables, and each table
 * gets one child per procedure kind switched on. Generating from a selected node writes a script
 * into txtGeneratedCode. The helpers call the form's handlers directly, the way the tree and menu
 * would.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZStoredProc.Tests
{
	public class ExplorerTests
	{
		private static void expand(MainForm mainForm, TreeNode node)
		{
			TestHelper.Call(mainForm, "tvwServerExplorer_BeforeExpand", mainForm, new TreeViewCancelEventArgs(node, false, TreeViewAction.Expand));
		}

		private static string generate(MainForm mainForm, TreeNode node)
		{
			TestHelper.Get<TreeView>(mainForm, "tvwServerExplorer").SelectedNode = node;
			// Generating must raise no message before the script box is read.
			Assert.Empty(TestHelper.Answering(() => TestHelper.Call(mainForm, "generateStoredProcedure", mainForm, EventArgs.Empty)));
			return TestHelper.Get<TextBox>(mainForm, "txtGeneratedCode").Text;
		}

		[Fact]
		public void ExpandingADatabaseListsItsTablesWithOneNodePerProcedureKindSwitchedOn()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				TestHelper.Connect(mainForm, "LOCAL");
				// With Update off, its child node is left out of each table.
				TestHelper.Get<CachedObject>(mainForm, "cachedObject").GenerateUpdateStoredProc = false;
				TreeNode shop = TestHelper.Node(TestHelper.Get<TreeView>(mainForm, "tvwServerExplorer").Nodes, "shop");
				expand(mainForm, shop);

				// Single: shop holds exactly one table.
				TreeNode customers = shop.Nodes.Cast<TreeNode>().Single();
				Assert.Equal("Customers", customers.Text);
				Assert.Equal(new[] { "INSERT Stored Procedure", "SELECT Stored Procedure", "DELETE Stored Procedure" },
					customers.Nodes.Cast<TreeNode>().Select(node => node.Text));
			}
		}

		[Fact]
		public void GeneratesForADatabaseATableAndOneProcedureOfItsOwnDatabase()
		{
			TestHelper.ResetRegistry();
			using (MainForm mainForm = TestHelper.StartMainForm())
			{
				TestHelper.Connect(mainForm, "LOCAL");
				TreeNodeCollection databases = TestHelper.Get<TreeView>(mainForm, "tvwServerExplorer").Nodes;
				TreeNode hr = TestHelper.Node(databases, "hr");
				TreeNode shop = TestHelper.Node(databases, "shop");
				expand(mainForm, hr);
				expand(mainForm, shop);

				string script = generate(mainForm, shop);
				// Splitting on the marker gives one piece more than the number of times it occurs,
				// so 5 pieces mean four procedures: all kinds for Customers, the only table in
				// shop.
				Assert.Equal(4, script.Split(new[] { "CREATE PROCEDURE" }, StringSplitOptions.None).Length - 1);
				Assert.Contains("CREATE PROCEDURE [dbo].[sproc_CustomersDelete]", script);

				script = generate(mainForm, TestHelper.Node(shop.Nodes, "Customers"));
				Assert.Contains("CREATE PROCEDURE [dbo].[sproc_CustomersInsert]", script);
				Assert.Contains("CREATE PROCEDURE [dbo].[sproc_CustomersUpdate]", script);

				// A procedure under the first database expanded, while the second was expanded last.
				script = generate(mainForm, TestHelper.Node(TestHelper.Node(hr.Nodes, "Staff").Nodes, "SELECT Stored Procedure"));
				Assert.Contains("CREATE PROCEDURE [dbo].[sproc_StaffSelect]", script);
				// Only the chosen kind is generated, and it comes from hr even though shop was
				// expanded after it.
				Assert.DoesNotContain("INSERT", script);
			}
		}
	}
}
