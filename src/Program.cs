using System;
using System.Windows.Forms;

namespace HyperVFileMgr
{
	/// <summary>
	/// Starts the program: logging to the console, then the main window.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			log4net.Config.BasicConfigurator.Configure();
			Application.EnableVisualStyles();
			Application.Run(new HyperV());
		}
	}
}
