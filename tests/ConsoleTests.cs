/*
 * Tests that run the console program on projects saved in the temporary folder from TempDirTest.
 * They check the exit code, the output, the files written and the project as saved afterwards.
 * Cases cover converting Intel HEX to binary and a missing input file. They also cover options
 * that carry a serial number and log text across two runs, log files that cannot be written,
 * refused starts, and registering a file type under a redirected HOME.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace FirmwareBatchTools.Tests
{
    public class ConsoleTests : TempDirTest
    {
        /// <summary>
        /// Builds a file input or output task; any type that is not TaskFileInput is cast to
        /// TaskFileOutput.
        /// </summary>
        static Task FileTask(FileFormat.FileTypes fileType, string fileName, Task.TaskTypes taskType)
        {
            Task t = Task.GetNewTask(taskType);
            if (t is TaskFileInput) { ((TaskFileInput)t).FileType = fileType; ((TaskFileInput)t).FileName = fileName; }
            else { ((TaskFileOutput)t).FileType = fileType; ((TaskFileOutput)t).FileName = fileName; }
            return t;
        }

        [Fact]
        public void RunsProjectFromHexToBinary()
        {
            // A data record of 4 bytes (01 02 03 04) at 0x0100 and an end record. The checksum F1
            // is the two's complement of 04+01+00+00+01+02+03+04 = 0x0F.
            File.WriteAllLines(PathOf("in.hex"), new[] { ":0401000001020304F1", ":00000001FF" });
            SaveProject("my.fwp",
                FileTask(FileFormat.FileTypes.IHEX_FILE, "in.hex", Task.TaskTypes.FileInput),
                FileTask(FileFormat.FileTypes.BIN_FILE, "out.bin", Task.TaskTypes.FileOutput));

            string output;
            Assert.Equal(0, RunConsole(out output, "my.fwp"));
            Assert.Contains("Success!", output);
            // The binary holds only the four bytes, with nothing for the addresses below 0x0100.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(PathOf("out.bin")));
        }

        [Fact]
        public void FailedTaskShowsFailureAndExitsOne()
        {
            SaveProject("my.fwp",
                FileTask(FileFormat.FileTypes.IHEX_FILE, "missing.hex", Task.TaskTypes.FileInput),
                FileTask(FileFormat.FileTypes.BIN_FILE, "out.bin", Task.TaskTypes.FileOutput));

            string output;
            Assert.Equal(1, RunConsole(out output, "my.fwp"));
            Assert.Contains("Failed!", output);
            // After the input task fails, the output task writes no file.
            Assert.False(File.Exists(PathOf("out.bin")));
        }

        [Fact]
        public void ProjectOptionsAndSerialNumberLastFromRunToRun()
        {
            TaskSerialNumbering serial = (TaskSerialNumbering)Task.GetNewTask(Task.TaskTypes.SerialNumbering);
            serial.Alias = "SN"; serial.SerialNumber = 5; serial.Increment = true;
            ProjectFile projectFile = SaveProject("my.fwp", serial);
            projectFile.CommandLineVariables = true;
            projectFile.SaveProjectAfterRun = true;
            projectFile.EnableLogTextSuccess = true;
            // %LOT% comes from the command line argument "%LOT%=A7", so the log goes to
            // log_A7.txt.
            projectFile.LogfileTextSuccess = "log_%LOT%.txt";
            projectFile.LogTextSuccess = "%SN% %RUN% %TASKS%\n";
            projectFile.LogConsoleOutput = true;
            projectFile.LogConsoleFileName = "console.log";
            // Saved again because the options were set after SaveProject wrote the file.
            Assert.True(projectFile.SaveSettings());

            string output;
            Assert.Equal(0, RunConsole(out output, "my.fwp", "%LOT%=A7"));
            Assert.Equal(0, RunConsole(out output, "my.fwp", "%LOT%=A7"));
            // SN goes from 5 to 6 because the project is saved after each run, while RUN and TASKS
            // are 1 in both runs.
            Assert.Equal("5 1 1\n6 1 1\n", File.ReadAllText(PathOf("log_A7.txt")));
            // The console log records the serial number of the second run.
            Assert.Contains("Serial Number = 6", File.ReadAllText(PathOf("console.log")));
        }

        [Fact]
        public void UnwritableLogFilesDoNotStopTheRun()
        {
            TaskSerialNumbering serial = (TaskSerialNumbering)Task.GetNewTask(Task.TaskTypes.SerialNumbering);
            serial.Alias = "SN"; serial.SerialNumber = 5; serial.Increment = true;
            ProjectFile projectFile = SaveProject("my.fwp", serial);
            projectFile.SaveProjectAfterRun = true;
            projectFile.EnableLogTextSuccess = true;
            // The "missing" folder does not exist, so neither log file can be written.
            projectFile.LogfileTextSuccess = "missing/log.txt";
            projectFile.LogConsoleOutput = true;
            projectFile.LogConsoleFileName = "missing/console.log";
            Assert.True(projectFile.SaveSettings());

            string output;
            Assert.Equal(0, RunConsole(out output, "my.fwp"));
            Assert.Contains("Success!", output);
            // The run still succeeded and saved the project with the incremented number.
            Assert.True(projectFile.LoadSettings(PathOf("my.fwp")));
            Assert.Equal("6", projectFile.GetString("FirmwareBatchTools/Tasks/Task0/Serial.Number", "", false));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("command:unknown")]
        [InlineData("missing.fwp")]
        public void RefusedStartExitsOne(string arg)
        {
            string output;
            // A null case stands for starting with no arguments.
            Assert.Equal(1, RunConsole(out output, arg == null ? new string[0] : new[] { arg }));
        }
    
        /// <summary>
        /// Runs registertype with the test folder as HOME (Mono keeps HKCU under ~/.mono/registry)
        /// and the Shell32 stand-in on the library path.
        /// </summary>
        int RegisterType(string extension)
        {
            // An empty app.exe is created so that the path passed to registertype exists.
            File.WriteAllText(PathOf("app.exe"), "");
            Dictionary<string, string> env = new Dictionary<string, string>();
            env["HOME"] = dir;
            env["LD_LIBRARY_PATH"] = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Shell32"));
            string output;
            return RunConsole(out output, env, "command:registertype", "FwTools", PathOf("app.exe"), extension);
        }

        string RegistryValue(string key, string name)
        {
            XmlDocument doc = new XmlDocument();
            // Each key is a folder holding values.xml, and the key path is lowercased to match the
            // folder names.
            doc.Load(PathOf(".mono/registry/CurrentUser/" + key.ToLower() + "/values.xml"));
            // An empty name selects the key's default value.
            return doc.SelectSingleNode("/values/value[@name='" + name + "']").InnerText;
        }

        [Fact]
        public void RegisterTypeWritesFileAssociation()
        {
            Assert.Equal(0, RegisterType(".fwp"));
            Assert.Equal("FwTools", RegistryValue("Software/Classes/.fwp", ""));
            // The open command quotes both the program path and "%1".
            Assert.Equal("\"" + PathOf("app.exe") + "\" \"%1\"", RegistryValue("Software/Classes/FwTools/shell/open/command", ""));
            Assert.Equal("FwTools", RegistryValue("Software/Microsoft/Windows/CurrentVersion/Explorer/FileExts/.fwp/UserChoice", "Progid"));
        }

        [Fact]
        public void RegisterTypeRefusesExtensionWithoutDot()
        {
            Assert.Equal(1, RegisterType("fwp"));
            // A refused extension writes nothing, so no registry folder is created.
            Assert.False(Directory.Exists(PathOf(".mono/registry")));
        }
    }
}
