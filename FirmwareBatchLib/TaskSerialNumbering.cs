/*
 * Publishes a serial number as a run variable under a configurable alias and increments it once
 * the run is over. Run stores the current value, so later tasks and the manager's log and display
 * text can use it. The manager then calls RunComplete, which increments the field, optionally only
 * when the run did not fail. StoreChanges writes the new value to the project file.
 */
using System;
using System.Text;

namespace FirmwareBatchTools
{
    public class TaskSerialNumbering : Task
    {
        public UInt64 SerialNumber { get { return serialNumber; } set { serialNumber = value; } }
        public bool Increment { get { return increment; } set { increment = value; } }
        public bool IncrementSuccessOnly { get { return incrementSuccessOnly; } set { incrementSuccessOnly = value; } }
        public String Alias { get { return @alias; } set { alias = value; } }

        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[3];
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            // Shows the alias in the same "%name%=value" form that ProcessTasks logs for
            // command-line variables.
            info[1] = "Serial Number: %" + alias + "%=" + serialNumber;
            info[2] = "Increment " + (increment? (incrementSuccessOnly?"automatically on success." : "automatically.") : "manually.");
            return info;
        }

        protected override bool LoadSpecificSettings()
        {
            // A missing alias key loads as an empty string, not the field's "SERIAL" default.
            serialNumber = projectFile.GetUInt64(settingsBase + "/Serial.Number", 0);
            increment = projectFile.GetBool(settingsBase + "/Increment.Enabled", false);
            incrementSuccessOnly = projectFile.GetBool(settingsBase + "/Increment.SuccessOnly", false);
            alias = projectFile.GetString(settingsBase + "/Serial.Alias", "", true);
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            projectFile.StoreUInt64(settingsBase + "/Serial.Number", serialNumber);
            projectFile.StoreBool(settingsBase + "/Increment.Enabled", increment);
            projectFile.StoreBool(settingsBase + "/Increment.SuccessOnly", incrementSuccessOnly);
            projectFile.StoreString(settingsBase + "/Serial.Alias", alias);
            return true;
        }

        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            Logger.Log(Logger.LogLevel.INFO, "TaskSerialNumbering.Run", "Serial Number = " + serialNumber);
            // Tasks earlier in the list have already run by this point, so they do not see this
            // value.
            variables.StoreString(alias, "" + serialNumber);
            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            if (increment)
            {
                // With increment on and success-only off, the number also increments after a
                // failed run.
                if (!incrementSuccessOnly || (result != RunResult.FAILED))
                {
                    serialNumber++;
                    Logger.Log(Logger.LogLevel.DEBUG, "TaskSerialNumbering.RunComplete", "New Serial Number = " + serialNumber);
                }
            }
        }

        // Internal variables
        UInt64 serialNumber = 0;
        bool increment = false;
        bool incrementSuccessOnly = false;
        String alias = "SERIAL";
    }
}
