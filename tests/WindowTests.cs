/*
 * Drives the WinForms windows and settings pages the way a user does, by setting fields, clicking
 * buttons and menu items, and typing into controls. Each test then checks either what the control
 * shows or what a fresh TaskManager reads back from the ProjectFile. The FirmwareBatchGui statics
 * are shared between tests and are set before each form is created.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FirmwareBatchTools.Tests
{
    /// <summary>
    /// Runs under a display (xvfb-run -a), with the forms joined as FirmwareBatchGui.Main joins them.
    /// </summary>
    public class WindowTests : TempDirTest
    {
        /// <summary>
        /// Searches all nested controls by name and takes the first match, so a missing name throws
        /// instead of returning null.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void MainWindowRunShowsResultAndLogAndCountsRuns()
        {
            // One record with four bytes at 0x100, so the single input task has real data to load.
            File.WriteAllLines(PathOf("in.hex"), new[] { ":0401000001020304F1", ":00000001FF" });
            TaskFileInput input = (TaskFileInput)Task.GetNewTask(Task.TaskTypes.FileInput);
            input.FileType = FileFormat.FileTypes.IHEX_FILE; input.FileName = PathOf("in.hex");
            SaveProject("p.fwp", input);
            FirmwareBatchGui.projectFile = new ProjectFile(FirmwareBatchGui.settingsRoot);
            Assert.True(FirmwareBatchGui.projectFile.LoadSettings(PathOf("p.fwp")));
            FirmwareBatchGui.projectFile.DisplaySuccess = "Run %RUN% after %SUCCESSRUNS%";
            FirmwareBatchGui.cmdArgs = new[] { PathOf("p.fwp") };

            using (FirmwareBatchGui.mainForm = new frmMain())
            {
                Logger.logTarget = FirmwareBatchGui.mainForm;
                FirmwareBatchGui.mainForm.Show();
                Button run = Find<Button>(FirmwareBatchGui.mainForm, "btnRun");
                run.PerformClick();
                run.PerformClick();

                // After two clicks %RUN% shows 2 while %SUCCESSRUNS% shows 1.
                Assert.Equal("Run 2 after 1", Find<Label>(FirmwareBatchGui.mainForm, "lblResult").Text);
                // The log box shows TaskManager's entries because the form was made the log target
                // before running.
                Assert.Contains("TaskManager.ProcessTasks  Running Tasks", Find<RichTextBox>(FirmwareBatchGui.mainForm, "rtbLog").Text);
            }
        }

        [Fact]
        public void SettingsContextMenuAddsTaskToProject()
        {
            FirmwareBatchGui.projectFile = new ProjectFile(FirmwareBatchGui.settingsRoot);
            using (frmSettings settings = new frmSettings())
            {
                settings.Show();
                TreeView tree = Find<TreeView>(settings, "taskList");
                // The item's position in the submenu is the task type's value minus one.
                tree.ContextMenu.MenuItems[0].MenuItems[(int)Task.TaskTypes.CalculateCRC - 1].PerformClick();

                // The new task appears as node 1, yet it is reloaded as task 0, so node indexes
                // run one ahead of task indexes.
                Assert.Equal("Calculate CRC", tree.Nodes[1].Text);
            }
            TaskManager reloaded = new TaskManager(FirmwareBatchGui.settingsRoot, FirmwareBatchGui.projectFile);
            Assert.True(reloaded.CreateTasks());
            Assert.Equal(Task.TaskTypes.CalculateCRC, reloaded.GetTask(0).TaskType);
        }

        [Fact]
        public void ProjectPageAppliesAndReverts()
        {
            ProjectFile projectFile = new ProjectFile("Root");
            SettingsProject page = new SettingsProject();
            // The project page takes no task, only the ProjectFile.
            page.LoadSettings(null, projectFile);
            TextBox success = Find<TextBox>(page, "tbSuccessDisplay");

            success.Text = "Passed %SN%";
            Assert.True(page.SettingsChanged);
            Assert.True(page.StoreSettings());
            Assert.Equal("Passed %SN%", projectFile.DisplaySuccess);

            success.Text = "Typed";
            // Reloading throws away the unsaved "Typed" and clears the changed flag.
            page.LoadSettings(null, projectFile);
            Assert.Equal("Passed %SN%", success.Text);
            Assert.False(page.SettingsChanged);
        }

        [Fact]
        public void AddBlobPageStoresTypedBytesAndStartAddress()
        {
            ProjectFile projectFile = new ProjectFile("Root");
            Assert.True(new TaskManager("Root", projectFile).AddTask(Task.GetNewTask(Task.TaskTypes.AddBlob)));
            TaskManager taskManager = new TaskManager("Root", projectFile);
            Assert.True(taskManager.CreateTasks());
            SettingsTaskAddBlob page = new SettingsTaskAddBlob();
            page.LoadSettings(taskManager.GetTask(0), projectFile);

            HexEdit hexEdit = Find<HexEdit>(page, "hexEdit1");
            // OnKeyPress is protected on Control, so reflection is the only way to feed keys
            // straight to the hex editor.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in "0A1bz2")
                onKeyPress.Invoke(hexEdit, new object[] { new KeyPressEventArgs(c) });
            Assert.True(page.SettingsChanged);
            Find<TextBox>(page, "tbStartAddress").Text = "0x200";
            Assert.True(page.StoreSettings());

            TaskManager reloaded = new TaskManager("Root", projectFile);
            Assert.True(reloaded.CreateTasks());
            TaskAddBlob stored = (TaskAddBlob)reloaded.GetTask(0);
            Assert.Equal("0x200", stored.StartAddress);
            // Trace: "0A" gives 0x0A, "1b" gives 0x1B with a lowercase digit, 'z' is ignored, and
            // the lone '2' becomes the high nibble of 0x20.
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0x20 }, stored.Data);
        }

        [Fact]
        public void DeletingTheShownTaskLeavesTheNextTaskAsItWas()
        {
            FirmwareBatchGui.projectFile = new ProjectFile(FirmwareBatchGui.settingsRoot);
            TaskManager taskManager = new TaskManager(FirmwareBatchGui.settingsRoot, FirmwareBatchGui.projectFile);
            Assert.True(taskManager.AddTask(Task.GetNewTask(Task.TaskTypes.AddBlob)));
            Assert.True(taskManager.AddTask(Task.GetNewTask(Task.TaskTypes.CalculateCRC)));
            using (frmSettings settings = new frmSettings())
            {
                settings.Show();
                TreeView tree = Find<TreeView>(settings, "taskList");
                tree.SelectedNode = tree.Nodes[1];
                // Node 1 holds the AddBlob task, task 0, and the third item of its context menu
                // removes it while the page is still showing it.
                tree.Nodes[1].ContextMenu.MenuItems[2].PerformClick();
                Find<TextBox>(settings, "tbTitle").Text = "Edited";
                Find<Button>(settings, "btnApplyPage").PerformClick();
            }
            TaskManager reloaded = new TaskManager(FirmwareBatchGui.settingsRoot, FirmwareBatchGui.projectFile);
            Assert.True(reloaded.CreateTasks());
            // The title typed after the deletion and the Apply click must not produce or change
            // any task, so exactly the CRC task remains.
            Assert.Equal(Task.TaskTypes.CalculateCRC, reloaded.TaskList.Single().TaskType);
        }

        [Fact]
        public void WriteVariablePageTakesIntegerSizeFromItsList()
        {
            ProjectFile projectFile = new ProjectFile("Root");
            Assert.True(new TaskManager("Root", projectFile).AddTask(Task.GetNewTask(Task.TaskTypes.WriteVariable)));
            TaskManager taskManager = new TaskManager("Root", projectFile);
            Assert.True(taskManager.CreateTasks());
            TaskWriteVariable task = (TaskWriteVariable)taskManager.GetTask(0);
            SettingsTaskWriteVariable page = new SettingsTaskWriteVariable();
            page.LoadSettings(task, projectFile);

            ComboBox size = Find<ComboBox>(page, "comboIntegerSize");
            size.SelectedIndex = 2;
            Assert.True(page.SettingsChanged);
            // Clearing the text does not matter, because the size comes from the selected index,
            // and index 2 maps to 4 bytes.
            size.Text = "";
            Assert.True(page.StoreSettings());
            Assert.Equal(4U, task.IntegerSize);
        }
    }
}
