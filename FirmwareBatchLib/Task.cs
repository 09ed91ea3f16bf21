/*
 * Defines the abstract base for batch tasks and maps each task type to a display name and a
 * project-file keyword. GetNewTask creates the matching subclass and gives it the display name as
 * its title. The caller must then set SettingsBase and ProjectFile before calling LoadSettings,
 * StoreSettings or RemoveSettings. Those methods handle the shared Type and Title keys and then
 * hand off to each subclass's own load and store hooks, while subclasses supply Run and
 * RunComplete.
 */
using System;

namespace FirmwareBatchTools
{
    /// <summary>
    /// Base of every task. A task keeps its settings in its own section of the project file,
    /// "&lt;settingsBase&gt;.Type", "&lt;settingsBase&gt;.Title" and "&lt;settingsBase&gt;/..." for
    /// the settings of the task type.
    /// </summary>
    public abstract class Task
    {
        /// <summary>
        /// The numeric value of each member indexes TaskTypesDisplay and TaskTypesSettings, so a
        /// new type must go at the same position in the enum and in both arrays.
        /// </summary>
        public enum TaskTypes { Invalid, FileInput, FileOutput, AddBlob, SerialNumbering, RunExternal, DefineVariable, WriteVariable, CalculateCRC };
        public enum RunResult { SUCCESS, FAILED, UNDEFINED };

        /// <summary>
        /// Both arrays are indexed by TaskTypes. The settings strings are stored in the project
        /// file, so they must not be renamed.
        /// </summary>
        public static readonly String[] TaskTypesDisplay = {
            "Invalid",
            "File input",
            "File output",
            "Add blob",
            "Serial numbering",
            "Run external",
            "Define variable",
            "Write variable",
            "Calculate CRC"
        };

        public static readonly String[] TaskTypesSettings = {
            "INVALID",
            "FILEINPUT",
            "FILEOUTPUT",
            "ADDBLOB",
            "SERIALNUMBERING",
            "RUNEXTERNAL",
            "DEFINEVARIABLE",
            "WRITEVARIABLE",
            "CALCULATECRC"
        };

        public static TaskTypes GetTaskTypesSettings(String input)
        {
            for (int i = 0; i < TaskTypesSettings.Length; i++)
            {
                // Only the input is upper-cased, so "addBlob" becomes "ADDBLOB" and returns
                // AddBlob (index 3). Text that matches no keyword falls through to Invalid, and a
                // null input throws.
                if (TaskTypesSettings[i].Equals(input.ToUpper()))
                    return (TaskTypes)i;
            }
            return TaskTypes.Invalid;
        }

        public static Task GetNewTask(TaskTypes taskType)
        {
            Task t;
            switch (taskType)
            {
                case TaskTypes.FileInput:
                    t = new TaskFileInput();
                    break;
                case TaskTypes.FileOutput:
                    t = new TaskFileOutput();
                    break;
                case TaskTypes.AddBlob:
                    t = new TaskAddBlob();
                    break;
                case TaskTypes.SerialNumbering:
                    t = new TaskSerialNumbering();
                    break;
                case TaskTypes.RunExternal:
                    t = new TaskRunExternal();
                    break;
                case TaskTypes.DefineVariable:
                    t = new TaskDefineVariable();
                    break;
                case TaskTypes.WriteVariable:
                    t = new TaskWriteVariable();
                    break;
                case TaskTypes.CalculateCRC:
                    t = new TaskCalculateCRC();
                    break;
                // Invalid and any value without a case return null, so callers must check the
                // result before using it.
                default:
                    return null;
            }
            t.taskType = taskType;
            t.title = TaskTypesDisplay[(int)taskType];
            return t;
        }

        public String SettingsBase { get { return settingsBase; } set { settingsBase = value; } }
        public ProjectFile ProjectFile { get { return projectFile; } set { projectFile = value; } }
        public TaskTypes TaskType { get { return taskType; } set { taskType = value; } }
        public String Title { get { return title; } set { title = value; } }

        public bool LoadSettings()
        {
            // If the project file has no title, the display name of the task type is used. This
            // means taskType must already be set.
            title = projectFile.GetString(settingsBase + ".Title", TaskTypesDisplay[(int)taskType], true);
            return LoadSpecificSettings();
        }

        public bool StoreSettings()
        {
            // Type is written as the settings keyword rather than the display name so that
            // GetTaskTypesSettings can map it back to a TaskTypes value.
            projectFile.StoreString(settingsBase + ".Type", TaskTypesSettings[(int)taskType]);
            projectFile.StoreString(settingsBase + ".Title", title);
            return StoreSpecificSettings();
        }

        public bool RemoveSettings()
        {
            // Removes the whole section named by settingsBase and always reports success.
            projectFile.DelSection(settingsBase);
            return true;
        }

        protected abstract bool LoadSpecificSettings();
        protected abstract bool StoreSpecificSettings();
        public abstract String[] GetTaskInfoLines();
        public abstract RunResult Run(KeysValues variables, BinaryContainer binaryContainer);
        public abstract void RunComplete(RunResult result);

        /// <summary>
        /// These defaults mean a task built without GetNewTask has type Invalid and a null
        /// projectFile. Its settings methods would then throw until ProjectFile is assigned.
        /// </summary>
        protected TaskTypes taskType = TaskTypes.Invalid;
        protected String settingsBase = "";
        protected ProjectFile projectFile = null;
        private String title = "";
    }
}
