// Test helpers: a registry and a SQL Server stand-in data folder of the tests' own, reflection
// access to the forms' members, and an answerer for the modal windows the program opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EZStoredProc.Tests
{
	static class TestHelper
	{
		public static readonly string Root = Path.Combine(Path.GetTempPath(), "ezstoredproc-tests-" + Guid.NewGuid().ToString("N"));
		public static readonly string Server = "LOCAL";
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		static TestHelper()
		{
			// The test host is the entry program here, so the licence web service's address is
			// taken from the program's own config file.
			System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)
				Type.GetType("SharedComponents.Properties.Settings, SharedComponents").GetProperty("Default").GetValue(null);
			settings["SharedComponents_CaldarixServices_CaldarixServices"] =
				XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EZStoredProc.exe.config")).Descendants("value").Single().Value;
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("SQLSERVER_STANDIN_DATA", Path.Combine(Root, "data"));
			Registry.LocalMachine.CreateSubKey(RegHelper.SoftwareSubKey).Close();
			MakeDatabase(Server, "shop",
				"CREATE TABLE Customers ([Id] int IDENTITY(1,1) PRIMARY KEY, [Name] nvarchar(50), Price decimal(18,2), Stamp timestamp)");
			MakeDatabase(Server, "hr", "CREATE TABLE Staff (Code char(5) PRIMARY KEY, [Full Name] nvarchar(40))");
			MakeDatabase(Server, "rules",
				"CREATE TABLE PkOnly (Code nchar(10) PRIMARY KEY, Name nvarchar(50), Data [varbinary(max)])\nGO\n" +
				"CREATE TABLE IdOnly (Id int IDENTITY(1,1), Name varchar(20), Stamp timestamp)\nGO\n" +
				"CREATE TABLE Both (Id int IDENTITY(1,1), Code char(5), Price decimal(10,4), PRIMARY KEY (Code))\nGO\n" +
				"CREATE TABLE Neither (Name nvarchar(10), Qty numeric(9,3))\nGO\n" +
				"CREATE TABLE [sales.Orders] (OrderId int PRIMARY KEY, Total money)");
		}

		/// <summary>
		/// Writes the registry defaults shipped with the program; no licence values stay.
		/// </summary>
		public static void ResetRegistry()
		{
			string defaults = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry/LocalMachine/software/caldarix_ezstoredproc/values.xml");
			RegistryKey key = Registry.LocalMachine.CreateSubKey(RegHelper.SoftwareSubKey);
			foreach (string name in key.GetValueNames())
			{
				key.DeleteValue(name);
			}
			foreach (XElement value in XDocument.Load(defaults).Root.Elements())
			{
				key.SetValue((string)value.Attribute("name"), value.Value);
			}
		}

		public static void MakeDatabase(string server, string database, string script)
		{
			Directory.CreateDirectory(Path.Combine(Root, "data", server));
			File.Create(Path.Combine(Root, "data", server, database + ".db")).Close();
			ServerConnection connection = new ServerConnection();
			connection.ServerInstance = server;
			connection.ExecuteNonQuery("USE [" + database + "]\nGO\n" + script);
		}

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Members).GetValue(owner);
		}

		public static object Call(object owner, string name, params object[] arguments)
		{
			try
			{
				return owner.GetType().GetMethod(name, Members).Invoke(owner, arguments);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// Runs the action; each modal window it opens is recorded (a message box by its text,
		/// any other form by its type name) and handed to answer, which closes it by default.
		/// </summary>
		public static List<string> Answering(Action action, Action<Form> answer = null)
		{
			List<string> seen = new List<string>();
			List<Form> handled = new List<Form>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (form.Modal && form.Visible && !handled.Contains(form))
					{
						handled.Add(form);
						FieldInfo text = form.GetType().GetField("msgbox_text", Members);
						seen.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
						(answer ?? (f => f.Close()))(form);
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}

		/// <summary>
		/// Fills the login controls and presses Connect; returns the messages shown.
		/// </summary>
		public static List<string> Connect(MainForm mainForm, string server, bool sqlServerLogin = false, string user = "", string password = "")
		{
			Get<ComboBox>(mainForm, "selServers").Text = server;
			Get<RadioButton>(mainForm, "sqlServerLoginRadioButton").Checked = sqlServerLogin;
			Get<RadioButton>(mainForm, "windowsLoginRadioButton").Checked = !sqlServerLogin;
			Get<TextBox>(mainForm, "txtUser").Text = user;
			Get<TextBox>(mainForm, "txtPassword").Text = password;
			return Answering(() => Call(mainForm, "connectButton_Click", mainForm, EventArgs.Empty));
		}

		public static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			return nodes.Cast<TreeNode>().Single(node => node.Text == text);
		}

		/// <summary>
		/// Starts the program's main window the way Main does: the licence dialog opens first
		/// (and is closed here) while no licence is stored.
		/// </summary>
		public static MainForm StartMainForm(List<string> dialogs = null)
		{
			MainForm mainForm = null;
			List<string> seen = Answering(() => mainForm = new MainForm());
			if (dialogs != null)
			{
				dialogs.AddRange(seen);
			}
			return mainForm;
		}
	}
}
