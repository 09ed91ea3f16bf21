/*
 * Reads one firmware image file into a private BinaryContainer, optionally limited to a start and
 * end memory window and shifted by an offset, then merges the result into the container shared by
 * the whole run. The settings live in the project file under the task's settingsBase.
 * LoadSpecificSettings and StoreSpecificSettings use the same keys, so a key renamed in one must
 * be renamed in the other. Run inserts variables into the address, offset and file name strings at
 * run time, so each of them can change from run to run. Only the IHEX and BIN types are handled,
 * and every other type fails the task.
 */
using System;
using System.Linq;
using System.Text;

namespace FirmwareBatchTools
{
    public class TaskFileInput : Task
    {
        public FileFormat.FileTypes FileType { get { return fileType; } set { fileType = value; } }
        public String FileName { get { return fileName; } set { fileName = value; } }
        public bool MemoryStartAddressEnabled { get { return memoryStartAddressEnabled; } set { memoryStartAddressEnabled = value; } }
        public String MemoryStartAddress { get { return memoryStartAddress; } set { memoryStartAddress = value; } }
        public bool MemoryEndAddressEnabled { get { return memoryEndAddressEnabled; } set { memoryEndAddressEnabled = value; } }
        public String MemoryEndAddress { get { return memoryEndAddress; } set { memoryEndAddress = value; } }
        public bool InputOffsetEnabled { get { return inputOffsetEnabled; } set { inputOffsetEnabled = value; } }
        public String InputOffset { get { return inputOffset; } set { inputOffset = value; } }

        /// <summary>
        /// Always returns three lines. The enum values are used as indexes into TaskTypesDisplay
        /// and FileTypesString, so those arrays must follow enum order.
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
        /// A missing File.Type key falls back to FileTypesString[0]. An unknown name becomes
        /// UNDEFINED with only a warning, and loading still returns true, so the problem only shows
        /// when Run rejects the type.
        /// </summary>
        protected override bool LoadSpecificSettings()
        {
            String sFileType = projectFile.GetString(settingsBase + "/File.Type", FileFormat.FileTypesString[0], true);
            fileType = FileFormat.GetFileType(sFileType);
            if (fileType == FileFormat.FileTypes.UNDEFINED)
                Logger.Log(Logger.LogLevel.WARNING, "TaskFileInput.LoadSettings", "File Type \"" + sFileType + "\" is undefined.");
            fileName = projectFile.GetString(settingsBase + "/File.Name", "", true);
            // Each enabled flag defaults to false, so a stored address or offset string with no
            // flag key is loaded but ignored by Run.
            memoryStartAddressEnabled = projectFile.GetBool(settingsBase + "/MemoryStart.Enabled", false);
            memoryStartAddress = projectFile.GetString(settingsBase + "/MemoryStart.Address", "", true);
            memoryEndAddressEnabled = projectFile.GetBool(settingsBase + "/MemoryEnd.Enabled", false);
            memoryEndAddress = projectFile.GetString(settingsBase + "/MemoryEnd.Address", "", true);
            inputOffsetEnabled = projectFile.GetBool(settingsBase + "/InputOffset.Enabled", false);
            inputOffset = projectFile.GetString(settingsBase + "/InputOffset.Value", "", true);
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            // The type is stored by its string name, not its number, so it reads back through
            // FileFormat.GetFileType in LoadSpecificSettings.
            projectFile.StoreString(settingsBase + "/File.Type", FileFormat.FileTypesString[(int)fileType]);
            projectFile.StoreString(settingsBase + "/File.Name", fileName);
            projectFile.StoreBool(settingsBase + "/MemoryStart.Enabled", memoryStartAddressEnabled);
            projectFile.StoreString(settingsBase + "/MemoryStart.Address", memoryStartAddress);
            projectFile.StoreBool(settingsBase + "/MemoryEnd.Enabled", memoryEndAddressEnabled);
            projectFile.StoreString(settingsBase + "/MemoryEnd.Address", memoryEndAddress);
            projectFile.StoreBool(settingsBase + "/InputOffset.Enabled", inputOffsetEnabled);
            projectFile.StoreString(settingsBase + "/InputOffset.Value", inputOffset);
            return true;
        }

        /// <summary>
        /// Data is read into the local container bc so that the offset moves only this file's data.
        /// The shared binaryContainer is touched only at the final Merge, so any earlier failure
        /// leaves it as it was.
        /// </summary>
        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            Logger.Log(Logger.LogLevel.WARNING, "TaskFileInput.run", "Not fully implemented.");
            FileFormat fileOb;
            BinaryContainer bc = new BinaryContainer();

            switch (fileType)
            {
                case FileFormat.FileTypes.IHEX_FILE:
                    fileOb = new HexFile();
                    break;
                case FileFormat.FileTypes.BIN_FILE:
                    fileOb = new BinFile();
                    break;
                case FileFormat.FileTypes.ELF_FILE:
                // ELF and UNDEFINED fall into the same failure path as any unknown value, so no
                // reader is ever created for them.
                case FileFormat.FileTypes.UNDEFINED:
                default:
                    Logger.Log(Logger.LogLevel.ERROR, "TaskFileInput.Run", "Unsupported file type!");
                    return RunResult.FAILED;
            }

            // Add window options
            fileOb.StartWindowEnabled = memoryStartAddressEnabled;
            fileOb.EndWindowEnabled = memoryEndAddressEnabled;
            // Stays 0 and is never used unless the offset is enabled.
            int offset = 0;
            try
            {
                // Errors from inserting variables or calculating, and the checked overflow below,
                // all land in the catch, so the task fails before any file is opened.
                if (memoryStartAddressEnabled)
                    fileOb.StartWindow = (UInt64)variables.Calculate(variables.InsertVariables(memoryStartAddress));
                if (memoryEndAddressEnabled)
                    fileOb.EndWindow = (UInt64)variables.Calculate(variables.InsertVariables(memoryEndAddress));
                // An offset beyond the 32-bit range fails the task instead of being truncated.
                if (inputOffsetEnabled)
                    offset = checked((int)variables.Calculate(variables.InsertVariables(inputOffset)));
            }
            catch (Exception e)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskFileInput.Run", e.Message);
                return RunResult.FAILED;
            }

            // Read data from file
            if (!fileOb.ReadFile(bc, variables.InsertVariables(fileName)))
                return RunResult.FAILED;

            // Apply Input Offset
            if (inputOffsetEnabled)
            {
                // The shift runs after ReadFile, which was given the window settings beforehand,
                // so any window the reader applies uses the file's own addresses before the
                // offset.
                if (!bc.Shift(offset))
                {
                    return RunResult.FAILED;
                }
            }

            // Merge into the main Binary Container
            if (!binaryContainer.Merge(bc))
            {
                return RunResult.FAILED;
            }

            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskFileInput.RunComplete", "Nothing to do.");
        }


        /// <summary>
        /// A newly built task starts as UNDEFINED, so Run fails until a type is set or loaded.
        /// </summary>
        private FileFormat.FileTypes fileType = FileFormat.FileTypes.UNDEFINED;
        private String fileName = "";
        private bool memoryStartAddressEnabled = false;
        private String memoryStartAddress = "";
        private bool memoryEndAddressEnabled = false;
        private String memoryEndAddress = "";
        private bool inputOffsetEnabled = false;
        private String inputOffset = "";
    }
}
