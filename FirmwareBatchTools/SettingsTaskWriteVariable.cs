/*
 * Provides a settings page that copies a TaskWriteVariable's fields into form controls and back.
 * LoadSpecificSettings casts the inherited task, fills each input control and keeps the cast
 * reference. StoreSpecificSettings writes the controls back through that reference and returns the
 * task's own StoreSettings result. Every change handler sets the inherited settingsChanged flag,
 * and the mode and checkbox handlers also enable or disable the controls they govern. The
 * constructor fills both combo boxes once InitializeComponent has created them, and their KeyPress
 * handlers discard typed characters.
 */
namespace FirmwareBatchTools
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// Edits a TaskWriteVariable. The text and integer settings are both stored, whichever mode is
    /// picked.
    /// </summary>
    public class SettingsTaskWriteVariable : SettingsBasePage
    {
        /// <summary>
        /// Assigned only in LoadSpecificSettings when task is non-null. StoreSpecificSettings tests
        /// this field rather than task, so it records whether a load has happened.
        /// </summary>
        private TaskWriteVariable taskWriteVariable;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbVariableName;
        private System.Windows.Forms.RadioButton optTextMode;
        private System.Windows.Forms.RadioButton optIntegerMode;
        private System.Windows.Forms.Panel pnlTextMode;
        private System.Windows.Forms.TextBox tbTextMaxBytes;
        private System.Windows.Forms.CheckBox chkTextFillByte;
        private System.Windows.Forms.CheckBox chkTextMaxBytes;
        private System.Windows.Forms.ComboBox comboTextFillByte;
        private System.Windows.Forms.Panel pnlIntegerMode;
        private System.Windows.Forms.Panel pnlEndianness;
        private System.Windows.Forms.RadioButton optBigEndian;
        private System.Windows.Forms.RadioButton optLittleEndian;
        private System.Windows.Forms.ComboBox comboIntegerSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbVariableWriteAddress;

        private System.ComponentModel.IContainer components = null;

        public SettingsTaskWriteVariable()
        {
            // Must run before the loops below, because comboTextFillByte and comboIntegerSize are
            // created here; calling Items.Add earlier would hit null fields.
            InitializeComponent();

            // Builds the 256 fill-byte choices as "0x" plus two uppercase hex digits: 10 gives
            // "0x0A", 255 gives "0xFF".
            for (int i = 0; i < 0x100; ++i) {
                // Values below 0x10 have one hex digit and need the leading zero.
                if (i < 0x10)
                    comboTextFillByte.Items.Add("0x0" + Convert.ToString(i, 16).ToUpper());
                else
                    comboTextFillByte.Items.Add("0x" + Convert.ToString(i, 16).ToUpper());
            }
            // Only these byte counts are offered. StoreSpecificSettings parses the chosen text
            // back with UInt32.Parse.
            comboIntegerSize.Items.Add("1");
            comboIntegerSize.Items.Add("2");
            comboIntegerSize.Items.Add("4");
            comboIntegerSize.Items.Add("8");
        }

        /// <summary>
        /// With no task assigned, this returns false and leaves every control at its designer
        /// default.
        /// </summary>
        protected override bool LoadSpecificSettings()
        {
            if (task != null)
            {
                // A direct cast, so a task of another type throws InvalidCastException here
                // instead of returning false.
                taskWriteVariable = (TaskWriteVariable)task;
                // Each assignment that changes a control's value raises its change event, so
                // loading can itself leave settingsChanged set.
                tbVariableName.Text = taskWriteVariable.VariableName;
                tbVariableWriteAddress.Text = taskWriteVariable.VariableWriteAddress;
                optTextMode.Checked = taskWriteVariable.TextMode;
                // Both radios are set explicitly so the pair stays opposite. Their CheckedChanged
                // handlers then enable the matching panel.
                optIntegerMode.Checked = !optTextMode.Checked;
                chkTextMaxBytes.Checked = taskWriteVariable.TextMaxBytesEnabled;
                tbTextMaxBytes.Text = taskWriteVariable.TextMaxBytes;
                chkTextFillByte.Checked = taskWriteVariable.TextFillByteEnabled;
                // Stored text in the "0x0A" form matches an entry built in the constructor.
                comboTextFillByte.Text = taskWriteVariable.TextFillByte;
                // A size of 4 becomes "4", which matches a list entry.
                comboIntegerSize.Text = taskWriteVariable.IntegerSize.ToString();
                optBigEndian.Checked = taskWriteVariable.IntegerBigEndian;
                // Set explicitly so it stays the opposite of optBigEndian.
                optLittleEndian.Checked = !optBigEndian.Checked;
                return true;
            }

            return false;
        }

        protected override bool StoreSpecificSettings()
        {
            // taskWriteVariable is set only by a successful load, so storing before one returns
            // false.
            if (taskWriteVariable != null)
            {
                // Every field is copied whatever the mode, so switching modes back later restores
                // the other mode's earlier values.
                taskWriteVariable.VariableName = tbVariableName.Text;
                taskWriteVariable.VariableWriteAddress = tbVariableWriteAddress.Text;
                taskWriteVariable.TextMode = optTextMode.Checked;
                taskWriteVariable.TextMaxBytesEnabled = chkTextMaxBytes.Checked;
                taskWriteVariable.TextMaxBytes = tbTextMaxBytes.Text;
                taskWriteVariable.TextFillByteEnabled = chkTextFillByte.Checked;
                taskWriteVariable.TextFillByte = comboTextFillByte.Text;
                // The combo is a drop-down list, so its text is always one of the sizes offered.
                taskWriteVariable.IntegerSize = UInt32.Parse(comboIntegerSize.Text);
                taskWriteVariable.IntegerBigEndian = optBigEndian.Checked;
                // The fields above are already assigned on the task even when StoreSettings
                // returns false.
                return taskWriteVariable.StoreSettings();
            }

            return false;
        }

        /// <summary>
        /// The two text-box handlers, like the ones below, only mark the page dirty; validation of
        /// the text is left to the task.
        /// </summary>
        private void tbVariableName_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        private void tbVariableWriteAddress_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        /// <summary>
        /// Changing one radio fires both handlers. Each sets the panel state from its own radio, so
        /// they agree whatever order they run in.
        /// </summary>
        private void optTextMode_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
            if (optTextMode.Checked) {
                pnlIntegerMode.Enabled = false;
                pnlTextMode.Enabled = true;
            } else {
                pnlIntegerMode.Enabled = true;
                pnlTextMode.Enabled = false;
            }
        }

        private void optIntegerMode_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
            if (optIntegerMode.Checked) {
                pnlIntegerMode.Enabled = true;
                pnlTextMode.Enabled = false;
            } else {
                pnlIntegerMode.Enabled = false;
                pnlTextMode.Enabled = true;
            }
        }

        private void chkTextMaxBytes_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
            // Disabling only greys out the input; its text is still stored.
            tbTextMaxBytes.Enabled = chkTextMaxBytes.Checked;
        }

        private void tbTextMaxBytes_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        private void chkTextFillByte_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
            // comboTextFillByte starts disabled in InitializeComponent, so it becomes editable
            // only after this box is checked by the user or by a load.
            comboTextFillByte.Enabled = chkTextFillByte.Checked;
        }

        private void optLittleEndian_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        private void optBigEndian_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        private void comboTextFillByte_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        /// <summary>
        /// This handler is attached to both TextChanged and SelectedIndexChanged of
        /// comboIntegerSize, so one pick may set the flag twice, which has no further effect.
        /// </summary>
        private void comboIntegerSize_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        /// <summary>
        /// Replacing the typed character with '\0' discards it, so the fill byte is normally picked
        /// from the list rather than typed.
        /// </summary>
        private void comboTextFillByte_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = '\0';
        }

        /// <summary>
        /// Same discard as comboTextFillByte_KeyPress, applied to the byte-count list.
        /// </summary>
        private void comboIntegerSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = '\0';
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not from a finalizer, and the
            // base page then releases its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting state before any load: text mode checked with pnlIntegerMode disabled,
        /// little endian checked, and the max-bytes box and fill-byte combo disabled until their
        /// checkboxes are ticked. Each SetChildIndex(…, 0) moves a control to the front, so the
        /// last one called is frontmost. lblTitle is reordered here although this class does not
        /// declare it, so it comes from the base page.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbVariableName = new System.Windows.Forms.TextBox();
            this.optTextMode = new System.Windows.Forms.RadioButton();
            this.optIntegerMode = new System.Windows.Forms.RadioButton();
            this.pnlTextMode = new System.Windows.Forms.Panel();
            this.comboTextFillByte = new System.Windows.Forms.ComboBox();
            this.tbTextMaxBytes = new System.Windows.Forms.TextBox();
            this.chkTextFillByte = new System.Windows.Forms.CheckBox();
            this.chkTextMaxBytes = new System.Windows.Forms.CheckBox();
            this.pnlIntegerMode = new System.Windows.Forms.Panel();
            this.pnlEndianness = new System.Windows.Forms.Panel();
            this.optBigEndian = new System.Windows.Forms.RadioButton();
            this.optLittleEndian = new System.Windows.Forms.RadioButton();
            this.comboIntegerSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbVariableWriteAddress = new System.Windows.Forms.TextBox();
            this.pnlTextMode.SuspendLayout();
            this.pnlIntegerMode.SuspendLayout();
            this.pnlEndianness.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Variable name (Alias):";
            // 
            // tbVariableName
            // 
            this.tbVariableName.Location = new System.Drawing.Point(117, 29);
            this.tbVariableName.Name = "tbVariableName";
            this.tbVariableName.Size = new System.Drawing.Size(249, 20);
            this.tbVariableName.TabIndex = 18;
            this.tbVariableName.TextChanged += new System.EventHandler(this.tbVariableName_TextChanged);
            // 
            // optTextMode
            // 
            this.optTextMode.AutoSize = true;
            this.optTextMode.Checked = true;
            this.optTextMode.Location = new System.Drawing.Point(24, 92);
            this.optTextMode.Name = "optTextMode";
            this.optTextMode.Size = new System.Drawing.Size(75, 17);
            this.optTextMode.TabIndex = 19;
            this.optTextMode.TabStop = true;
            this.optTextMode.Text = "Text mode";
            this.optTextMode.UseVisualStyleBackColor = true;
            this.optTextMode.CheckedChanged += new System.EventHandler(this.optTextMode_CheckedChanged);
            // 
            // optIntegerMode
            // 
            this.optIntegerMode.AutoSize = true;
            this.optIntegerMode.Location = new System.Drawing.Point(24, 178);
            this.optIntegerMode.Name = "optIntegerMode";
            this.optIntegerMode.Size = new System.Drawing.Size(87, 17);
            this.optIntegerMode.TabIndex = 20;
            this.optIntegerMode.Text = "Integer mode";
            this.optIntegerMode.UseVisualStyleBackColor = true;
            this.optIntegerMode.CheckedChanged += new System.EventHandler(this.optIntegerMode_CheckedChanged);
            // 
            // pnlTextMode
            // 
            this.pnlTextMode.Controls.Add(this.comboTextFillByte);
            this.pnlTextMode.Controls.Add(this.tbTextMaxBytes);
            this.pnlTextMode.Controls.Add(this.chkTextFillByte);
            this.pnlTextMode.Controls.Add(this.chkTextMaxBytes);
            this.pnlTextMode.Location = new System.Drawing.Point(43, 115);
            this.pnlTextMode.Name = "pnlTextMode";
            this.pnlTextMode.Size = new System.Drawing.Size(318, 48);
            this.pnlTextMode.TabIndex = 23;
            // 
            // comboTextFillByte
            // 
            this.comboTextFillByte.Enabled = false;
            this.comboTextFillByte.FormattingEnabled = true;
            this.comboTextFillByte.Location = new System.Drawing.Point(160, 26);
            this.comboTextFillByte.Name = "comboTextFillByte";
            this.comboTextFillByte.Size = new System.Drawing.Size(47, 21);
            this.comboTextFillByte.TabIndex = 26;
            this.comboTextFillByte.Text = "0x00";
            this.comboTextFillByte.TextChanged += new System.EventHandler(this.comboTextFillByte_TextChanged);
            this.comboTextFillByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboTextFillByte_KeyPress);
            // 
            // tbTextMaxBytes
            // 
            this.tbTextMaxBytes.Enabled = false;
            this.tbTextMaxBytes.Location = new System.Drawing.Point(160, 0);
            this.tbTextMaxBytes.Name = "tbTextMaxBytes";
            this.tbTextMaxBytes.Size = new System.Drawing.Size(92, 20);
            this.tbTextMaxBytes.TabIndex = 25;
            this.tbTextMaxBytes.TextChanged += new System.EventHandler(this.tbTextMaxBytes_TextChanged);
            // 
            // chkTextFillByte
            // 
            this.chkTextFillByte.AutoSize = true;
            this.chkTextFillByte.Location = new System.Drawing.Point(0, 28);
            this.chkTextFillByte.Name = "chkTextFillByte";
            this.chkTextFillByte.Size = new System.Drawing.Size(154, 17);
            this.chkTextFillByte.TabIndex = 24;
            this.chkTextFillByte.Text = "Fill the remaining bytes with";
            this.chkTextFillByte.UseVisualStyleBackColor = true;
            this.chkTextFillByte.CheckedChanged += new System.EventHandler(this.chkTextFillByte_CheckedChanged);
            // 
            // chkTextMaxBytes
            // 
            this.chkTextMaxBytes.AutoSize = true;
            this.chkTextMaxBytes.Location = new System.Drawing.Point(0, 2);
            this.chkTextMaxBytes.Name = "chkTextMaxBytes";
            this.chkTextMaxBytes.Size = new System.Drawing.Size(138, 17);
            this.chkTextMaxBytes.TabIndex = 23;
            this.chkTextMaxBytes.Text = "Maximum bytes to write:";
            this.chkTextMaxBytes.UseVisualStyleBackColor = true;
            this.chkTextMaxBytes.CheckedChanged += new System.EventHandler(this.chkTextMaxBytes_CheckedChanged);
            // 
            // pnlIntegerMode
            // 
            this.pnlIntegerMode.Controls.Add(this.pnlEndianness);
            this.pnlIntegerMode.Controls.Add(this.comboIntegerSize);
            this.pnlIntegerMode.Controls.Add(this.label2);
            this.pnlIntegerMode.Enabled = false;
            this.pnlIntegerMode.Location = new System.Drawing.Point(43, 201);
            this.pnlIntegerMode.Name = "pnlIntegerMode";
            this.pnlIntegerMode.Size = new System.Drawing.Size(318, 120);
            this.pnlIntegerMode.TabIndex = 24;
            // 
            // pnlEndianness
            // 
            this.pnlEndianness.Controls.Add(this.optBigEndian);
            this.pnlEndianness.Controls.Add(this.optLittleEndian);
            this.pnlEndianness.Location = new System.Drawing.Point(23, 27);
            this.pnlEndianness.Name = "pnlEndianness";
            this.pnlEndianness.Size = new System.Drawing.Size(295, 40);
            this.pnlEndianness.TabIndex = 4;
            // 
            // optBigEndian
            // 
            this.optBigEndian.AutoSize = true;
            this.optBigEndian.Location = new System.Drawing.Point(0, 23);
            this.optBigEndian.Name = "optBigEndian";
            this.optBigEndian.Size = new System.Drawing.Size(76, 17);
            this.optBigEndian.TabIndex = 1;
            this.optBigEndian.Text = "Big Endian";
            this.optBigEndian.UseVisualStyleBackColor = true;
            this.optBigEndian.CheckedChanged += new System.EventHandler(this.optBigEndian_CheckedChanged);
            // 
            // optLittleEndian
            // 
            this.optLittleEndian.AutoSize = true;
            this.optLittleEndian.Checked = true;
            this.optLittleEndian.Location = new System.Drawing.Point(0, 0);
            this.optLittleEndian.Name = "optLittleEndian";
            this.optLittleEndian.Size = new System.Drawing.Size(83, 17);
            this.optLittleEndian.TabIndex = 0;
            this.optLittleEndian.TabStop = true;
            this.optLittleEndian.Text = "Little Endian";
            this.optLittleEndian.UseVisualStyleBackColor = true;
            this.optLittleEndian.CheckedChanged += new System.EventHandler(this.optLittleEndian_CheckedChanged);
            // 
            // comboIntegerSize
            // 
            this.comboIntegerSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIntegerSize.FormattingEnabled = true;
            this.comboIntegerSize.Location = new System.Drawing.Point(65, 0);
            this.comboIntegerSize.Name = "comboIntegerSize";
            this.comboIntegerSize.Size = new System.Drawing.Size(47, 21);
            this.comboIntegerSize.TabIndex = 3;
            this.comboIntegerSize.Text = "1";
            this.comboIntegerSize.TextChanged += new System.EventHandler(this.comboIntegerSize_TextChanged);
            this.comboIntegerSize.SelectedIndexChanged += new System.EventHandler(this.comboIntegerSize_TextChanged);
            this.comboIntegerSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboIntegerSize_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Byte Count:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "Write Address:";
            // 
            // tbVariableWriteAddress
            // 
            this.tbVariableWriteAddress.Location = new System.Drawing.Point(117, 55);
            this.tbVariableWriteAddress.Name = "tbVariableWriteAddress";
            this.tbVariableWriteAddress.Size = new System.Drawing.Size(100, 20);
            this.tbVariableWriteAddress.TabIndex = 26;
            this.tbVariableWriteAddress.TextChanged += new System.EventHandler(this.tbVariableWriteAddress_TextChanged);
            // 
            // SettingsTaskWriteVariable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbVariableWriteAddress);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pnlIntegerMode);
            this.Controls.Add(this.pnlTextMode);
            this.Controls.Add(this.optIntegerMode);
            this.Controls.Add(this.optTextMode);
            this.Controls.Add(this.tbVariableName);
            this.Controls.Add(this.label1);
            this.Name = "SettingsTaskWriteVariable";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbVariableName, 0);
            this.Controls.SetChildIndex(this.optTextMode, 0);
            this.Controls.SetChildIndex(this.optIntegerMode, 0);
            this.Controls.SetChildIndex(this.pnlTextMode, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.pnlIntegerMode, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.tbVariableWriteAddress, 0);
            this.pnlTextMode.ResumeLayout(false);
            this.pnlTextMode.PerformLayout();
            this.pnlIntegerMode.ResumeLayout(false);
            this.pnlIntegerMode.PerformLayout();
            this.pnlEndianness.ResumeLayout(false);
            this.pnlEndianness.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
