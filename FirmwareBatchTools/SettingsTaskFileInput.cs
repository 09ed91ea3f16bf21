/*
 * Edits a TaskFileInput through a settings page. LoadSpecificSettings copies the task's file type,
 * file name, memory window start and end, and input offset into the controls, and
 * StoreSpecificSettings copies them back and returns the task's own StoreSettings result. The
 * event handlers set settingsChanged on any edit and keep each address or offset box enabled only
 * while its radio button or check box selects it. LoadSpecificSettings must run with a non-null
 * task before StoreSpecificSettings can save anything.
 */
using System;
using System.Windows.Forms;


namespace FirmwareBatchTools
{
    public partial class SettingsTaskFileInput : SettingsBasePage
    {
        /// <summary>
        /// Set only by LoadSpecificSettings; while it is null, StoreSpecificSettings writes nothing
        /// and returns false.
        /// </summary>
        private TaskFileInput taskFileInput;

        public SettingsTaskFileInput()
        {
            InitializeComponent();

            // Starting at 1 leaves entry 0 out of the list. The Text set below still shows it as the
            // initial text, so it appears in the box but cannot be picked again.
            for (int i = 1; i < FileFormat.FileTypesString.Length; i++)
                comboFileType.Items.Add(FileFormat.FileTypesString[i]);

            comboFileType.Text = FileFormat.FileTypesString[0];
        }

        protected override bool LoadSpecificSettings()
        {
            if (this.task != null)
            {
                // The page's task must be a TaskFileInput; any other type makes this cast throw
                // InvalidCastException.
                this.taskFileInput = (TaskFileInput)this.task;

                // The enum's numeric value is used as an index into FileTypesString, so each
                // FileType value needs a matching entry there.
                comboFileType.Text = FileFormat.FileTypesString[(int)(this.taskFileInput.FileType)];

                txtFileName.Text = this.taskFileInput.FileName;

                // Checking one radio button clears the other in the same panel, and both
                // CheckedChanged handlers then set tbWindowStart.Enabled to match. Writing the
                // controls here also fires their change handlers, which set settingsChanged.
                if (this.taskFileInput.MemoryStartAddressEnabled)
                    optStartAtAddress.Checked = true;
                else
                    optStartAtFirstByte.Checked = true;

                // The address text is restored even when the first-byte option is chosen, so a
                // disabled box can still hold a value.
                tbWindowStart.Text = this.taskFileInput.MemoryStartAddress;

                if (this.taskFileInput.MemoryEndAddressEnabled)
                    optEndAtAddress.Checked = true;
                else
                    optEndAtLastByte.Checked = true;

                tbWindowEnd.Text = this.taskFileInput.MemoryEndAddress;

                chkInputOffsetEnabled.Checked = this.taskFileInput.InputOffsetEnabled;

                tbInputOffset.Text = this.taskFileInput.InputOffset;

                return true;
            }
            else
                return false;
        }

        protected override bool StoreSpecificSettings()
        {
            if (taskFileInput != null)
            {
                // Text is read instead of SelectedIndex because the list starts at entry 1, while
                // the box can still show entry 0 from the constructor.
                this.taskFileInput.FileType = FileFormat.GetFileType(comboFileType.Text);

                this.taskFileInput.FileName = txtFileName.Text;

                this.taskFileInput.MemoryStartAddressEnabled = optStartAtAddress.Checked;

                // Address and offset texts are saved as typed, whatever the state of their option;
                // the separate Enabled flags say which values apply.
                this.taskFileInput.MemoryStartAddress = tbWindowStart.Text;

                this.taskFileInput.MemoryEndAddressEnabled = optEndAtAddress.Checked;

                this.taskFileInput.MemoryEndAddress = tbWindowEnd.Text;

                this.taskFileInput.InputOffsetEnabled = chkInputOffsetEnabled.Checked;

                this.taskFileInput.InputOffset = tbInputOffset.Text;

                return taskFileInput.StoreSettings();
            }
            else
                return false;
        }

        /// <summary>
        /// Every handler sets settingsChanged, including for changes made by LoadSpecificSettings
        /// and by the browse button.
        /// </summary>
        private void comboFileType_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Only an OK result replaces the file name, and that assignment fires
        /// txtFileName_TextChanged. The using block disposes the dialog on every path.
        /// </summary>
        private void btnBrowseFileName_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog browseBinaryFileDialog = new OpenFileDialog())
            {
                DialogResult browseBinaryFileDialogResult = browseBinaryFileDialog.ShowDialog();

                if (browseBinaryFileDialogResult == DialogResult.OK)
                {
                    txtFileName.Text = browseBinaryFileDialog.FileName;
                }
            }
        }

        private void tbStartAddress_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void tbWindowLength_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void tbInputOffset_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void optStartAtFirstByte_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            // The start box is editable only while a specific address is chosen; the handlers of
            // both buttons in the pair run on each switch and reach the same state.
            if (optStartAtFirstByte.Checked)
                tbWindowStart.Enabled = false;
            else
                tbWindowStart.Enabled = true;
        }

        private void optStartAtAddress_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (optStartAtAddress.Checked)
                tbWindowStart.Enabled = true;
            else
                tbWindowStart.Enabled = false;
        }

        private void tbWindowStart_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void optEndAtLastByte_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (optEndAtLastByte.Checked)
                tbWindowEnd.Enabled = false;
            else
                tbWindowEnd.Enabled = true;
        }

        private void optEndAtAddress_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (optEndAtAddress.Checked)
                tbWindowEnd.Enabled = true;
            else
                tbWindowEnd.Enabled = false;
        }

        private void tbWindowEnd_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Unchecking disables the offset box but keeps its text, which StoreSpecificSettings still
        /// saves.
        /// </summary>
        private void chkInputOffsetEnabled_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (chkInputOffsetEnabled.Checked)
                tbInputOffset.Enabled = true;
            else
                tbInputOffset.Enabled = false;
        }

        private void tbInputOffset_TextChanged_1(object sender, EventArgs e)
        {
            settingsChanged = true;
        }
    }
}
