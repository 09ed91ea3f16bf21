/*
 * Keeps the ordered list of tasks for one project and runs them in order. Their settings are
 * stored in the project file under the base followed by "/Tasks/TaskN", with the count stored
 * under the base followed by "/Tasks.Count". A task's settings path depends on its list index.
 * Adding, removing or moving a task therefore deletes and re-stores the settings of every task
 * whose index changes. ProcessTasks starts a run: it builds the variables, reloads the tasks with
 * CreateTasks, and hands them to RunTasks. RunTasks runs the tasks against one BinaryContainer,
 * writes the log files, calls RunComplete on each task, stores the changed settings and can save
 * the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace FirmwareBatchTools
{
    public class TaskManager
    {
        /// <summary>
        /// List order is both run order and settings order. Index i maps to the "/TaskI" settings
        /// key.
        /// </summary>
        List<Task> taskList = new List<Task>();
        /// <summary>
        /// Stays empty until RunTasks reaches its end, and is then replaced on every run.
        /// </summary>
        String displayResult = "";

        public String DisplayResult { get { return displayResult; } }
        public List<Task> TaskList { get { return taskList; } }

        String settingsBase;
        ProjectFile projectFile;
        
        #region Construction

        // Constructor
        public TaskManager(String newSettingsBase, ProjectFile newProjectFile)
        {
            // Appending "/Tasks" here makes the count key end in "/Tasks.Count" and the task keys
            // end in "/Tasks/Task0", "/Tasks/Task1" and so on.
            settingsBase = newSettingsBase + "/Tasks";
            projectFile = newProjectFile;
        }

        #endregion

        #region Check and Manage Tasks

        /// <summary>
        /// Empties only the in-memory list. The task settings in the project file are left in
        /// place.
        /// </summary>
        public void ClearTasks()
        {
            taskList.Clear();
        }

        /// <summary>
        /// insertIndex may equal Count, which appends. For example, inserting at 1 into three tasks
        /// moves the old tasks 1 and 2 to 2 and 3. UpdateTaskSettings then rewrites slots 1 to 3,
        /// including the new task's own slot.
        /// </summary>
        public bool AddTask(Task t, int insertIndex)
        {
            bool success = true;

            // Check if index is valid
            if((insertIndex < 0) || (insertIndex > taskList.Count))
                return false;

            // The same instance cannot be added twice. Two list entries would otherwise share one
            // settings path.
            if(taskList.Contains(t))
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskManager.AddTask", "This task is already in the list!");
                success = false;
            }
            else
            {
                Logger.Log(Logger.LogLevel.DEBUG, "TaskManager.AddTask", "Adding an existing Task of type " + t.TaskType);
                // The base must be set before UpdateTaskSettings, because that method first
                // removes settings at each task's current base.
                t.SettingsBase = settingsBase + "/Task" + insertIndex;
                t.ProjectFile = projectFile;
                taskList.Insert(insertIndex, t);
                // The count is stored before the per-task settings, so the count is already
                // updated if a later store fails.
                projectFile.StoreUInt32(settingsBase + ".Count", (UInt32)taskList.Count);
                if (!(success = UpdateTaskSettings(insertIndex, taskList.Count - 1)))
                {
                    Logger.Log(Logger.LogLevel.ERROR, "TaskManager.AddTask", "Cannot store tasks settings!");
                }
            }

            return success;
        }

        public bool AddTask(Task t)
        {
            return AddTask(t, taskList.Count);
        }

        /// <summary>
        /// Deletes every task's settings in the range before storing any of them. With a single
        /// loop, deleting a task's old slot could erase the settings just stored there by the task
        /// that moved into that slot. An empty or reversed range returns false.
        /// </summary>
        protected bool UpdateTaskSettings(int firstTaskIndex, int lastTaskIndex)
        {
            // Check validity of the indexes
            if ((firstTaskIndex < 0) || (lastTaskIndex < firstTaskIndex) || (lastTaskIndex >= taskList.Count))
                return false;

            //Make sure all regions are deleted
            for (int i = firstTaskIndex; i <= lastTaskIndex; i++)
            {
                Task t = taskList.ElementAt(i);
                if (!t.RemoveSettings())
                    return false;
            }

            // Update settings base for each task
            for (int i = firstTaskIndex; i <= lastTaskIndex; i++)
            {
                Task t = taskList.ElementAt(i);
                // The new base is taken from the current list index. This keeps the keys dense and
                // in order after any insert or removal.
                t.SettingsBase = settingsBase + "/Task" + i;
                if (!t.StoreSettings())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// For example, removing index 0 of three tasks moves tasks 1 and 2 down to 0 and 1. Their
        /// old Task1 and Task2 entries are deleted and rewritten as Task0 and Task1, so no Task2
        /// entry remains.
        /// </summary>
        public bool RemoveTask(int index)
        {
            // Check if index is valid
            if ((index < 0) || (index >= taskList.Count))
                return false;
            
            //Make sure all task settings are deleted
            if (!taskList.ElementAt(index).RemoveSettings())
                return false;

            // Remove the task
            taskList.RemoveAt(index);
            // The count is written before the renumbering below.
            projectFile.StoreUInt32(settingsBase + ".Count", (UInt32)taskList.Count);

            // Update all task settings from index to Count-1
            if (index < taskList.Count)
                return UpdateTaskSettings(index, taskList.Count - 1);

            //No more tasks after this one to update
            return true;
        }

        /// <summary>
        /// toPos is the task's final index. It is checked against the count before removal, so
        /// after the removal it is at most the new count and is a valid insert index. For example,
        /// moving 0 to 2 among three tasks removes the task, leaving two, then inserts it at 2,
        /// which appends it.
        /// </summary>
        public bool MoveTask(int fromPos, int toPos)
        {
            // Check positions
            if (fromPos < 0 || toPos < 0 || fromPos == toPos || fromPos >= taskList.Count || toPos >= taskList.Count)
                return false;

            // Keep a copy of the task
            Task t = GetTask(fromPos);

            // Remove task from old position
            if (!RemoveTask(fromPos))
                return false;
            
            // Put task back, in the new position
            return AddTask(t, toPos);
        }

        /// <summary>
        /// Returns null instead of throwing for an index out of range.
        /// </summary>
        public Task GetTask(int index)
        {
            // Check if index is valid
            if ((index < 0) || (index >= taskList.Count))
                return null;

            // Return task at requested index
            return taskList.ElementAt(index);
        }

        /// <summary>
        /// Appends to taskList without clearing it first, so callers clear it beforehand, as
        /// ProcessTasks does. A null from GetNewTask stops the loop at once and returns false, and
        /// the tasks already added stay in the list. A failed LoadSettings still adds the task and
        /// continues, but the method returns false.
        /// </summary>
        public bool CreateTasks()
        {
            bool success = true;
            UInt32 taskCount = projectFile.GetUInt32(settingsBase + ".Count", 0);

            Logger.Log(Logger.LogLevel.DEBUG, "TaskManager.CreateTasks", "Creating " + taskCount + " Tasks.");

            try
            {
                for (UInt32 i = 0; i < taskCount; i++)
                {
                    // A missing type key falls back to TaskTypesSettings[0].
                    String taskTypeString = projectFile.GetString(settingsBase + "/Task" + i + ".Type", Task.TaskTypesSettings[0], true);
                    Task.TaskTypes tt = Task.GetTaskTypesSettings(taskTypeString);
                    Task t = Task.GetNewTask(tt);

                    if (t != null)
                    {
                        t.SettingsBase = settingsBase + "/Task" + i;
                        t.ProjectFile = projectFile;
                        t.TaskType = tt;
                        if (!t.LoadSettings())
                            success = false;
                        taskList.Add(t);
                    }
                    else
                        return false;
                }
            }
            catch (Exception e)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskManager.CreateTasks", e.Message);
                return false;
            }

            return success;
        }

        /// <summary>
        /// Writes the count and every task's settings at its current base. StoreSettings results
        /// are not checked, and the method returns true.
        /// </summary>
        public bool StoreChanges()
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskManager.StoreChanges", "Storing info for " + taskList.Count + " Tasks.");
            projectFile.StoreUInt32(settingsBase + ".Count", (UInt32)taskList.Count);
            foreach (Task t in taskList)
            {
                t.StoreSettings();
            }
            return true;
        }

        #endregion



        #region Run Tasks

        public bool RunTasks(KeysValues variables)
        {
            BinaryContainer binaryContainer = new BinaryContainer();
            bool unsavedChanges = projectFile.UnsavedChanges;       // Keep the unsaved changes, so no unwanted unsaved changes are added
            Task.RunResult tasksResult = Task.RunResult.SUCCESS;     // Make sure no continue tasks can run if a task fails

            // Set fill byte for binary container
            binaryContainer.FillByte = (byte)variables.Calculate(projectFile.FillByte);

            // Run all the Tasks
            foreach (Task t in taskList)
            {
                // The first FAILED stops the loop, and later tasks do not run. With an empty list
                // the result stays SUCCESS, so the success log and success display still apply.
                // Any result other than FAILED counts as success for the logs and display, while
                // the save-on-success-only check below needs exactly SUCCESS.
                tasksResult = t.Run(variables, binaryContainer);
                if (tasksResult == Task.RunResult.FAILED)
                {
                    break;
                }
            }

            // Should LogText be applied
            if (projectFile.EnableLogTextSuccess && tasksResult != Task.RunResult.FAILED)
            {
                try
                {
                    // The text is appended, never overwritten. Its variables include any values
                    // that tasks stored during the run.
                    using (StreamWriter w = File.AppendText(variables.InsertVariables(projectFile.LogfileTextSuccess)))
                    {
                        w.Write(variables.InsertVariables(projectFile.LogTextSuccess));
                    }
                }
                catch (Exception e)
                {
                    // A log file that can't be written is reported, and the run goes on.
                    Logger.Log(Logger.LogLevel.ERROR, "TaskManager.RunTasks", e.Message);
                }
            }
            if (projectFile.EnableLogTextFailed && tasksResult == Task.RunResult.FAILED)
            {
                try
                {
                    using (StreamWriter w = File.AppendText(variables.InsertVariables(projectFile.LogfileTextFailed)))
                    {
                        w.Write(variables.InsertVariables(projectFile.LogTextFailed));
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(Logger.LogLevel.ERROR, "TaskManager.RunTasks", e.Message);
                }
            }
            // Let Tasks know that they are finished
            foreach (Task t in taskList)
            {
                // Every task is called, including tasks skipped after a failure. This call comes
                // after the log text was written, so the logs show the values from this run. For
                // example, a serial of 41 is logged as "41", becomes 42 here, and is stored as 42
                // by StoreChanges.
                t.RunComplete(tasksResult);
            }

            // Store modified tasks, Eg. Serial Numbering
            StoreChanges();

            // Apply Console Logging
            if (projectFile.LogConsoleOutput)
            {
                try
                {
                    using (StreamWriter w = File.AppendText(variables.InsertVariables(projectFile.LogConsoleFileName)))
                    {
                        w.Write(Logger.CurrentLogContent);
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(Logger.LogLevel.ERROR, "TaskManager.RunTasks", e.Message);
                }
            }

            // Save Project
            if (projectFile.SaveProjectAfterRun)
            {
                // Saves after a success, or after any result when success-only saving is off.
                if ((tasksResult == Task.RunResult.SUCCESS) || !projectFile.SaveProjectSuccessOnly)
                {
                    Logger.Log(Logger.LogLevel.DEBUG, "TaskManager.RunTasks", "Storing Changes");
                    projectFile.SaveSettings();
                }
            }
            // Restore the Unsaved changes
            projectFile.UnsavedChanges = unsavedChanges;

            // Determine the result
            if (tasksResult != Task.RunResult.FAILED)
            {
                // The display text is built after all other steps, so it uses the final variable
                // values.
                displayResult = variables.InsertVariables(projectFile.DisplaySuccess);
                return true;
            }
            else
            {
                displayResult = variables.InsertVariables(projectFile.DisplayFailure);
                return false;
            }
        }

        /// <summary>
        /// run and successRuns come from the caller and are exposed only as the RUN and SUCCESSRUNS
        /// variables.
        /// </summary>
        public bool ProcessTasks(String[] args, int run, int successRuns)
        {
            KeysValues variables = new KeysValues();

            // Default variables
            DateTime d = DateTime.Now;
            // The date and time values are stored without zero padding, so 5 minutes past the hour
            // gives "5", not "05".
            variables.StoreString("DAY", d.Day + "");
            variables.StoreString("MONTH", d.Month + "");
            variables.StoreString("YEAR", d.Year + "");
            variables.StoreString("HOUR", d.Hour + "");
            variables.StoreString("MINUTE", d.Minute + "");
            variables.StoreString("SECOND", d.Second + "");
            variables.StoreString("RUN", run + "");
            variables.StoreString("SUCCESSRUNS", successRuns + "");

            // Check if command line variables are enabled for this project
            if (projectFile.CommandLineVariables)
            {
                // Store any command line values prefixed with %
                foreach (String arg in args)
                {
                    // For example, "%LOT%=A12" strips the leading % to give "LOT%=A12". IndexOf
                    // returns 3, so the key is "LOT" and the value is "A12". An argument without
                    // "%=" is ignored, and "%%=x" is also ignored because i must be greater than
                    // 0.
                    if (arg.StartsWith("%"))
                    {
                        String s = arg.Substring(1, arg.Length - 1);
                        int i = s.IndexOf("%=");
                        if (i > 0)
                        {
                            String key = s.Substring(0, i);
                            String value = s.Substring(i + 2, s.Length - (i + 2));
                            // One bad key name aborts the whole process before any task is created
                            // or run.
                            if (!Regex.IsMatch(key, "^[a-zA-Z0-9]+$"))
                            {
                                Logger.Log(Logger.LogLevel.ERROR, "TaskManager.ProcessTasks", "Invalid variable name, \"" + key + "\"");
                                return false;
                            }
                            Logger.Log(Logger.LogLevel.INFO, "TaskManager.ProcessTasks", "%" + key + "% = \"" + value + "\"");
                            variables.StoreString(key, value);
                        }
                    }
                }
            }

            // Clear the Tasks
            ClearTasks();

            // Generate Tasks from Project File
            Logger.Log(Logger.LogLevel.DEBUG, "TaskManager.ProcessTasks", "Creating Tasks");
            if (!CreateTasks())
                return false;    // Problem creating the tasks
            // Set after CreateTasks, so TASKS holds the number of tasks actually loaded.
            variables.StoreString("TASKS", taskList.Count + "");

            Logger.Log(Logger.LogLevel.INFO, "TaskManager.ProcessTasks", "Version is " + ProjectFile.VersionNumber);

            // Run the Tasks!
            Logger.Log(Logger.LogLevel.INFO, "TaskManager.ProcessTasks", "Running Tasks");
            return RunTasks(variables);
        }
        #endregion        
    }
}
