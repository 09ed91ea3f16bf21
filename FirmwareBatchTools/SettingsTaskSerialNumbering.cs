/*
 * Settings page that edits a serial-numbering task. LoadSpecificSettings copies the task's serial
 * number, increment flags and alias into the controls. The change handlers keep the parsed serial
 * in a field and set settingsChanged. StoreSpecificSettings writes the values back and calls the
 * task's StoreSettings. Load must run first, because Store only acts on the task reference that
 * Load caches.
 */
namespace FirmwareBatchTools
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Windows.Forms;

    public class SettingsTaskSerialNumbering : SettingsBasePage
    {
        private System.Windows.Forms.Label label1;
        private TaskSerialNumbering taskSerialNumbering;
        /// <summary>
        /// Last serial that parsed successfully; the text box is reset to it when input is invalid.
        /// </summary>
        private ulong serialNumber;
        private System.Windows.Forms.TextBox tbSerialNumber;
        private System.Windows.Forms.CheckBox cbIncrement;
        private System.Windows.Forms.CheckBox cbIncrementSuccessOnly;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbAlias;

        private System.ComponentModel.IContainer components = null;

        public SettingsTaskSerialNumbering()
        {
            InitializeComponent();
        }

        protected override bool LoadSpecificSettings()
        {
            if (task != null) {
                // Throws InvalidCastException if the attached task is not a TaskSerialNumbering.
                taskSerialNumbering = (TaskSerialNumbering)task;
                serialNumber = taskSerialNumbering.SerialNumber;
                // Both checkboxes start checked, so a false value here raises CheckedChanged and
                // sets settingsChanged during loading.
                cbIncrement.Checked = taskSerialNumbering.Increment;
                cbIncrementSuccessOnly.Checked = taskSerialNumbering.IncrementSuccessOnly;
                tbAlias.Text = taskSerialNumbering.Alias;
                tbSerialNumber.Text = serialNumber.ToString();
                return true;
            }

            // With no task, the controls keep their designer defaults: serial 0, both boxes
            // checked, alias "SERIAL".
            return false;
        }

        protected override bool StoreSpecificSettings()
        {
            // Still null if loading never succeeded, so nothing is written.
            if (taskSerialNumbering != null) {
                taskSerialNumbering.SerialNumber = serialNumber;
                taskSerialNumbering.Increment = cbIncrement.Checked;
                taskSerialNumbering.IncrementSuccessOnly = cbIncrementSuccessOnly.Checked;
                taskSerialNumbering.Alias = tbAlias.Text;
                return taskSerialNumbering.StoreSettings();
            }

            return false;
        }

        private void tbSerialNumber_TextChanged(object sender, EventArgs e)
        {
            ulong sn = 0;
            try {
                // An empty, negative, non-numeric or too-large entry throws here. For example,
                // typing "12a" after "12" restores "12". That restore raises this event again, but
                // it parses equal to the field, so it does not loop.
                sn = Convert.ToUInt64(tbSerialNumber.Text);
                if (serialNumber != sn) {
                    serialNumber = sn;
                    this.settingsChanged = true;
                }
            } catch (Exception) {
                tbSerialNumber.Text = serialNumber.ToString();
            }
        }

        private void tbAlias_TextChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        private void cbIncrement_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
            // The success-only option matters only while incrementing is on, so it is greyed out
            // otherwise.
            cbIncrementSuccessOnly.Enabled = cbIncrement.Checked;
        }

        private void cbIncrementSuccessOnly_CheckedChanged(object sender, EventArgs e)
        {
            this.settingsChanged = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.cbIncrement = new System.Windows.Forms.CheckBox();
            this.cbIncrementSuccessOnly = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAlias = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Serial Number:";
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Location = new System.Drawing.Point(89, 29);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Size = new System.Drawing.Size(125, 20);
            this.tbSerialNumber.TabIndex = 18;
            this.tbSerialNumber.Text = "0";
            this.tbSerialNumber.TextChanged += new System.EventHandler(this.tbSerialNumber_TextChanged);
            // 
            // cbIncrement
            // 
            this.cbIncrement.AutoSize = true;
            this.cbIncrement.Checked = true;
            this.cbIncrement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncrement.Location = new System.Drawing.Point(6, 64);
            this.cbIncrement.Name = "cbIncrement";
            this.cbIncrement.Size = new System.Drawing.Size(142, 17);
            this.cbIncrement.TabIndex = 19;
            this.cbIncrement.Text = "Increment after each run";
            this.cbIncrement.UseVisualStyleBackColor = true;
            this.cbIncrement.CheckedChanged += new System.EventHandler(this.cbIncrement_CheckedChanged);
            // 
            // cbIncrementSuccessOnly
            // 
            this.cbIncrementSuccessOnly.AutoSize = true;
            this.cbIncrementSuccessOnly.Checked = true;
            this.cbIncrementSuccessOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncrementSuccessOnly.Location = new System.Drawing.Point(24, 87);
            this.cbIncrementSuccessOnly.Name = "cbIncrementSuccessOnly";
            this.cbIncrementSuccessOnly.Size = new System.Drawing.Size(141, 17);
            this.cbIncrementSuccessOnly.TabIndex = 20;
            this.cbIncrementSuccessOnly.Text = "Only, if it was successful";
            this.cbIncrementSuccessOnly.UseVisualStyleBackColor = true;
            this.cbIncrementSuccessOnly.CheckedChanged += new System.EventHandler(this.cbIncrementSuccessOnly_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Store as Alias:";
            // 
            // tbAlias
            // 
            this.tbAlias.Location = new System.Drawing.Point(89, 120);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(100, 20);
            this.tbAlias.TabIndex = 22;
            this.tbAlias.Text = "SERIAL";
            this.tbAlias.TextChanged += new System.EventHandler(this.tbAlias_TextChanged);
            // 
            // SettingsTaskSerialNumbering
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbAlias);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbIncrementSuccessOnly);
            this.Controls.Add(this.cbIncrement);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.label1);
            this.Name = "SettingsTaskSerialNumbering";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbSerialNumber, 0);
            this.Controls.SetChildIndex(this.cbIncrement, 0);
            this.Controls.SetChildIndex(this.cbIncrementSuccessOnly, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.tbAlias, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
