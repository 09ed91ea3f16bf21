namespace FirmwareBatchTools
{
    partial class SettingsTaskFileInput
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboFileType = new System.Windows.Forms.ComboBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.btnBrowseFileName = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.pnlWindowEnd = new System.Windows.Forms.Panel();
            this.tbWindowEnd = new System.Windows.Forms.TextBox();
            this.optEndAtAddress = new System.Windows.Forms.RadioButton();
            this.optEndAtLastByte = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlWindowStart = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tbWindowStart = new System.Windows.Forms.TextBox();
            this.optStartAtAddress = new System.Windows.Forms.RadioButton();
            this.optStartAtFirstByte = new System.Windows.Forms.RadioButton();
            this.chkInputOffsetEnabled = new System.Windows.Forms.CheckBox();
            this.tbInputOffset = new System.Windows.Forms.TextBox();
            this.pnlWindowEnd.SuspendLayout();
            this.pnlWindowStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "File Type:";
            // 
            // comboFileType
            // 
            this.comboFileType.FormattingEnabled = true;
            this.comboFileType.Location = new System.Drawing.Point(89, 29);
            this.comboFileType.Name = "comboFileType";
            this.comboFileType.Size = new System.Drawing.Size(146, 21);
            this.comboFileType.TabIndex = 18;
            this.comboFileType.TextChanged += new System.EventHandler(this.comboFileType_TextChanged);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(3, 59);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(55, 13);
            this.lblFileName.TabIndex = 28;
            this.lblFileName.Text = "File name:";
            // 
            // btnBrowseFileName
            // 
            this.btnBrowseFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFileName.Location = new System.Drawing.Point(336, 56);
            this.btnBrowseFileName.Name = "btnBrowseFileName";
            this.btnBrowseFileName.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseFileName.TabIndex = 27;
            this.btnBrowseFileName.Text = "...";
            this.btnBrowseFileName.UseVisualStyleBackColor = true;
            this.btnBrowseFileName.Click += new System.EventHandler(this.btnBrowseFileName_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(89, 56);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(241, 20);
            this.txtFileName.TabIndex = 26;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // pnlWindowEnd
            // 
            this.pnlWindowEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlWindowEnd.Controls.Add(this.tbWindowEnd);
            this.pnlWindowEnd.Controls.Add(this.optEndAtAddress);
            this.pnlWindowEnd.Controls.Add(this.optEndAtLastByte);
            this.pnlWindowEnd.Controls.Add(this.label3);
            this.pnlWindowEnd.Location = new System.Drawing.Point(6, 153);
            this.pnlWindowEnd.Name = "pnlWindowEnd";
            this.pnlWindowEnd.Size = new System.Drawing.Size(360, 65);
            this.pnlWindowEnd.TabIndex = 38;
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
            this.optEndAtLastByte.Size = new System.Drawing.Size(119, 17);
            this.optEndAtLastByte.TabIndex = 1;
            this.optEndAtLastByte.TabStop = true;
            this.optEndAtLastByte.Text = "Last data byte in file";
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
            // pnlWindowStart
            // 
            this.pnlWindowStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlWindowStart.Controls.Add(this.label2);
            this.pnlWindowStart.Controls.Add(this.tbWindowStart);
            this.pnlWindowStart.Controls.Add(this.optStartAtAddress);
            this.pnlWindowStart.Controls.Add(this.optStartAtFirstByte);
            this.pnlWindowStart.Location = new System.Drawing.Point(6, 82);
            this.pnlWindowStart.Name = "pnlWindowStart";
            this.pnlWindowStart.Size = new System.Drawing.Size(360, 65);
            this.pnlWindowStart.TabIndex = 37;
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
            this.optStartAtFirstByte.Size = new System.Drawing.Size(118, 17);
            this.optStartAtFirstByte.TabIndex = 37;
            this.optStartAtFirstByte.TabStop = true;
            this.optStartAtFirstByte.Text = "First data byte in file";
            this.optStartAtFirstByte.UseVisualStyleBackColor = true;
            this.optStartAtFirstByte.CheckedChanged += new System.EventHandler(this.optStartAtFirstByte_CheckedChanged);
            // 
            // chkInputOffsetEnabled
            // 
            this.chkInputOffsetEnabled.AutoSize = true;
            this.chkInputOffsetEnabled.Location = new System.Drawing.Point(6, 233);
            this.chkInputOffsetEnabled.Name = "chkInputOffsetEnabled";
            this.chkInputOffsetEnabled.Size = new System.Drawing.Size(119, 17);
            this.chkInputOffsetEnabled.TabIndex = 39;
            this.chkInputOffsetEnabled.Text = "Shift input by offset:";
            this.chkInputOffsetEnabled.UseVisualStyleBackColor = true;
            this.chkInputOffsetEnabled.CheckedChanged += new System.EventHandler(this.chkInputOffsetEnabled_CheckedChanged);
            // 
            // tbInputOffset
            // 
            this.tbInputOffset.Enabled = false;
            this.tbInputOffset.Location = new System.Drawing.Point(131, 231);
            this.tbInputOffset.Name = "tbInputOffset";
            this.tbInputOffset.Size = new System.Drawing.Size(104, 20);
            this.tbInputOffset.TabIndex = 40;
            this.tbInputOffset.TextChanged += new System.EventHandler(this.tbInputOffset_TextChanged_1);
            // 
            // SettingsTaskFileInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbInputOffset);
            this.Controls.Add(this.chkInputOffsetEnabled);
            this.Controls.Add(this.pnlWindowEnd);
            this.Controls.Add(this.pnlWindowStart);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnBrowseFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.comboFileType);
            this.Controls.Add(this.label1);
            this.Name = "SettingsTaskFileInput";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comboFileType, 0);
            this.Controls.SetChildIndex(this.txtFileName, 0);
            this.Controls.SetChildIndex(this.btnBrowseFileName, 0);
            this.Controls.SetChildIndex(this.lblFileName, 0);
            this.Controls.SetChildIndex(this.pnlWindowStart, 0);
            this.Controls.SetChildIndex(this.pnlWindowEnd, 0);
            this.Controls.SetChildIndex(this.chkInputOffsetEnabled, 0);
            this.Controls.SetChildIndex(this.tbInputOffset, 0);
            this.pnlWindowEnd.ResumeLayout(false);
            this.pnlWindowEnd.PerformLayout();
            this.pnlWindowStart.ResumeLayout(false);
            this.pnlWindowStart.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboFileType;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Button btnBrowseFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Panel pnlWindowEnd;
        private System.Windows.Forms.TextBox tbWindowEnd;
        private System.Windows.Forms.RadioButton optEndAtAddress;
        private System.Windows.Forms.RadioButton optEndAtLastByte;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlWindowStart;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbWindowStart;
        private System.Windows.Forms.RadioButton optStartAtAddress;
        private System.Windows.Forms.RadioButton optStartAtFirstByte;
        private System.Windows.Forms.CheckBox chkInputOffsetEnabled;
        private System.Windows.Forms.TextBox tbInputOffset;
    }
}
