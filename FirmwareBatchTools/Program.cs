/*
 * Starts the GUI. It refuses to run when the executing assembly's version differs from
 * ProjectFile.VersionNumber. Otherwise it creates the shared project file and main form in these
 * static fields, loads the project file named by the first command-line argument if one is given,
 * and runs the main form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace FirmwareBatchTools
{
	static class FirmwareBatchGui
	{
		public static string      settingsRoot = "FirmwareBatchTools";

		public static ProjectFile projectFile;
		public static frmMain     mainForm;
		public static string[]    cmdArgs;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Any exception in this check, including the mismatch thrown below, is shown in a
				// message box and ends the program before any form exists.
				if (!assembly.GetName().Version.Equals(ProjectFile.VersionNumber))
				{
					throw new Exception(assembly.GetName().ToString() + "\ndiffers from DLL version (" + ProjectFile.VersionNumber + ")! Please don't mix file versions!");
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return;
			}
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Logger.LogDebugModules = "Main;frmMain";
			Logger.LogTextModules  = "Main;frmMain";
			
			projectFile = new ProjectFile(settingsRoot);
			mainForm = new frmMain();
			Logger.logTarget = mainForm;
			
			if (args.Length > 0)
			{
				if (!projectFile.LoadSettings(args[0]))
				{
					MessageBox.Show("Error while loading project file " + args[0]);
					return;
				}
			}
			
			cmdArgs = args;

			Application.Run(mainForm);
		}
	}
}
