/*
 * Console entry point that either registers a per-user file association in the registry or loads a
 * project file and runs the tasks named on the command line, turning the outcome into exit code 0
 * or 1. Main first checks that the running assembly's version equals ProjectFile.VersionNumber,
 * then routes Logger output to a LogConsole that echoes each line to the console and buffers it
 * until GetCurrentLogContent drains it. An argument starting with "command:" selects a command;
 * otherwise args[0] is the project path and the remaining arguments are tasks handed to
 * TaskManager. RegisterFileType validates its inputs, writes the ProgID and association keys,
 * notifies the shell and waits for a keypress before returning.
 */
using System;
using System.Linq;

using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;

namespace FirmwareBatchTools
{
    class FirmwareBatchConsole
    {
        /// <summary>
        /// The same root name is passed to both ProjectFile and TaskManager, so both use one
        /// settings root.
        /// </summary>
        public static string settingsRoot = "FirmwareBatchTools";
        public static LogConsole logTarget;
        public static ProjectFile projectFile;

        [DllImport("Shell32.dll", EntryPoint = "SHChangeNotify", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Returns 0 only when registertype succeeds or the task run passes; every early exit
        /// returns 1, including a version mismatch, no arguments, an unknown command or a failed
        /// project load.
        /// </summary>
        static int Main(string[] args)
        {
            Assembly curAssem = null;
            TaskManager taskManager;
            bool taskFailed;

            try
            {
                curAssem = Assembly.GetExecutingAssembly();

                // This check runs before the logger is set up, so a mismatch is written straight
                // to the console.
                if (curAssem.GetName().Version.Equals(ProjectFile.VersionNumber) == false)
                {
                    throw new Exception(curAssem.GetName().ToString() + "\ndiffers from DLL version (" + ProjectFile.VersionNumber + ")! Please don't mix file versions!");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }

            // Must be in place before any Logger.Log call below, including those inside
            // RegisterFileType.
            logTarget = new LogConsole();
            Logger.logTarget = logTarget;
            Logger.LogDebugModules = "Main";
            Logger.LogTextModules = "Main";

            projectFile = new ProjectFile(settingsRoot);
            if (args.Length < 1)
            {
                // Must provide at least one argument.
                return 1;
            }

            if (args[0].StartsWith("command:"))
            {
                // Check the command
                string cmdType = args[0].Substring(8, args[0].Length - 8);
                // "command:" is 8 characters, so "command:registertype" yields "registertype";
                // matching is case-sensitive.
                switch (cmdType)
                {
                    case "registertype":
                        {
                            // registertype needs args[1] as the application name, args[2] as the
                            // executable path and args[3] as the extension, for example
                            // "command:registertype MyApp.Proj C:\tools\app.exe .fwb".
                            if (args.Length < 4)
                            {
                                return 1;
                            }

                            if (RegisterFileType(args[1], args[2], args[3]) == false)
                            {
                                return 1;
                            }

                            return 0;
                        }
                }

                // Any command other than registertype ends up here.
                return 1;
            }
            
            // args[0] is treated as the project path only when it is not a command.
            if (projectFile.LoadSettings(args[0]) == false)
            {
                return 1;
            }

            taskManager = new TaskManager(settingsRoot, projectFile);

            // Order of arguments: Project Path, Task0, Task1, Task2...
            taskFailed = !taskManager.ProcessTasks(args, 1, 0);
            // The result text is logged whether or not a task failed.
            Logger.Log(Logger.LogLevel.INFO, "FirmwareBatchConsole.Main", taskManager.DisplayResult);

            if (taskFailed == false)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns false on a validation or registry failure. Both the success and failure paths
        /// wait for a keypress, so the call blocks until the user responds.
        /// </summary>
        private static bool RegisterFileType(string appName, string appExecutable, string fileType)
        {
            Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "appName=\"" + appName + "\"");
            Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "appExecutable=\"" + appExecutable + "\"");
            Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "fileType=\"" + fileType + "\"");
            
            // Each stage name is set just before its registry call so the catch can report which
            // step threw.
            string stage = "";
            try
            {
                // Only letters, digits, underscore and dot are allowed, which keeps the name a
                // single key under Software\Classes.
                if (Regex.IsMatch(appName, "^[a-zA-Z0-9_.]+$") == false)
                    throw new Exception("Invalid application name.");

                // The extension must be a dot followed by letters or digits, so ".fwb" passes
                // while "fwb" or ".f-b" is rejected.
                if (Regex.IsMatch(fileType, "^\\.[a-zA-Z0-9]+$") == false)
                    throw new Exception("Invalid file type.");

                if (File.Exists(appExecutable) == false)
                    throw new Exception("Application executable not found.");

                // CreateSubKey opens the key if it already exists, so running the command again
                // overwrites the values.
                stage = "fileReg"; RegistryKey fileReg = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + fileType);
                stage = "fileReg.Value"; fileReg.SetValue("", appName);

                // appName serves as the ProgID that the extension key's default value points to.
                stage = "appReg"; RegistryKey appReg = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + appName);

                stage = "defIcon"; RegistryKey defIcon = appReg.CreateSubKey(@"DefaultIcon");
                // ",0" selects the first icon resource in the executable.
                stage = "defIcon.Value"; defIcon.SetValue("", appExecutable + ",0");

                stage = "shell"; RegistryKey shell = appReg.CreateSubKey(@"shell");
                stage = "shell.Value"; shell.SetValue("", "open");

                stage = "openCmd"; RegistryKey openCmd = shell.CreateSubKey(@"open\command");
                // The executable path and %1, which is replaced by the opened file, are quoted so
                // that paths with spaces survive.
                stage = "openCmd.Value"; openCmd.SetValue("", "\"" + appExecutable + "\" \"%1\"");

                stage = "editCmd"; RegistryKey editCmd = shell.CreateSubKey(@"edit\command");
                stage = "editCmd.Value"; editCmd.SetValue("", "\"" + appExecutable + "\" \"%1\"");

                // Setting Progid under UserChoice records appName as the current user's choice for
                // this extension.
                stage = "appAssoc"; RegistryKey appAssoc = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + fileType);
                stage = "uChoice"; RegistryKey uChoice = appAssoc.CreateSubKey(@"UserChoice");
                stage = "uChoice.Value"; uChoice.SetValue("Progid", appName);
                uChoice.Close(); appAssoc.Close(); editCmd.Close(); openCmd.Close(); shell.Close(); defIcon.Close(); appReg.Close(); fileReg.Close();

                // Tells the shell to refresh after the association keys change.
                SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);

                Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "Successfully registered file type.");
            }
            catch (Exception e)
            {
                // stage is still empty if a validation check threw, so that message starts with ":
                // ".
                Logger.Log(Logger.LogLevel.ERROR, "RegisterFileType", stage + ": " + e.Message);
                Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "Please press any key to continue...");
                Console.ReadKey();

                return false;
            }

            Logger.Log(Logger.LogLevel.INFO, "RegisterFileType", "Please press any key to continue...");
            Console.ReadKey();
            return true;

        }
    
    }
    

    class LogConsole : LogTarget
    {
        /// <summary>
        /// Starts as null; string concatenation treats null as empty, so the first line appends
        /// normally.
        /// </summary>
        private string logContent;

        public void WriteLogLine(string logDate, string logType, string logModule, string logText, bool highlight)
        {
            string content;

            content = logDate + "  " + logType + "  " + logModule + "  " + logText;
            Console.WriteLine(content);
            logContent = logContent + content + "\r\n";
        }

        public void WriteRawLine(string logText)
        {
            Console.WriteLine(logText);
            logContent = logContent + logText + "\r\n";
        }

        /// <summary>
        /// Returns the text buffered since the last call and clears the buffer; returns null if
        /// nothing has been written yet.
        /// </summary>
        public string GetCurrentLogContent()
        {
            string currentLogContent;

            currentLogContent = logContent;
            logContent = "";

            return currentLogContent;
        }
    }
}
