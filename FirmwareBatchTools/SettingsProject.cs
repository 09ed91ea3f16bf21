/*
 * A settings page for project-wide options that mirrors fields of projectFile, which it inherits
 * along with settingsChanged and lblTitle from SettingsBasePage. LoadSpecificSettings copies
 * fourteen values from projectFile into controls, and StoreSpecificSettings copies the same
 * fourteen back in the same order. Each control's change handler sets settingsChanged. The three
 * logging check boxes and the save-after-run box also switch their dependent controls on or off.
 * Because assigning Text or Checked raises those handlers whenever the value differs, loading also
 * sets the enabled state of the dependent controls and can mark the page as changed.
 */
using System;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
    public partial class SettingsProject : SettingsBasePage
    {
        public SettingsProject()
        {
            InitializeComponent();

            // lblTitle belongs to the base page; this page only relabels it.
            this.lblTitle.Text = "Project Title:";
            // Fills the drop-down with the 256 byte values 0x00 to 0xFF in upper-case hex.
            for (int i = 0; i < 256; i++)
            {
                // Single hex digits get a leading zero so every entry has two digits: 10 converts
                // to "a", is upper-cased to "A" and shown as 0x0A, while 171 converts to "ab" and
                // is shown as 0xAB.
                if (i < 16)
                    this.comboFillByte.Items.Add("0x0" + Convert.ToString(i, 16).ToUpper());
                else
                    this.comboFillByte.Items.Add("0x" + Convert.ToString(i, 16).ToUpper());
            }
        }

        /// <summary>
        /// The designer starts every dependent control disabled. A true flag loaded here changes
        /// Checked and raises the handler that enables those controls, while a false flag leaves
        /// them disabled. Always returns true.
        /// </summary>
        protected override bool LoadSpecificSettings()
        {
            this.chkSaveProjectAfterRun.Checked               = projectFile.SaveProjectAfterRun;
            this.chkSaveProjectSuccessOnly.Checked            = projectFile.SaveProjectSuccessOnly;
            // The stored string is set as the combo text directly, whether or not it matches one
            // of the list entries.
            this.comboFillByte.Text                           = projectFile.FillByte;
            this.tbSuccessDisplay.Text                        = projectFile.DisplaySuccess;
            this.tbFailureDisplay.Text                        = projectFile.DisplayFailure;
            this.chkLogConsoleOutput.Checked                  = projectFile.LogConsoleOutput;
            this.tbLogfile.Text                               = projectFile.LogConsoleFileName;
            this.chkLogTextSuccess.Checked                    = projectFile.EnableLogTextSuccess;
            this.txtLogfileTextSuccess.Text                   = projectFile.LogfileTextSuccess;
            this.txtLogTextSuccess.Text                       = projectFile.LogTextSuccess;
            this.chkLogTextFailed.Checked                     = projectFile.EnableLogTextFailed;
            this.txtLogfileTextFailed.Text                    = projectFile.LogfileTextFailed;
            this.txtLogTextFailed.Text                        = projectFile.LogTextFailed;
            this.chkCommandLineVariables.Checked              = projectFile.CommandLineVariables;

            return true;
        }

        /// <summary>
        /// Reads every value back from its control, so values the user never touched are written
        /// back as they were loaded. Always returns true.
        /// </summary>
        protected override bool StoreSpecificSettings()
        {
            projectFile.SaveProjectAfterRun                   = this.chkSaveProjectAfterRun.Checked;
            projectFile.SaveProjectSuccessOnly                = this.chkSaveProjectSuccessOnly.Checked;
            projectFile.FillByte                              = this.comboFillByte.Text;
            projectFile.DisplaySuccess                        = this.tbSuccessDisplay.Text;
            projectFile.DisplayFailure                        = this.tbFailureDisplay.Text;
            projectFile.LogConsoleOutput                      = this.chkLogConsoleOutput.Checked;
            projectFile.LogConsoleFileName                    = this.tbLogfile.Text;
            projectFile.EnableLogTextSuccess                  = this.chkLogTextSuccess.Checked;
            projectFile.LogfileTextSuccess                    = this.txtLogfileTextSuccess.Text;
            projectFile.LogTextSuccess                        = this.txtLogTextSuccess.Text;
            projectFile.EnableLogTextFailed                   = this.chkLogTextFailed.Checked;
            projectFile.LogfileTextFailed                     = this.txtLogfileTextFailed.Text;
            projectFile.LogTextFailed                         = this.txtLogTextFailed.Text;
            projectFile.CommandLineVariables                  = this.chkCommandLineVariables.Checked;

            return true;
        }

        /// <summary>
        /// Each text handler only flags the page as modified, including changes made by
        /// LoadSpecificSettings or by a browse dialog.
        /// </summary>
        private void txtLogfileTextSuccess_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void txtLogTextSuccess_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void txtLogfileTextFailed_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void txtLogTextFailed_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }
        
        /// <summary>
        /// Enables the file name, browse button and text fields for success logging only while the
        /// box is checked; their contents are kept while they are disabled and are still stored.
        /// </summary>
        private void chkLogTextSuccess_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (this.chkLogTextSuccess.Checked)
            {
                this.lblLogfileTextSuccess.Enabled = true;
                this.txtLogfileTextSuccess.Enabled = true;
                this.btnBrowseLogfileTextSuccess.Enabled = true;
                this.lblLogTextSuccess.Enabled = true;
                this.txtLogTextSuccess.Enabled = true;
            }
            else
            {
                this.lblLogfileTextSuccess.Enabled = false;
                this.txtLogfileTextSuccess.Enabled = false;
                this.btnBrowseLogfileTextSuccess.Enabled = false;
                this.lblLogTextSuccess.Enabled = false;
                this.txtLogTextSuccess.Enabled = false;
            }
        }

        /// <summary>
        /// Same toggling as the success-logging box, applied to the failed-run file name, browse
        /// button and text fields.
        /// </summary>
        private void chkLogTextFailed_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (this.chkLogTextFailed.Checked)
            {
                this.lblLogfileTextFailed.Enabled = true;
                this.txtLogfileTextFailed.Enabled = true;
                this.btnBrowseLogfileTextFailed.Enabled = true;
                this.lblLogTextFailed.Enabled = true;
                this.txtLogTextFailed.Enabled = true;
            }
            else
            {
                this.lblLogfileTextFailed.Enabled = false;
                this.txtLogfileTextFailed.Enabled = false;
                this.btnBrowseLogfileTextFailed.Enabled = false;
                this.lblLogTextFailed.Enabled = false;
                this.txtLogTextFailed.Enabled = false;
            }
        }

        /// <summary>
        /// The using block disposes the dialog after use. Cancelling leaves the current path; OK
        /// writes the chosen name into tbLogfile, whose TextChanged handler then flags the change.
        /// </summary>
        private void btnBrowseLogfile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog logfileDlg = new SaveFileDialog())
            {
                DialogResult result = logfileDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    this.tbLogfile.Text = logfileDlg.FileName;
                }
            }
        }

        /// <summary>
        /// Same pattern as btnBrowseLogfile_Click, writing into the success log file name box.
        /// </summary>
        private void btnBrowseLogfileTextSuccess_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog logfileDlg = new SaveFileDialog())
            {
                DialogResult result = logfileDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    this.txtLogfileTextSuccess.Text = logfileDlg.FileName;
                }
            }
        }

        /// <summary>
        /// Same pattern as btnBrowseLogfile_Click, writing into the failed-run log file name box.
        /// </summary>
        private void btnBrowseLogfileTextFailed_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog logfileDlg = new SaveFileDialog())
            {
                DialogResult result = logfileDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    this.txtLogfileTextFailed.Text = logfileDlg.FileName;
                }
            }
        }

        /// <summary>
        /// Replacing each typed character with the null character keeps keystrokes from entering
        /// text, so the fill byte normally comes from a list entry or from LoadSpecificSettings.
        /// </summary>
        private void comboFillByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char) 0;
        }

        /// <summary>
        /// Fires both on list selection and when LoadSpecificSettings assigns a different value.
        /// </summary>
        private void comboFillByte_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void tbSuccessDisplay_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        private void tbFailureDisplay_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// chkSaveProjectSuccessOnly is enabled only while this box is checked; its own checked
        /// state is left alone and still stored when it is disabled.
        /// </summary>
        private void chkSaveProjectAfterRun_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            if (this.chkSaveProjectAfterRun.Checked)
                this.chkSaveProjectSuccessOnly.Enabled = true;
            else
                this.chkSaveProjectSuccessOnly.Enabled = false;
        }

        private void chkSaveProjectSuccessOnly_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Toggles the console log file name label, box and browse button with this check box, then
        /// flags the change.
        /// </summary>
        private void chkLogConsoleOutput_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkLogConsoleOutput.Checked)
            {
                this.lblLogfileName.Enabled = true;
                this.tbLogfile.Enabled = true;
                this.btnBrowseLogfile.Enabled = true;
            }
            else
            {
                this.lblLogfileName.Enabled = false;
                this.tbLogfile.Enabled = false;
                this.btnBrowseLogfile.Enabled = false;
            }
            settingsChanged = true;
        }

        private void tbLogfile_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Only flags the change; nothing on this page depends on this option.
        /// </summary>
        private void chkCommandLineVariables_CheckedChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

    }
}
