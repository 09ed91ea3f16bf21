/*
 * Runs single tasks, and whole projects through TaskManager, against KeysValues variables and a
 * BinaryContainer image, then checks the exact bytes, text or run result. The small builders set
 * up each task type as a project would store it. The tests also cover expression evaluation,
 * variable expansion, Intel HEX address windows, chunk independence after a merge, and the log
 * kept when no window is attached.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace FirmwareBatchTools.Tests
{
    public class TaskTests : TempDirTest
    {
        static Task NewTask(Task.TaskTypes taskType) { return Task.GetNewTask(taskType); }

        static TaskDefineVariable Define(string alias, string content, bool calculate)
        {
            TaskDefineVariable t = (TaskDefineVariable)NewTask(Task.TaskTypes.DefineVariable);
            t.Alias = alias; t.Content = content; t.CalculateExpression = calculate;
            return t;
        }

        static TaskWriteVariable Write(string name, string address, bool textMode, uint size)
        {
            TaskWriteVariable t = (TaskWriteVariable)NewTask(Task.TaskTypes.WriteVariable);
            t.VariableName = name; t.VariableWriteAddress = address; t.TextMode = textMode; t.IntegerSize = size;
            return t;
        }

        TaskFileOutput Output(string name)
        {
            TaskFileOutput t = (TaskFileOutput)NewTask(Task.TaskTypes.FileOutput);
            t.FileType = FileFormat.FileTypes.BIN_FILE; t.FileName = PathOf(name);
            return t;
        }

        /// <summary>
        /// Joins ASCII text and raw byte arrays into one expected image, so a test can state both
        /// kinds of data side by side.
        /// </summary>
        static byte[] Bytes(params object[] parts)
        {
            return parts.SelectMany(p => p is string ? Encoding.ASCII.GetBytes((string)p) : (byte[])p).ToArray();
        }

        [Fact]
        public void DefinedVariablesFeedWriteVariable()
        {
            // Trace: BASE is 0x10 and ADDR is calculated as 16+2=18, so NAME becomes "FW-18". ADDR
            // is written as one byte at 0, and NAME is written as text at address 18.
            ProjectFile projectFile = SaveProject("p.fwp",
                Define("BASE", "0x10", false),
                Define("ADDR", "%BASE%+2", true),
                Define("NAME", "FW-%ADDR%", false),
                Write("ADDR", "0", false, 1),
                Write("NAME", "%ADDR%", true, 1),
                Output("out.bin"));
            // %TASKS% counts the six tasks in this project.
            projectFile.DisplaySuccess = "Done %TASKS%";
            TaskManager taskManager = new TaskManager("FirmwareBatchTools", projectFile);

            Assert.True(taskManager.ProcessTasks(new string[0], 1, 0));
            Assert.Equal("Done 6", taskManager.DisplayResult);
            // Expected image: byte 18 at address 0, then 17 fill bytes of 0xFF for addresses 1 to
            // 17, then "FW-18" from 18. That is 23 bytes in all.
            Assert.Equal(Bytes(new byte[] { 18 }, Enumerable.Repeat((byte)0xFF, 17).ToArray(), "FW-18"), File.ReadAllBytes(PathOf("out.bin")));
        }

        [Fact]
        public void CrcOfBlobIsWrittenIntoImage()
        {
            TaskAddBlob blob = (TaskAddBlob)NewTask(Task.TaskTypes.AddBlob);
            blob.StartAddress = "0x100";
            blob.Data = Encoding.ASCII.GetBytes("123456789");
            // The nine-byte blob spans 0x100 to 0x108, so a four-byte CRC at 0x109 makes one
            // unbroken 13-byte image.
            ProjectFile projectFile = SaveProject("p.fwp", blob, NewTask(Task.TaskTypes.CalculateCRC), Write("CRC", "0x109", false, 4), Output("out.bin"));

            Assert.True(new TaskManager("FirmwareBatchTools", projectFile).ProcessTasks(new string[0], 1, 0));
            Assert.Equal(Bytes("123456789", new byte[] { 0x26, 0x39, 0xF4, 0xCB }), File.ReadAllBytes(PathOf("out.bin")));
        }

        [Fact]
        public void CrcOfEmptyImageFails()
        {
            // With no data in the image there is nothing to compute a CRC over, and the run has to
            // report FAILED.
            Assert.Equal(Task.RunResult.FAILED, NewTask(Task.TaskTypes.CalculateCRC).Run(new KeysValues(), new BinaryContainer()));
        }

        /// <summary>
        /// All operators here are evaluated strictly left to right: 10-2+3 is 11 and not 5, 8/2*2
        /// is 8 and not 2, and 4096-16+4 is 4084, which is 0xFF4.
        /// </summary>
        [Theory]
        [InlineData("10-2+3", 11)]
        [InlineData("8/2*2", 8)]
        [InlineData("0x1000-0x10+4", 0xFF4)]
        public void CalculateTakesOneLevelLeftToRight(string expression, long expected)
        {
            Assert.Equal(expected, new KeysValues().Calculate(expression));
        }

        [Fact]
        public void VariableLeadingBackToItselfIsLeftInPlace()
        {
            KeysValues variables = new KeysValues();
            variables.StoreString("LOT", "A%LOT%");
            variables.StoreString("SN", "%LOT%-%LOT%");

            // LOT is expanded once inside SN, and the %LOT% that points back to itself stays as
            // literal text instead of looping.
            Assert.Equal("A%LOT%-A%LOT%", variables.InsertVariables("%SN%"));
        }

        [Fact]
        public void WriteVariableTextWithDefaultOptions()
        {
            KeysValues variables = new KeysValues();
            variables.StoreString("V", "AB");
            BinaryContainer image = new BinaryContainer();

            Assert.Equal(Task.RunResult.SUCCESS, Write("V", "0x10", true, 1).Run(variables, image));
            // Only the two characters are read back, at 0x10 and 0x11.
            Assert.Equal(Bytes("AB"), image.ReadMemArea(0x10, 2));
        }

        [Fact]
        public void WriteVariableFillWithoutByteLimitWritesLongerTextWhole()
        {
            KeysValues variables = new KeysValues();
            variables.StoreString("V", "ABCD");
            TaskWriteVariable t = Write("V", "0", true, 1);
            // Only the fill options are set here, so a TextMaxBytes of 2 must not cut the
            // four-character text short.
            t.TextFillByteEnabled = true; t.TextFillByte = "0"; t.TextMaxBytes = "2";
            BinaryContainer image = new BinaryContainer();

            Assert.Equal(Task.RunResult.SUCCESS, t.Run(variables, image));
            Assert.Equal(Bytes("ABCD"), image.ReadMemArea(0, 4));
        }

        [Theory]
        [InlineData(true, "ERROR", Task.RunResult.FAILED)]
        [InlineData(false, "OK", Task.RunResult.SUCCESS)]
        public void RunExternalChecksOtherTextWhenPriorityTextIsMissing(bool successHasPriority, string printed, Task.RunResult expected)
        {
            TaskRunExternal t = (TaskRunExternal)NewTask(Task.TaskTypes.RunExternal);
            // echo prints its parameter, so the child's output is exactly the text under test.
            t.Executable = "/bin/echo"; t.Parameters = printed;
            t.CompareOutputForSuccess = true; t.SCompareOutputForSuccess = "OK";
            t.CompareOutputForFailure = true; t.SCompareOutputForFailure = "ERROR";
            // Case 1: success wins but "OK" is absent, so "ERROR" is checked and the run fails.
            // Case 2: failure wins but "ERROR" is absent, so "OK" is checked and the run succeeds.
            t.SuccessHasPriority = successHasPriority; t.FailureHasPriority = !successHasPriority;

            Assert.Equal(expected, t.Run(new KeysValues(), new BinaryContainer()));
        }

        [Fact]
        public void HexFileKeepsToItsWindows()
        {
            // One data record with 16 bytes, 00 to FF, at 0x100, followed by the end-of-file
            // record.
            File.WriteAllLines(PathOf("in.hex"), new[] { ":1001000000112233445566778899AABBCCDDEEFFF7", ":00000001FF" });
            HexFile reader = new HexFile();
            reader.StartWindowEnabled = true; reader.StartWindow = 0x108;
            BinaryContainer image = new BinaryContainer();
            Assert.True(reader.ReadFile(image, PathOf("in.hex")));
            // A start window of 0x108 drops the first eight bytes, so the chunk starts at 0x108
            // and holds 88 to FF.
            Assert.Equal(0x108UL, image.Chunks.Single().Addr);

            image.AddBlob(new Blob(0x111, new byte[] { 1 }));
            // With the end window at 0x10B, the record stops after four bytes, 0x108 to 0x10B, so
            // that end address is included.
            Assert.Equal(":040108008899AABB6D", WriteHex(image, 0x10B)[0]);
            // At 0x110 all eight loaded bytes are written, and the byte at 0x111 falls outside and
            // is left out.
            Assert.Equal(new[] { ":080108008899AABBCCDDEEFFD3", ":00000001FF" }, WriteHex(image, 0x110));
        }

        /// <summary>
        /// Writes the image with only an end window set and returns the file's lines for
        /// comparison.
        /// </summary>
        string[] WriteHex(BinaryContainer image, ulong endWindow)
        {
            HexFile writer = new HexFile();
            writer.EndWindowEnabled = true; writer.EndWindow = endWindow;
            Assert.True(writer.WriteFile(image, PathOf("out.hex")));
            return File.ReadAllLines(PathOf("out.hex"));
        }

        [Fact]
        public void FileInputPlacesBinaryWindowAtItsFileAddress()
        {
            File.WriteAllBytes(PathOf("in.bin"), new byte[] { 0, 1, 2, 3, 4, 5, 6, 7 });
            TaskFileInput t = (TaskFileInput)NewTask(Task.TaskTypes.FileInput);
            t.FileType = FileFormat.FileTypes.BIN_FILE; t.FileName = PathOf("in.bin");
            t.MemoryStartAddressEnabled = true; t.MemoryStartAddress = "4";
            BinaryContainer image = new BinaryContainer();

            // Another program reading the file at the same time
            using (File.OpenRead(PathOf("in.bin")))
                Assert.Equal(Task.RunResult.SUCCESS, t.Run(new KeysValues(), image));
            // The eight bytes go to memory address 4 even while another handle has the file open
            // for reading.
            Assert.Equal(4UL, image.Chunks.Single().Addr);

            // "1+" is not a complete expression, so the offset cannot be calculated and the task
            // fails.
            t.InputOffsetEnabled = true; t.InputOffset = "1+";
            Assert.Equal(Task.RunResult.FAILED, t.Run(new KeysValues(), new BinaryContainer()));
        }

        [Fact]
        public void MergedChunksStayApartFromTheirSource()
        {
            BinaryContainer source = new BinaryContainer();
            source.AddBlob(new Blob(0x100, new byte[] { 1, 2 }));
            BinaryContainer image = new BinaryContainer();
            Assert.True(image.Merge(source));
            image.AddBlob(new Blob(0x102, new byte[] { 3 }));
            Assert.True(image.Shift(0x10));

            Blob chunk = source.Chunks.Single();
            Assert.Equal(0x100UL, chunk.Addr);
            Assert.Equal(new byte[] { 1, 2 }, chunk.Data);
            // Asking for addresses past the chunk's two bytes gives back the fill byte for each
            // missing position.
            Assert.Equal(new byte[] { 0xFF, 0xFF }, chunk.GetPartialData(0x104, 2, 0xFF));
        }

        [Fact]
        public void LogWithoutTargetIsKeptForTheConsoleLogFile()
        {
            // With no target, entries are kept only in Logger's own content.
            Logger.logTarget = null;
            Logger.Log(Logger.LogLevel.ERROR, "Test", "first");
            Logger.Log(Logger.LogLevel.RAW, "Test", "raw");

            string content = Logger.CurrentLogContent;
            Assert.Contains("ERROR  Test  first\r\n", content);
            // An ERROR entry carries its level and source, while a RAW entry is the bare text on
            // its own line.
            Assert.EndsWith("\r\nraw\r\n", content);
        }
    }
}
