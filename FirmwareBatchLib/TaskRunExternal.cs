/*
 * Starts an external program, captures its standard output and turns that output into a run
 * result. LoadSpecificSettings and StoreSpecificSettings use the same keys under the task's
 * settings base, so a stored task reloads with the same values. Run fills placeholders in the
 * executable and parameters from the run variables and waits for the program to end. It then
 * searches the output for the success and failure texts. The exit code is not examined, and when
 * no check is enabled or nothing matches, the result is UNDEFINED, which does not stop later
 * tasks.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace FirmwareBatchTools
{
    /// <summary>
    /// Task that starts a program, captures its standard output, and judges the result by searching
    /// that output for configured text.
    /// </summary>
    public class TaskRunExternal : Task
    {

        public String Executable { get { return executable; } set { executable = value; } }
        public String Parameters { get { return parameters; } set { parameters = value; } }
        public bool CompareOutputForSuccess { get { return compareOutputForSuccess; } set { compareOutputForSuccess = value; } }
        public bool CompareOutputForFailure { get { return compareOutputForFailure; } set { compareOutputForFailure = value; } }
        public bool SuccessHasPriority { get { return successHasPriority; } set { successHasPriority = value; } }
        public bool FailureHasPriority { get { return failureHasPriority; } set { failureHasPriority = value; } }
        public String SCompareOutputForSuccess { get { return sCompareOutputForSuccess; } set { sCompareOutputForSuccess = value; } }
        public String SCompareOutputForFailure { get { return sCompareOutputForFailure; } set { sCompareOutputForFailure = value; } }

        /// <summary>
        /// The executable and parameters are shown as stored, with placeholders unresolved, because
        /// no run variables are available here.
        /// </summary>
        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[2];
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            info[1] = "Execute: " + executable + " " + parameters;
            return info;
        }

        /// <summary>
        /// Missing keys fall back to the defaults given here, so a task saved without compare
        /// settings loads with both checks disabled and both priority flags true.
        /// </summary>
        protected override bool LoadSpecificSettings()
        {
            executable = projectFile.GetString(settingsBase + "/Executable", "", false);
            parameters = projectFile.GetString(settingsBase + "/Parameters", "", false);
            compareOutputForSuccess = projectFile.GetBool(settingsBase + "/CompareSuccess.Enabled", false);
            compareOutputForFailure = projectFile.GetBool(settingsBase + "/CompareFailure.Enabled", false);
            successHasPriority = projectFile.GetBool(settingsBase + "/CompareSuccess.Priority", true);
            failureHasPriority = projectFile.GetBool(settingsBase + "/CompareFailure.Priority", true);
            sCompareOutputForSuccess = projectFile.GetString(settingsBase + "/CompareSuccess", "", false);
            sCompareOutputForFailure = projectFile.GetString(settingsBase + "/CompareFailure", "", false);
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            projectFile.StoreString(settingsBase + "/Executable", executable);
            projectFile.StoreString(settingsBase + "/Parameters", parameters);
            projectFile.StoreBool(settingsBase + "/CompareSuccess.Enabled", compareOutputForSuccess);
            projectFile.StoreBool(settingsBase + "/CompareFailure.Enabled", compareOutputForFailure);
            projectFile.StoreBool(settingsBase + "/CompareSuccess.Priority", successHasPriority);
            projectFile.StoreBool(settingsBase + "/CompareFailure.Priority", failureHasPriority);
            projectFile.StoreString(settingsBase + "/CompareSuccess", sCompareOutputForSuccess);
            projectFile.StoreString(settingsBase + "/CompareFailure", sCompareOutputForFailure);
            return true;
        }

        /// <summary>
        /// Any exception from starting or reading the process, such as an executable that cannot be
        /// found, is logged and becomes FAILED.
        /// </summary>
        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            try
            {
                // Variables are inserted twice so a variable whose value itself contains a
                // placeholder is resolved too.
                Logger.Log(Logger.LogLevel.INFO, "TaskRunExternal.Run", "Running: " + variables.InsertVariables(variables.InsertVariables(executable)) + " " + variables.InsertVariables(variables.InsertVariables(parameters)));
                String output;
                // Disposing the Process releases its resources once the program has exited and its
                // output has been read.
                using (Process p = new Process())
                {
                    p.StartInfo.FileName = variables.InsertVariables(variables.InsertVariables(executable));
                    p.StartInfo.Arguments = variables.InsertVariables(variables.InsertVariables(parameters));
                    // Shell execution must be off for standard output to be redirected. Standard
                    // error is not redirected, so only standard output is searched.
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                    // Output is read fully before waiting for exit, so a tool that fills the output
                    // pipe cannot block while the task waits for it.
                    output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                Logger.Log(Logger.LogLevel.RAW, "TaskRunExternal.Run", output);

                // Examine the output: the text with priority first, then the other one.
                // An empty compare string is contained in any output, so enabling a check with
                // no text always matches.
                if (successHasPriority && compareOutputForSuccess && output.Contains(variables.InsertVariables(sCompareOutputForSuccess)))
                    return RunResult.SUCCESS;
                // The compare texts get variables inserted only once, unlike the executable and
                // parameters. Take output "PASS ... FAIL" with texts PASS and FAIL and both checks
                // enabled: with success priority the line above already returned SUCCESS, and
                // without it this line returns FAILED.
                if (compareOutputForFailure && output.Contains(variables.InsertVariables(sCompareOutputForFailure)))
                    return RunResult.FAILED;
                // Without success priority, a success match counts only after the failure text was
                // not found.
                if (compareOutputForSuccess && output.Contains(variables.InsertVariables(sCompareOutputForSuccess)))
                    return RunResult.SUCCESS;
            }
            catch(Exception e)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskRunExternal.Run", "Error: " + e.Message);
                return RunResult.FAILED;
            }

            // No need to compare outputs, or a problem occurred, no failures though.
            return RunResult.UNDEFINED;
        }

        /// <summary>
        /// No state is kept between Run and RunComplete, so the final result of the run needs no
        /// handling here.
        /// </summary>
        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskRunExternal.RunComplete", "Nothing to do.");
        }

        private String executable = "";
        private String parameters = "";
        private bool compareOutputForSuccess = false;
        private bool compareOutputForFailure = false;
        /// <summary>
        /// These defaults apply only to tasks built in code. Loading from the project file replaces
        /// them, and there failure priority defaults to true.
        /// </summary>
        private bool successHasPriority = true;
        private bool failureHasPriority = false;
        private String sCompareOutputForSuccess = "";
        private String sCompareOutputForFailure = "";
        
    }
}
