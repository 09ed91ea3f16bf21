/*
 * Checks that ProjectFile values survive a save to disk and a reload, and that a refused file
 * leaves the loaded project alone. It also checks that TaskManager's insert, move and remove keep
 * the stored task sections in order. Each test reads back through a new object, so only what
 * reached the stored settings can pass.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace FirmwareBatchTools.Tests
{
    public class ProjectFileTests : TempDirTest
    {
        [Fact]
        public void SaveAndLoadKeepValuesAsTheyAre()
        {
            // Mixed CRLF and LF line ends, a variable marker and trailing spaces must all come
            // back unchanged.
            const string text = "SN=%SN%\r\nsecond line\n  ";
            ProjectFile saved = new ProjectFile("Root");
            saved.FileName = PathOf("p.fwp");
            saved.LogTextSuccess = text;
            saved.DisplayFailure = " ";
            Assert.True(saved.SaveSettings());

            ProjectFile loaded = new ProjectFile("Root");
            // Loading replaces the whole project, so this earlier value must be gone afterwards.
            loaded.StoreString("Old", "gone");
            Assert.True(loaded.LoadSettings(PathOf("p.fwp")));
            Assert.Equal(text, loaded.LogTextSuccess);
            Assert.Equal(" ", loaded.DisplayFailure);
            // FillByte was never set on the saved side, so 0xFF is the value a fresh load gives
            // it.
            Assert.Equal("0xFF", loaded.FillByte);
            Assert.Equal("missing", loaded.GetString("Old", "missing", false));
        }

        [Fact]
        public void MalformedFileIsRefusedAndOldProjectKept()
        {
            // The XML stops in the middle of its end tag, so it cannot be parsed.
            File.WriteAllText(PathOf("bad.fwp"), "<FirmwareBatchProject><Value Key=\"a\">1</Val");
            ProjectFile projectFile = new ProjectFile("Root");
            projectFile.StoreString("Kept", "yes");

            Assert.False(projectFile.LoadSettings(PathOf("bad.fwp")));
            Assert.Equal("yes", projectFile.GetString("Kept", "no", false));
        }

        [Fact]
        public void InsertMoveAndRemoveKeepStoredSectionsInStep()
        {
            ProjectFile projectFile = new ProjectFile("Root");
            TaskManager taskManager = new TaskManager("Root", projectFile);
            // Eleven tasks push the positions into two digits, so the reloaded order is also
            // checked at indexes 10 and 11.
            for (int i = 0; i < 11; i++)
            {
                TaskSerialNumbering t = (TaskSerialNumbering)Task.GetNewTask(Task.TaskTypes.SerialNumbering);
                t.Title = "T" + i;
                t.SerialNumber = (ulong)i;
                Assert.True(taskManager.AddTask(t));
            }
            Task inserted = Task.GetNewTask(Task.TaskTypes.RunExternal);
            inserted.Title = "Inserted";
            // Trace: inserting at 1 gives T0, Inserted, T1…T10; moving 0 to 11 puts T0 last;
            // removing 1 drops T1, which leaves the eleven titles asserted below.
            Assert.True(taskManager.AddTask(inserted, 1));
            Assert.True(taskManager.MoveTask(0, 11));
            Assert.True(taskManager.RemoveTask(1));

            TaskManager reloaded = new TaskManager("Root", projectFile);
            Assert.True(reloaded.CreateTasks());
            Assert.Equal(new[] { "Inserted", "T2", "T3", "T4", "T5", "T6", "T7", "T8", "T9", "T10", "T0" },
                reloaded.TaskList.Select(t => t.Title));
            // Index 9 now holds T10, and its serial number must have moved with it.
            Assert.Equal(10UL, ((TaskSerialNumbering)reloaded.GetTask(9)).SerialNumber);
            Assert.Equal(Task.TaskTypes.RunExternal, reloaded.GetTask(0).TaskType);
        }
    }
}
