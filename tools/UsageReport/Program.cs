/*
 * Runs the validator form as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace Dashboard
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new validator());
		}
	}
}
