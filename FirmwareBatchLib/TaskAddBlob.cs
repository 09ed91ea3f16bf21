/*
 * Task that places a fixed block of bytes into the image being built. Its settings are an address
 * expression and the bytes as hex text, both kept under settingsBase. At run time the expression
 * has variables inserted and is calculated, and a Blob at that address is handed to the binary
 * container.
 */
using System;
using System.Text;

namespace FirmwareBatchTools
{
    /// <summary>
    /// Task that adds a blob of byte data to the target at a start address.
    /// </summary>
    public class TaskAddBlob : Task
    {
        public String StartAddress { get { return startAddress; } set { startAddress = value; } }
        /// <summary>
        /// The setter keeps the array reference it is given.
        /// </summary>
        public byte[] Data { get { return data; } set { data = value; } }

        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[3];
            // TaskTypesDisplay is indexed by the enum value of the task type.
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            info[1] = "Start Address: " + startAddress;
            info[2] = "Data: " + data.Length + " bytes";
            return info;
        }

        protected override bool LoadSpecificSettings()
        {
            // The start address is kept as text, an expression that may hold variables.
            startAddress = projectFile.GetString(settingsBase + "/Blob.StartAddress", "0", true);
            try
            {
                // The data is stored as hex text, two digits a byte.
                data = HexFile.ConvertToByteArray(projectFile.GetString(settingsBase + "/Blob.Data", "", true));
            }
            catch (Exception e)
            {
                // A hex string that cannot be converted makes the load fail, and the previous data
                // stays in place.
                Logger.Log(Logger.LogLevel.ERROR, "TaskAddBlob.LoadSettings", e.Message);
                return false;
            }
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            projectFile.StoreString(settingsBase + "/Blob.StartAddress", startAddress);
            // BitConverter gives "01-02-0A", and dropping the dashes leaves "01020A", the
            // two-digit form that LoadSpecificSettings reads back.
            projectFile.StoreString(settingsBase + "/Blob.Data", BitConverter.ToString(data).Replace("-", ""));
            return true;
        }

        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            try
            {
                // Variables are inserted before the calculation so the address can refer to values
                // set by earlier tasks.
                ulong address = (ulong)variables.Calculate(variables.InsertVariables(startAddress));
                binaryContainer.AddBlob(new Blob(address, data));
            }
            catch (Exception e)
            {
                // Any exception from inserting, calculating or adding the blob turns into FAILED.
                Logger.Log(Logger.LogLevel.ERROR, "TaskAddBlob.Run", e.Message);
                return RunResult.FAILED;
            }
            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskAddBlob.RunComplete", "Nothing to do.");
        }

        // Internal variables
        String startAddress = "0";
        /// <summary>
        /// Starts as an empty array so that a new task can be listed and stored before any data is
        /// set.
        /// </summary>
        byte[] data = new byte[0];
    }
}
