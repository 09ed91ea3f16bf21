using System.IO;
using Xunit;

namespace FirmwareBatchTools.Tests
{
    public class ConsoleTests : TempDirTest
    {
        static Task File(FileFormat.FileTypes fileType, string fileName, Task.TaskTypes taskType)
        {
            Task t = Task.GetNewTask(taskType);
            if (t is TaskFileInput) { ((TaskFileInput)t).FileType = fileType; ((TaskFileInput)t).FileName = fileName; }
            else { ((TaskFileOutput)t).FileType = fileType; ((TaskFileOutput)t).FileName = fileName; }
            return t;
        }

        [Fact]
        public void RunsProjectFromHexToBinary()
        {
            System.IO.File.WriteAllLines(PathOf("in.hex"), new[] { ":0401000001020304F1", ":00000001FF" });
            SaveProject("my.fwp",
                File(FileFormat.FileTypes.IHEX_FILE, "in.hex", Task.TaskTypes.FileInput),
                File(FileFormat.FileTypes.BIN_FILE, "out.bin", Task.TaskTypes.FileOutput));

            string output;
            Assert.Equal(0, RunConsole(out output, "my.fwp"));
            Assert.Contains("Success!", output);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, System.IO.File.ReadAllBytes(PathOf("out.bin")));
        }

        [Fact]
        public void FailedTaskShowsFailureAndExitsOne()
        {
            SaveProject("my.fwp",
                File(FileFormat.FileTypes.IHEX_FILE, "missing.hex", Task.TaskTypes.FileInput),
                File(FileFormat.FileTypes.BIN_FILE, "out.bin", Task.TaskTypes.FileOutput));

            string output;
            Assert.Equal(1, RunConsole(out output, "my.fwp"));
            Assert.Contains("Failed!", output);
            Assert.False(System.IO.File.Exists(PathOf("out.bin")));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("command:unknown")]
        [InlineData("missing.fwp")]
        public void RefusedStartExitsOne(string arg)
        {
            string output;
            Assert.Equal(1, RunConsole(out output, arg == null ? new string[0] : new[] { arg }));
        }
    }
}
