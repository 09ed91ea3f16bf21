using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// The tests share the static Logger and start processes in their own folders.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmwareBatchTools.Tests
{
    /// <summary>
    /// A test class that gets a new empty folder for each test.
    /// </summary>
    public abstract class TempDirTest : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "fbt-" + Path.GetRandomFileName());

        protected TempDirTest() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            Logger.logTarget = null;
            Directory.Delete(dir, true);
        }

        protected string PathOf(string name) { return Path.Combine(dir, name); }

        /// <summary>
        /// Stores the tasks in a new project as the settings window does, and saves it.
        /// </summary>
        protected ProjectFile SaveProject(string name, params Task[] tasks)
        {
            ProjectFile projectFile = new ProjectFile("FirmwareBatchTools");
            TaskManager taskManager = new TaskManager("FirmwareBatchTools", projectFile);
            foreach (Task t in tasks)
                Assert.True(taskManager.AddTask(t));
            projectFile.FileName = PathOf(name);
            Assert.True(projectFile.SaveSettings());
            return projectFile;
        }

        /// <summary>
        /// Runs FirmwareBatchConsole.exe under mono in the test's folder, as a user does.
        /// </summary>
        protected int RunConsole(out string output, IDictionary<string, string> env, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono");
            psi.Arguments = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FirmwareBatchConsole.exe") + "\"";
            foreach (string a in args)
                psi.Arguments += " \"" + a + "\"";
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardInput = true;
            if (env != null)
                foreach (KeyValuePair<string, string> kv in env)
                    psi.EnvironmentVariables[kv.Key] = kv.Value;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Close();
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        protected int RunConsole(out string output, params string[] args)
        {
            return RunConsole(out output, null, args);
        }
    }
}
