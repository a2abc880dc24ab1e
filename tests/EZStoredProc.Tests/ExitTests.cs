/*
 * Runs the main form in a real message loop and posts one exit handler once the form has loaded,
 * then checks that the loop ended with the form disposed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace EZStoredProc.Tests
{
	public class ExitTests
	{
		[Theory]
		[InlineData("exitMenuItem_Click")]
		[InlineData("exitButton_Click")]
		public void ExitEndsTheProgram(string handler)
		{
			TestHelper.ResetRegistry();
			MainForm mainForm = TestHelper.StartMainForm();
			mainForm.Load += delegate
			{
				mainForm.BeginInvoke((MethodInvoker)(() => TestHelper.Call(mainForm, handler, mainForm, EventArgs.Empty)));
			};
			Application.Run(mainForm);
			Assert.True(mainForm.IsDisposed);
		}
	}
}
