using System;
using System.Windows.Forms;

namespace LannoVel
{
	internal static class Program
	{
		/// <summary>
		/// The start: the main window with the command line (a label file, then /p /r /n /s /v).
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new mainForm(args));
		}
	}
}
