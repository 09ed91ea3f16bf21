/*
 * Writes the run's shared BinaryContainer to a file in IHEX or BIN format, optionally limited to a
 * start and end memory window. Settings and window handling match the input task but have no
 * offset, and the settings keys must match between load and store. The file holds whatever the
 * tasks before it in the list have merged into the container, so its position in the task order
 * decides the output.
 */
using System;
using System.Text;

namespace FirmwareBatchTools
{
    public class TaskFileOutput : Task
    {
        public FileFormat.FileTypes FileType { get { return fileType; } set { fileType = value; } }
        public String FileName { get { return fileName; } set { fileName = value; } }
        public bool MemoryStartAddressEnabled { get { return memoryStartAddressEnabled; } set { memoryStartAddressEnabled = value; } }
        public String MemoryStartAddress { get { return memoryStartAddress; } set { memoryStartAddress = value; } }
        public bool MemoryEndAddressEnabled { get { return memoryEndAddressEnabled; } set { memoryEndAddressEnabled = value; } }
        public String MemoryEndAddress { get { return memoryEndAddress; } set { memoryEndAddress = value; } }

        /// <summary>
        /// The enum values index TaskTypesDisplay and FileTypesString, so those arrays must stay in
        /// enum order.
        /// </summary>
        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[3];
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            info[1] = "File Type: " + FileFormat.FileTypesString[(int)fileType];
            info[2] = "File name: " + fileName;
            return info;
        }

        /// <summary>
        /// An unknown or missing type name only logs a warning and loading returns true. The
        /// failure only appears when Run reaches the type switch.
        /// </summary>
        protected override bool LoadSpecificSettings()
        {
            String sFileType = projectFile.GetString(settingsBase + "/File.Type", FileFormat.FileTypesString[0], true);
            fileType = FileFormat.GetFileType(sFileType);
            if (fileType == FileFormat.FileTypes.UNDEFINED)
                Logger.Log(Logger.LogLevel.WARNING, "TaskFileOutput.LoadSettings", "File Type \"" + sFileType + "\" is undefined.");
            fileName = projectFile.GetString(settingsBase + "/File.Name", "", true);
            // Absent flags default to false, which disables the window even if address strings are
            // present.
            memoryStartAddressEnabled = projectFile.GetBool(settingsBase + "/MemoryStart.Enabled", false);
            memoryStartAddress = projectFile.GetString(settingsBase + "/MemoryStart.Address", "", true);
            memoryEndAddressEnabled = projectFile.GetBool(settingsBase + "/MemoryEnd.Enabled", false);
            memoryEndAddress = projectFile.GetString(settingsBase + "/MemoryEnd.Address", "", true);
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            projectFile.StoreString(settingsBase + "/File.Type", FileFormat.FileTypesString[(int)fileType]);
            projectFile.StoreString(settingsBase + "/File.Name", fileName);
            projectFile.StoreBool(settingsBase + "/MemoryStart.Enabled", memoryStartAddressEnabled);
            projectFile.StoreString(settingsBase + "/MemoryStart.Address", memoryStartAddress);
            projectFile.StoreBool(settingsBase + "/MemoryEnd.Enabled", memoryEndAddressEnabled);
            projectFile.StoreString(settingsBase + "/MemoryEnd.Address", memoryEndAddress);
            return true;
        }

        /// <summary>
        /// Reads from binaryContainer and never changes it. The window is evaluated before writing,
        /// so a bad expression fails the task without creating or touching the output file.
        /// </summary>
        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            Logger.Log(Logger.LogLevel.WARNING, "TaskFileOutput.run", "Not fully implemented.");
            FileFormat fileOb;

            switch (fileType)
            {
                case FileFormat.FileTypes.IHEX_FILE:
                    fileOb = new HexFile();
                    break;
                case FileFormat.FileTypes.BIN_FILE:
                    fileOb = new BinFile();
                    break;
                // ELF and UNDEFINED are rejected in the same way as any unlisted value.
                case FileFormat.FileTypes.ELF_FILE:
                case FileFormat.FileTypes.UNDEFINED:
                default:
                    Logger.Log(Logger.LogLevel.ERROR, "TaskFileOutput.Run", "Unsupported file type!");
                    return RunResult.FAILED;
            }
            
            // Both flags are copied even when false, so the writer always receives the enabled
            // state for both window edges.
            fileOb.StartWindowEnabled = memoryStartAddressEnabled;
            fileOb.EndWindowEnabled = memoryEndAddressEnabled;
            try
            {
                // Address expressions are evaluated only when their flag is set, so a disabled
                // window with an invalid expression does not fail the task.
                if (memoryStartAddressEnabled)
                    fileOb.StartWindow = (UInt64)variables.Calculate(variables.InsertVariables(memoryStartAddress));
                if (memoryEndAddressEnabled)
                    fileOb.EndWindow = (UInt64)variables.Calculate(variables.InsertVariables(memoryEndAddress));
            }
            catch (Exception e)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskFileOutput.Run", e.Message);
                return RunResult.FAILED;
            }
            
            // The file name has its variables inserted per run, so the name can change between
            // runs.
            if(!fileOb.WriteFile(binaryContainer, variables.InsertVariables(fileName)))
                return RunResult.FAILED;
            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskFileOutput.RunComplete", "Nothing to do.");
        }


        /// <summary>
        /// New tasks start UNDEFINED and fail in Run until a type is set or loaded.
        /// </summary>
        private FileFormat.FileTypes fileType = FileFormat.FileTypes.UNDEFINED;
        private String fileName = "";
        private bool memoryStartAddressEnabled = false;
        private String memoryStartAddress = "";
        private bool memoryEndAddressEnabled = false;
        private String memoryEndAddress = "";
    }
}
