using System;
using System.Windows.Forms;
using MystiqueSdk;

namespace CoreClient
{
	/// <summary>
	/// The program's start, and the one agent that its windows talk to.
	/// </summary>
	internal static class ThinClientApp
	{
		internal static readonly Agent Agent = new Agent();

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
