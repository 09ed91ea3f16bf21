namespace FirmwareBatchTools
{
    partial class SettingsProject
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboFillByte = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFailureDisplay = new System.Windows.Forms.TextBox();
            this.tbSuccessDisplay = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblLogfileName = new System.Windows.Forms.Label();
            this.btnBrowseLogfile = new System.Windows.Forms.Button();
            this.tbLogfile = new System.Windows.Forms.TextBox();
            this.chkLogConsoleOutput = new System.Windows.Forms.CheckBox();
            this.chkSaveProjectSuccessOnly = new System.Windows.Forms.CheckBox();
            this.chkSaveProjectAfterRun = new System.Windows.Forms.CheckBox();
            this.txtLogTextSuccess = new System.Windows.Forms.TextBox();
            this.lblLogTextSuccess = new System.Windows.Forms.Label();
            this.btnBrowseLogfileTextSuccess = new System.Windows.Forms.Button();
            this.txtLogfileTextSuccess = new System.Windows.Forms.TextBox();
            this.lblLogfileTextSuccess = new System.Windows.Forms.Label();
            this.chkLogTextSuccess = new System.Windows.Forms.CheckBox();
            this.lblLogTextFailed = new System.Windows.Forms.Label();
            this.txtLogTextFailed = new System.Windows.Forms.TextBox();
            this.btnBrowseLogfileTextFailed = new System.Windows.Forms.Button();
            this.txtLogfileTextFailed = new System.Windows.Forms.TextBox();
            this.lblLogfileTextFailed = new System.Windows.Forms.Label();
            this.chkLogTextFailed = new System.Windows.Forms.CheckBox();
            this.chkCommandLineVariables = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comboFillByte
            // 
            this.comboFillByte.FormattingEnabled = true;
            this.comboFillByte.Location = new System.Drawing.Point(202, 29);
            this.comboFillByte.Name = "comboFillByte";
            this.comboFillByte.Size = new System.Drawing.Size(47, 21);
            this.comboFillByte.TabIndex = 59;
            this.comboFillByte.Text = "0xFF";
            this.comboFillByte.TextChanged += new System.EventHandler(this.comboFillByte_TextChanged);
            this.comboFillByte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboFillByte_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(193, 13);
            this.label1.TabIndex = 58;
            this.label1.Text = "Fill undefined memory regions with byte:";
            // 
            // tbFailureDisplay
            // 
            this.tbFailureDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFailureDisplay.Location = new System.Drawing.Point(115, 82);
            this.tbFailureDisplay.Name = "tbFailureDisplay";
            this.tbFailureDisplay.Size = new System.Drawing.Size(183, 20);
            this.tbFailureDisplay.TabIndex = 65;
            this.tbFailureDisplay.Text = "Failed!";
            this.tbFailureDisplay.TextChanged += new System.EventHandler(this.tbFailureDisplay_TextChanged);
            // 
            // tbSuccessDisplay
            // 
            this.tbSuccessDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuccessDisplay.Location = new System.Drawing.Point(115, 56);
            this.tbSuccessDisplay.Name = "tbSuccessDisplay";
            this.tbSuccessDisplay.Size = new System.Drawing.Size(183, 20);
            this.tbSuccessDisplay.TabIndex = 64;
            this.tbSuccessDisplay.Text = "Success!";
            this.tbSuccessDisplay.TextChanged += new System.EventHandler(this.tbSuccessDisplay_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 63;
            this.label3.Text = "Display failure text:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Display success text:";
            // 
            // lblLogfileName
            // 
            this.lblLogfileName.AutoSize = true;
            this.lblLogfileName.Enabled = false;
            this.lblLogfileName.Location = new System.Drawing.Point(22, 178);
            this.lblLogfileName.Name = "lblLogfileName";
            this.lblLogfileName.Size = new System.Drawing.Size(55, 13);
            this.lblLogfileName.TabIndex = 71;
            this.lblLogfileName.Text = "File name:";
            // 
            // btnBrowseLogfile
            // 
            this.btnBrowseLogfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLogfile.Enabled = false;
            this.btnBrowseLogfile.Location = new System.Drawing.Point(268, 175);
            this.btnBrowseLogfile.Name = "btnBrowseLogfile";
            this.btnBrowseLogfile.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseLogfile.TabIndex = 70;
            this.btnBrowseLogfile.Text = "...";
            this.btnBrowseLogfile.UseVisualStyleBackColor = true;
            this.btnBrowseLogfile.Click += new System.EventHandler(this.btnBrowseLogfile_Click);
            // 
            // tbLogfile
            // 
            this.tbLogfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogfile.Enabled = false;
            this.tbLogfile.Location = new System.Drawing.Point(89, 175);
            this.tbLogfile.Name = "tbLogfile";
            this.tbLogfile.Size = new System.Drawing.Size(173, 20);
            this.tbLogfile.TabIndex = 69;
            this.tbLogfile.TextChanged += new System.EventHandler(this.tbLogfile_TextChanged);
            // 
            // chkLogConsoleOutput
            // 
            this.chkLogConsoleOutput.AutoSize = true;
            this.chkLogConsoleOutput.Location = new System.Drawing.Point(6, 156);
            this.chkLogConsoleOutput.Name = "chkLogConsoleOutput";
            this.chkLogConsoleOutput.Size = new System.Drawing.Size(145, 17);
            this.chkLogConsoleOutput.TabIndex = 68;
            this.chkLogConsoleOutput.Text = "Log console output to file";
            this.chkLogConsoleOutput.UseVisualStyleBackColor = true;
            this.chkLogConsoleOutput.CheckedChanged += new System.EventHandler(this.chkLogConsoleOutput_CheckedChanged);
            // 
            // chkSaveProjectSuccessOnly
            // 
            this.chkSaveProjectSuccessOnly.AutoSize = true;
            this.chkSaveProjectSuccessOnly.Enabled = false;
            this.chkSaveProjectSuccessOnly.Location = new System.Drawing.Point(25, 131);
            this.chkSaveProjectSuccessOnly.Name = "chkSaveProjectSuccessOnly";
            this.chkSaveProjectSuccessOnly.Size = new System.Drawing.Size(141, 17);
            this.chkSaveProjectSuccessOnly.TabIndex = 67;
            this.chkSaveProjectSuccessOnly.Text = "Only, if it was successful";
            this.chkSaveProjectSuccessOnly.UseVisualStyleBackColor = true;
            this.chkSaveProjectSuccessOnly.CheckedChanged += new System.EventHandler(this.chkSaveProjectSuccessOnly_CheckedChanged);
            // 
            // chkSaveProjectAfterRun
            // 
            this.chkSaveProjectAfterRun.AutoSize = true;
            this.chkSaveProjectAfterRun.Location = new System.Drawing.Point(6, 108);
            this.chkSaveProjectAfterRun.Name = "chkSaveProjectAfterRun";
            this.chkSaveProjectAfterRun.Size = new System.Drawing.Size(194, 17);
            this.chkSaveProjectAfterRun.TabIndex = 66;
            this.chkSaveProjectAfterRun.Text = "Save project settings after each run";
            this.chkSaveProjectAfterRun.UseVisualStyleBackColor = true;
            this.chkSaveProjectAfterRun.CheckedChanged += new System.EventHandler(this.chkSaveProjectAfterRun_CheckedChanged);
            // 
            // txtLogTextSuccess
            // 
            this.txtLogTextSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogTextSuccess.Enabled = false;
            this.txtLogTextSuccess.Location = new System.Drawing.Point(89, 250);
            this.txtLogTextSuccess.Multiline = true;
            this.txtLogTextSuccess.Name = "txtLogTextSuccess";
            this.txtLogTextSuccess.Size = new System.Drawing.Size(209, 46);
            this.txtLogTextSuccess.TabIndex = 77;
            this.txtLogTextSuccess.TextChanged += new System.EventHandler(this.txtLogTextSuccess_TextChanged);
            // 
            // lblLogTextSuccess
            // 
            this.lblLogTextSuccess.AutoSize = true;
            this.lblLogTextSuccess.Enabled = false;
            this.lblLogTextSuccess.Location = new System.Drawing.Point(22, 253);
            this.lblLogTextSuccess.Name = "lblLogTextSuccess";
            this.lblLogTextSuccess.Size = new System.Drawing.Size(31, 13);
            this.lblLogTextSuccess.TabIndex = 76;
            this.lblLogTextSuccess.Text = "Text:";
            // 
            // btnBrowseLogfileTextSuccess
            // 
            this.btnBrowseLogfileTextSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLogfileTextSuccess.Enabled = false;
            this.btnBrowseLogfileTextSuccess.Location = new System.Drawing.Point(268, 224);
            this.btnBrowseLogfileTextSuccess.Name = "btnBrowseLogfileTextSuccess";
            this.btnBrowseLogfileTextSuccess.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseLogfileTextSuccess.TabIndex = 75;
            this.btnBrowseLogfileTextSuccess.Text = "...";
            this.btnBrowseLogfileTextSuccess.UseVisualStyleBackColor = true;
            this.btnBrowseLogfileTextSuccess.Click += new System.EventHandler(this.btnBrowseLogfileTextSuccess_Click);
            // 
            // txtLogfileTextSuccess
            // 
            this.txtLogfileTextSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogfileTextSuccess.Enabled = false;
            this.txtLogfileTextSuccess.Location = new System.Drawing.Point(89, 224);
            this.txtLogfileTextSuccess.Name = "txtLogfileTextSuccess";
            this.txtLogfileTextSuccess.Size = new System.Drawing.Size(173, 20);
            this.txtLogfileTextSuccess.TabIndex = 74;
            this.txtLogfileTextSuccess.TextChanged += new System.EventHandler(this.txtLogfileTextSuccess_TextChanged);
            // 
            // lblLogfileTextSuccess
            // 
            this.lblLogfileTextSuccess.AutoSize = true;
            this.lblLogfileTextSuccess.Enabled = false;
            this.lblLogfileTextSuccess.Location = new System.Drawing.Point(22, 227);
            this.lblLogfileTextSuccess.Name = "lblLogfileTextSuccess";
            this.lblLogfileTextSuccess.Size = new System.Drawing.Size(55, 13);
            this.lblLogfileTextSuccess.TabIndex = 73;
            this.lblLogfileTextSuccess.Text = "File name:";
            // 
            // chkLogTextSuccess
            // 
            this.chkLogTextSuccess.AutoSize = true;
            this.chkLogTextSuccess.Location = new System.Drawing.Point(6, 201);
            this.chkLogTextSuccess.Name = "chkLogTextSuccess";
            this.chkLogTextSuccess.Size = new System.Drawing.Size(202, 17);
            this.chkLogTextSuccess.TabIndex = 72;
            this.chkLogTextSuccess.Text = "Log text to file if a run was successful";
            this.chkLogTextSuccess.UseVisualStyleBackColor = true;
            this.chkLogTextSuccess.CheckedChanged += new System.EventHandler(this.chkLogTextSuccess_CheckedChanged);
            // 
            // lblLogTextFailed
            // 
            this.lblLogTextFailed.AutoSize = true;
            this.lblLogTextFailed.Enabled = false;
            this.lblLogTextFailed.Location = new System.Drawing.Point(22, 352);
            this.lblLogTextFailed.Name = "lblLogTextFailed";
            this.lblLogTextFailed.Size = new System.Drawing.Size(31, 13);
            this.lblLogTextFailed.TabIndex = 83;
            this.lblLogTextFailed.Text = "Text:";
            // 
            // txtLogTextFailed
            // 
            this.txtLogTextFailed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogTextFailed.Enabled = false;
            this.txtLogTextFailed.Location = new System.Drawing.Point(89, 349);
            this.txtLogTextFailed.Multiline = true;
            this.txtLogTextFailed.Name = "txtLogTextFailed";
            this.txtLogTextFailed.Size = new System.Drawing.Size(209, 46);
            this.txtLogTextFailed.TabIndex = 82;
            this.txtLogTextFailed.TextChanged += new System.EventHandler(this.txtLogTextFailed_TextChanged);
            // 
            // btnBrowseLogfileTextFailed
            // 
            this.btnBrowseLogfileTextFailed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLogfileTextFailed.Enabled = false;
            this.btnBrowseLogfileTextFailed.Location = new System.Drawing.Point(268, 323);
            this.btnBrowseLogfileTextFailed.Name = "btnBrowseLogfileTextFailed";
            this.btnBrowseLogfileTextFailed.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseLogfileTextFailed.TabIndex = 81;
            this.btnBrowseLogfileTextFailed.Text = "...";
            this.btnBrowseLogfileTextFailed.UseVisualStyleBackColor = true;
            this.btnBrowseLogfileTextFailed.Click += new System.EventHandler(this.btnBrowseLogfileTextFailed_Click);
            // 
            // txtLogfileTextFailed
            // 
            this.txtLogfileTextFailed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogfileTextFailed.Enabled = false;
            this.txtLogfileTextFailed.Location = new System.Drawing.Point(89, 324);
            this.txtLogfileTextFailed.Name = "txtLogfileTextFailed";
            this.txtLogfileTextFailed.Size = new System.Drawing.Size(173, 20);
            this.txtLogfileTextFailed.TabIndex = 80;
            this.txtLogfileTextFailed.TextChanged += new System.EventHandler(this.txtLogfileTextFailed_TextChanged);
            // 
            // lblLogfileTextFailed
            // 
            this.lblLogfileTextFailed.AutoSize = true;
            this.lblLogfileTextFailed.Enabled = false;
            this.lblLogfileTextFailed.Location = new System.Drawing.Point(22, 327);
            this.lblLogfileTextFailed.Name = "lblLogfileTextFailed";
            this.lblLogfileTextFailed.Size = new System.Drawing.Size(55, 13);
            this.lblLogfileTextFailed.TabIndex = 79;
            this.lblLogfileTextFailed.Text = "File name:";
            // 
            // chkLogTextFailed
            // 
            this.chkLogTextFailed.AutoSize = true;
            this.chkLogTextFailed.Location = new System.Drawing.Point(6, 302);
            this.chkLogTextFailed.Name = "chkLogTextFailed";
            this.chkLogTextFailed.Size = new System.Drawing.Size(175, 17);
            this.chkLogTextFailed.TabIndex = 78;
            this.chkLogTextFailed.Text = "Log text to file if a run has failed";
            this.chkLogTextFailed.UseVisualStyleBackColor = true;
            this.chkLogTextFailed.CheckedChanged += new System.EventHandler(this.chkLogTextFailed_CheckedChanged);
            // 
            // chkCommandLineVariables
            // 
            this.chkCommandLineVariables.AutoSize = true;
            this.chkCommandLineVariables.Location = new System.Drawing.Point(6, 401);
            this.chkCommandLineVariables.Name = "chkCommandLineVariables";
            this.chkCommandLineVariables.Size = new System.Drawing.Size(225, 17);
            this.chkCommandLineVariables.TabIndex = 84;
            this.chkCommandLineVariables.Text = "Allow Variable input through command line";
            this.chkCommandLineVariables.UseVisualStyleBackColor = true;
            this.chkCommandLineVariables.CheckedChanged += new System.EventHandler(this.chkCommandLineVariables_CheckedChanged);
            // 
            // SettingsProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkCommandLineVariables);
            this.Controls.Add(this.lblLogTextFailed);
            this.Controls.Add(this.txtLogTextFailed);
            this.Controls.Add(this.btnBrowseLogfileTextFailed);
            this.Controls.Add(this.txtLogfileTextFailed);
            this.Controls.Add(this.lblLogfileTextFailed);
            this.Controls.Add(this.chkLogTextFailed);
            this.Controls.Add(this.txtLogTextSuccess);
            this.Controls.Add(this.lblLogTextSuccess);
            this.Controls.Add(this.btnBrowseLogfileTextSuccess);
            this.Controls.Add(this.txtLogfileTextSuccess);
            this.Controls.Add(this.lblLogfileTextSuccess);
            this.Controls.Add(this.chkLogTextSuccess);
            this.Controls.Add(this.lblLogfileName);
            this.Controls.Add(this.btnBrowseLogfile);
            this.Controls.Add(this.tbLogfile);
            this.Controls.Add(this.chkLogConsoleOutput);
            this.Controls.Add(this.chkSaveProjectSuccessOnly);
            this.Controls.Add(this.chkSaveProjectAfterRun);
            this.Controls.Add(this.tbFailureDisplay);
            this.Controls.Add(this.tbSuccessDisplay);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboFillByte);
            this.Controls.Add(this.label1);
            this.Name = "SettingsProject";
            this.Size = new System.Drawing.Size(301, 369);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comboFillByte, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.tbSuccessDisplay, 0);
            this.Controls.SetChildIndex(this.tbFailureDisplay, 0);
            this.Controls.SetChildIndex(this.chkSaveProjectAfterRun, 0);
            this.Controls.SetChildIndex(this.chkSaveProjectSuccessOnly, 0);
            this.Controls.SetChildIndex(this.chkLogConsoleOutput, 0);
            this.Controls.SetChildIndex(this.tbLogfile, 0);
            this.Controls.SetChildIndex(this.btnBrowseLogfile, 0);
            this.Controls.SetChildIndex(this.lblLogfileName, 0);
            this.Controls.SetChildIndex(this.chkLogTextSuccess, 0);
            this.Controls.SetChildIndex(this.lblLogfileTextSuccess, 0);
            this.Controls.SetChildIndex(this.txtLogfileTextSuccess, 0);
            this.Controls.SetChildIndex(this.btnBrowseLogfileTextSuccess, 0);
            this.Controls.SetChildIndex(this.lblLogTextSuccess, 0);
            this.Controls.SetChildIndex(this.txtLogTextSuccess, 0);
            this.Controls.SetChildIndex(this.chkLogTextFailed, 0);
            this.Controls.SetChildIndex(this.lblLogfileTextFailed, 0);
            this.Controls.SetChildIndex(this.txtLogfileTextFailed, 0);
            this.Controls.SetChildIndex(this.btnBrowseLogfileTextFailed, 0);
            this.Controls.SetChildIndex(this.txtLogTextFailed, 0);
            this.Controls.SetChildIndex(this.lblLogTextFailed, 0);
            this.Controls.SetChildIndex(this.chkCommandLineVariables, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboFillByte;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFailureDisplay;
        private System.Windows.Forms.TextBox tbSuccessDisplay;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblLogfileName;
        private System.Windows.Forms.Button btnBrowseLogfile;
        private System.Windows.Forms.TextBox tbLogfile;
        private System.Windows.Forms.CheckBox chkLogConsoleOutput;
        private System.Windows.Forms.CheckBox chkSaveProjectSuccessOnly;
        private System.Windows.Forms.CheckBox chkSaveProjectAfterRun;
        private System.Windows.Forms.TextBox txtLogTextSuccess;
        private System.Windows.Forms.Label lblLogTextSuccess;
        private System.Windows.Forms.Button btnBrowseLogfileTextSuccess;
        private System.Windows.Forms.TextBox txtLogfileTextSuccess;
        private System.Windows.Forms.Label lblLogfileTextSuccess;
        private System.Windows.Forms.CheckBox chkLogTextSuccess;
        private System.Windows.Forms.Label lblLogTextFailed;
        private System.Windows.Forms.TextBox txtLogTextFailed;
        private System.Windows.Forms.Button btnBrowseLogfileTextFailed;
        private System.Windows.Forms.TextBox txtLogfileTextFailed;
        private System.Windows.Forms.Label lblLogfileTextFailed;
        private System.Windows.Forms.CheckBox chkLogTextFailed;
        private System.Windows.Forms.CheckBox chkCommandLineVariables;
    }
}
