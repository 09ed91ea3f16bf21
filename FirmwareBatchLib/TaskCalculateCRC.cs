using System;
using System.Collections.Generic;
using System.Text;

namespace FirmwareBatchTools
{
    /// <summary>
    /// Task that calculates the CRC-32 of the image, from its lowest to its highest address with
    /// gaps in the fill byte, and publishes it as %CRC% for the following tasks.
    /// </summary>
    public class TaskCalculateCRC : Task
    {
        public override String[] GetTaskInfoLines()
        {
            String[] info = new String[2];
            info[0] = "Task Type: " + TaskTypesDisplay[(int)taskType];
            info[1] = "CRC-32 of the image as %CRC%";
            return info;
        }

        protected override bool LoadSpecificSettings()
        {
            return true;
        }

        protected override bool StoreSpecificSettings()
        {
            return true;
        }

        public override RunResult Run(KeysValues variables, BinaryContainer binaryContainer)
        {
            List<Blob> chunks = binaryContainer.Chunks;
            if (chunks.Count == 0)
            {
                Logger.Log(Logger.LogLevel.ERROR, "TaskCalculateCRC.Run", "The image is empty.");
                return RunResult.FAILED;
            }
            Blob lastChunk = chunks[chunks.Count - 1];
            byte[] image = binaryContainer.ReadMemArea(chunks[0].Addr, (uint)(lastChunk.Addr + lastChunk.Length - chunks[0].Addr));

            // CRC-32: reflected polynomial 0xEDB88320, initial value and final XOR 0xFFFFFFFF
            uint crc = 0xFFFFFFFF;
            foreach (byte b in image)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = ((crc & 1) != 0) ? ((crc >> 1) ^ 0xEDB88320) : (crc >> 1);
            }
            crc ^= 0xFFFFFFFF;

            // "0x" and 8 hex digits, which KeysValues.Calculate reads
            String sCrc = "0x" + crc.ToString("X8");
            Logger.Log(Logger.LogLevel.INFO, "TaskCalculateCRC.Run", "CRC = " + sCrc);
            variables.StoreString("CRC", sCrc);
            return RunResult.SUCCESS;
        }

        public override void RunComplete(RunResult result)
        {
            Logger.Log(Logger.LogLevel.DEBUG, "TaskCalculateCRC.RunComplete", "Nothing to do.");
        }
    }
}
