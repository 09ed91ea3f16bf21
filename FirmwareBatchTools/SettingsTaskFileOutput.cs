/*
 * Edits a TaskFileOutput: its output file type, file name and an optional start and end address
 * for the memory window. The base page calls LoadSpecificSettings to copy the task into the
 * controls and StoreSpecificSettings to copy them back and run the task's own StoreSettings. Load
 * must come first, because store only works on the task reference that a successful load keeps.
 * Every control's change handler sets the inherited settingsChanged flag, and the radio handlers
 * keep each address box enabled only while its Address option is chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
    //*****************************************************************************************
    //*****************************************************************************************
    public class SettingsTaskFileOutput : SettingsBasePage
    {
        /// <summary>
        /// Typed view of the inherited task; it stays null until LoadSpecificSettings succeeds, and
        /// StoreSpecificSettings checks it.
        /// </summary>
        private TaskFileOutput taskFileOutput = null;

        private Label lblFileName;
        private Button btnBrowseFileName;
        private TextBox txtFileName;
        private ComboBox comboFileType;
        private Label label1;
        /// <summary>
        /// Each option pair sits in its own panel because WinForms makes radio buttons exclusive
        /// per container, so the start and end choices don't clear each other.
        /// </summary>
        private Panel pnlWindowStart;
        private Label label2;
        private TextBox tbWindowStart;
        private RadioButton optStartAtAddress;
        private RadioButton optStartAtFirstByte;
        private Panel pnlWindowEnd;
        private TextBox tbWindowEnd;
        private RadioButton optEndAtAddress;
        private RadioButton optEndAtLastByte;
        private Label label3;

        //*********************************************************************************
        // Constructor
        //*********************************************************************************
        public SettingsTaskFileOutput()
        {
            // The controls exist only after InitializeComponent, so the combo can be filled only
            // after this call.
            InitializeComponent();
            // Index 0 is UNDEFINED, which fails the task when run, so the list holds only the real
            // file types; UNDEFINED is just the initial text until a task is loaded.
            for (int i = 1; i < FileFormat.FileTypesString.Length; i++)
                comboFileType.Items.Add(FileFormat.FileTypesString[i]);
            // The combo keeps its default DropDown style, which accepts text that is not among its
            // items, so UNDEFINED can be shown although it was left out of the list.
            comboFileType.Text = FileFormat.FileTypesString[0];
        }

        //*********************************************************************************
        // LoadSpecificSettings
        //*********************************************************************************
        protected override Boolean LoadSpecificSettings()
        {
            // With no task the page reports failure and taskFileOutput keeps whatever an earlier
            // load set.
            if (task == null)
                return false;

            // The cast assumes the base page was given a TaskFileOutput; any other task type
            // throws here.
            taskFileOutput = (TaskFileOutput)task;

            // The stored file type is cast to int and used as an index into FileTypesString, so
            // the enum order must match the order of that array.
            comboFileType.Text = FileFormat.FileTypesString[(int)taskFileOutput.FileType];
            // The file name is shown as stored, with no check that the path exists.
            txtFileName.Text = taskFileOutput.FileName;

            // Exactly one option in each pair is set, and its CheckedChanged handler then enables
            // or disables the address box, so the box state follows the loaded flag.
            if (taskFileOutput.MemoryStartAddressEnabled)
                optStartAtAddress.Checked = true;
            else
                optStartAtFirstByte.Checked = true;
            // The address text is loaded even when its option is off, so a value typed earlier
            // survives until the user switches back to it.
            tbWindowStart.Text = taskFileOutput.MemoryStartAddress;

            // The end window follows the same rule as the start: one option checked, and its
            // handler sets the box state.
            if (taskFileOutput.MemoryEndAddressEnabled)
                optEndAtAddress.Checked = true;
            else
                optEndAtLastByte.Checked = true;
            // Kept even when the option is off, like the start address.
            tbWindowEnd.Text = taskFileOutput.MemoryEndAddress;

            // True tells the base page that every control now shows the task's values.
            return true;
        }

        //*********************************************************************************
        // StoreSpecificSettings
        //*********************************************************************************
        protected override Boolean StoreSpecificSettings()
        {
            // taskFileOutput is set only by a successful load, so storing before loading returns
            // false and writes nothing.
            if (taskFileOutput != null)
            {
                // The file type is read back from the combo text, so the text shown must be one of
                // the names GetFileType recognises.
                taskFileOutput.FileType = FileFormat.GetFileType(comboFileType.Text);
                taskFileOutput.FileName = txtFileName.Text;
                // Only the Address option is read; the pair is exclusive, so unchecked means the
                // window starts at the first data byte.
                taskFileOutput.MemoryStartAddressEnabled = optStartAtAddress.Checked;
                // The address strings are stored as typed, with no parsing or range check here,
                // whatever the state of the options.
                taskFileOutput.MemoryStartAddress = tbWindowStart.Text;
                // Likewise, unchecked means the window ends at the last data byte.
                taskFileOutput.MemoryEndAddressEnabled = optEndAtAddress.Checked;
                taskFileOutput.MemoryEndAddress = tbWindowEnd.Text;

                // The result of the task's own StoreSettings is passed back to the base page.
                return taskFileOutput.StoreSettings();
            }
            else
                return false;
        }

        /// <summary>
        /// The text is not checked here; an empty name is stored as is.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // Every edit marks the page dirty, including those made by the load itself, since
            // setting Text raises TextChanged.
            settingsChanged = true;
        }

        //*********************************************************************************
        // optStartAtFirstByte_CheckedChanged
        //*********************************************************************************
        private void optStartAtFirstByte_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons of a pair raise CheckedChanged on one switch, so each handler sets the
            // box state from its own button and the two always agree.
            settingsChanged = true;
            // Example: choosing Address clears First byte, so this handler sets Enabled to true
            // and the Address handler also sets it to true.
            if (optStartAtFirstByte.Checked)
                tbWindowStart.Enabled = false;
            else
                tbWindowStart.Enabled = true;
        }

        //*********************************************************************************
        // optStartAtAddress_CheckedChanged
        //*********************************************************************************
        private void optStartAtAddress_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the page dirty on both checking and clearing, since both buttons of the pair
            // fire.
            settingsChanged = true;
            // The box is editable only while this option is checked.
            if (optStartAtAddress.Checked)
                tbWindowStart.Enabled = true;
            else
                tbWindowStart.Enabled = false;
        }

        //*********************************************************************************
        // optEndAtLastByte_CheckedChanged
        //*********************************************************************************
        private void optEndAtLastByte_CheckedChanged(object sender, EventArgs e)
        {
            // Same paired rule as the start window, applied to the end box.
            settingsChanged = true;
            // Checked here means the window ends at the last data byte, so no address is needed.
            if (optEndAtLastByte.Checked)
                tbWindowEnd.Enabled = false;
            else
                tbWindowEnd.Enabled = true;
        }

        //*********************************************************************************
        // optEndAtAddress_CheckedChanged
        //*********************************************************************************
        private void optEndAtAddress_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the page dirty on both checking and clearing.
            settingsChanged = true;
            // The end box is editable only while this option is checked.
            if (optEndAtAddress.Checked)
                tbWindowEnd.Enabled = true;
            else
                tbWindowEnd.Enabled = false;
        }

        /// <summary>
        /// Only marks the page dirty; the address text is not parsed here.
        /// </summary>
        private void tbWindowStart_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Only marks the page dirty; the address text is not parsed here.
        /// </summary>
        private void tbWindowEnd_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Choosing an item from the list also changes Text, so both typing and picking mark the
        /// page dirty.
        /// </summary>
        private void comboFileType_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// A SaveFileDialog is used because the output file need not exist yet.
        /// </summary>
        private void btnBrowseFileName_Click(object sender, EventArgs e)
        {
            // The chosen path only fills the text box; it reaches the task when settings are
            // stored.
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                // The dialog is modal; on Cancel the text box is left as it was.
                DialogResult result = fileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Assigning Text raises TextChanged, so a chosen path marks the page dirty.
                    txtFileName.Text = fileDialog.FileName;
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// The designer's container for non-visual components; Dispose releases it only when it is
        /// set.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class then disposes the page's child controls.
            base.Dispose(disposing);
        }

        //*********************************************************************************
        //*********************************************************************************
        //*********************************************************************************
        private void InitializeComponent()
        {
            this.lblFileName = new System.Windows.Forms.Label();
            this.btnBrowseFileName = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.comboFileType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlWindowStart = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tbWindowStart = new System.Windows.Forms.TextBox();
            this.optStartAtAddress = new System.Windows.Forms.RadioButton();
            this.optStartAtFirstByte = new System.Windows.Forms.RadioButton();
            this.pnlWindowEnd = new System.Windows.Forms.Panel();
            this.tbWindowEnd = new System.Windows.Forms.TextBox();
            this.optEndAtAddress = new System.Windows.Forms.RadioButton();
            this.optEndAtLastByte = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlWindowStart.SuspendLayout();
            this.pnlWindowEnd.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(3, 59);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(55, 13);
            this.lblFileName.TabIndex = 33;
            this.lblFileName.Text = "File name:";
            // 
            // btnBrowseFileName
            // 
            this.btnBrowseFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFileName.Location = new System.Drawing.Point(336, 56);
            this.btnBrowseFileName.Name = "btnBrowseFileName";
            this.btnBrowseFileName.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseFileName.TabIndex = 32;
            this.btnBrowseFileName.Text = "...";
            this.btnBrowseFileName.UseVisualStyleBackColor = true;
            this.btnBrowseFileName.Click += new System.EventHandler(this.btnBrowseFileName_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(89, 56);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(241, 20);
            this.txtFileName.TabIndex = 31;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // comboFileType
            // 
            this.comboFileType.FormattingEnabled = true;
            this.comboFileType.Location = new System.Drawing.Point(89, 29);
            this.comboFileType.Name = "comboFileType";
            this.comboFileType.Size = new System.Drawing.Size(146, 21);
            this.comboFileType.TabIndex = 30;
            this.comboFileType.TextChanged += new System.EventHandler(this.comboFileType_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "File Type:";
            // 
            // pnlWindowStart
            // 
            this.pnlWindowStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlWindowStart.Controls.Add(this.label2);
            this.pnlWindowStart.Controls.Add(this.tbWindowStart);
            this.pnlWindowStart.Controls.Add(this.optStartAtAddress);
            this.pnlWindowStart.Controls.Add(this.optStartAtFirstByte);
            this.pnlWindowStart.Location = new System.Drawing.Point(6, 82);
            this.pnlWindowStart.Name = "pnlWindowStart";
            this.pnlWindowStart.Size = new System.Drawing.Size(360, 65);
            this.pnlWindowStart.TabIndex = 35;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "Memory window start:";
            // 
            // tbWindowStart
            // 
            this.tbWindowStart.Enabled = false;
            this.tbWindowStart.Location = new System.Drawing.Point(83, 39);
            this.tbWindowStart.Name = "tbWindowStart";
            this.tbWindowStart.Size = new System.Drawing.Size(146, 20);
            this.tbWindowStart.TabIndex = 39;
            this.tbWindowStart.TextChanged += new System.EventHandler(this.tbWindowStart_TextChanged);
            // 
            // optStartAtAddress
            // 
            this.optStartAtAddress.AutoSize = true;
            this.optStartAtAddress.Location = new System.Drawing.Point(13, 40);
            this.optStartAtAddress.Name = "optStartAtAddress";
            this.optStartAtAddress.Size = new System.Drawing.Size(66, 17);
            this.optStartAtAddress.TabIndex = 38;
            this.optStartAtAddress.TabStop = true;
            this.optStartAtAddress.Text = "Address:";
            this.optStartAtAddress.UseVisualStyleBackColor = true;
            this.optStartAtAddress.CheckedChanged += new System.EventHandler(this.optStartAtAddress_CheckedChanged);
            // 
            // optStartAtFirstByte
            // 
            this.optStartAtFirstByte.AutoSize = true;
            this.optStartAtFirstByte.Checked = true;
            this.optStartAtFirstByte.Location = new System.Drawing.Point(13, 16);
            this.optStartAtFirstByte.Name = "optStartAtFirstByte";
            this.optStartAtFirstByte.Size = new System.Drawing.Size(141, 17);
            this.optStartAtFirstByte.TabIndex = 37;
            this.optStartAtFirstByte.TabStop = true;
            this.optStartAtFirstByte.Text = "First data byte in memory";
            this.optStartAtFirstByte.UseVisualStyleBackColor = true;
            this.optStartAtFirstByte.CheckedChanged += new System.EventHandler(this.optStartAtFirstByte_CheckedChanged);
            // 
            // pnlWindowEnd
            // 
            this.pnlWindowEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlWindowEnd.Controls.Add(this.tbWindowEnd);
            this.pnlWindowEnd.Controls.Add(this.optEndAtAddress);
            this.pnlWindowEnd.Controls.Add(this.optEndAtLastByte);
            this.pnlWindowEnd.Controls.Add(this.label3);
            this.pnlWindowEnd.Location = new System.Drawing.Point(6, 153);
            this.pnlWindowEnd.Name = "pnlWindowEnd";
            this.pnlWindowEnd.Size = new System.Drawing.Size(360, 65);
            this.pnlWindowEnd.TabIndex = 36;
            // 
            // tbWindowEnd
            // 
            this.tbWindowEnd.Enabled = false;
            this.tbWindowEnd.Location = new System.Drawing.Point(83, 39);
            this.tbWindowEnd.Name = "tbWindowEnd";
            this.tbWindowEnd.Size = new System.Drawing.Size(146, 20);
            this.tbWindowEnd.TabIndex = 3;
            this.tbWindowEnd.TextChanged += new System.EventHandler(this.tbWindowEnd_TextChanged);
            // 
            // optEndAtAddress
            // 
            this.optEndAtAddress.AutoSize = true;
            this.optEndAtAddress.Location = new System.Drawing.Point(13, 40);
            this.optEndAtAddress.Name = "optEndAtAddress";
            this.optEndAtAddress.Size = new System.Drawing.Size(66, 17);
            this.optEndAtAddress.TabIndex = 2;
            this.optEndAtAddress.Text = "Address:";
            this.optEndAtAddress.UseVisualStyleBackColor = true;
            this.optEndAtAddress.CheckedChanged += new System.EventHandler(this.optEndAtAddress_CheckedChanged);
            // 
            // optEndAtLastByte
            // 
            this.optEndAtLastByte.AutoSize = true;
            this.optEndAtLastByte.Checked = true;
            this.optEndAtLastByte.Location = new System.Drawing.Point(13, 16);
            this.optEndAtLastByte.Name = "optEndAtLastByte";
            this.optEndAtLastByte.Size = new System.Drawing.Size(142, 17);
            this.optEndAtLastByte.TabIndex = 1;
            this.optEndAtLastByte.TabStop = true;
            this.optEndAtLastByte.Text = "Last data byte in memory";
            this.optEndAtLastByte.UseVisualStyleBackColor = true;
            this.optEndAtLastByte.CheckedChanged += new System.EventHandler(this.optEndAtLastByte_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Memory window end:";
            // 
            // SettingsTaskFileOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlWindowEnd);
            this.Controls.Add(this.pnlWindowStart);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnBrowseFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.comboFileType);
            this.Controls.Add(this.label1);
            this.Name = "SettingsTaskFileOutput";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comboFileType, 0);
            this.Controls.SetChildIndex(this.txtFileName, 0);
            this.Controls.SetChildIndex(this.btnBrowseFileName, 0);
            this.Controls.SetChildIndex(this.lblFileName, 0);
            this.Controls.SetChildIndex(this.pnlWindowStart, 0);
            this.Controls.SetChildIndex(this.pnlWindowEnd, 0);
            this.pnlWindowStart.ResumeLayout(false);
            this.pnlWindowStart.PerformLayout();
            this.pnlWindowEnd.ResumeLayout(false);
            this.pnlWindowEnd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
