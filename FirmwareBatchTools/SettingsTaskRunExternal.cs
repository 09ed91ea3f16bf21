/*
 * Edits a TaskRunExternal: the executable path, its parameters, and two optional checks on the
 * program's output, one text that marks success and one that marks failure, plus a choice of which
 * check wins when both apply. Loading and storing follow the base page's pattern: load copies the
 * task into the controls and keeps a typed reference, and store writes back through that reference
 * and returns the task's StoreSettings result. The two check-box handlers decide which pattern
 * boxes and priority options are enabled. Changes to the executable, the parameters and the two
 * check boxes mark the page dirty; the pattern boxes and priority options have no change handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
    //*****************************************************************************************
    //*****************************************************************************************
    public class SettingsTaskRunExternal : SettingsBasePage
    {
        /// <summary>
        /// Null until a successful load, and StoreSpecificSettings does nothing while it is null.
        /// </summary>
        private TaskRunExternal taskRunExternal = null;

        private Label label1;
        private Button btnBrowseFileName;
        private TextBox txtFileName;
        private Label label2;
        private TextBox txtParameters;
        private CheckBox chkCompareOutputForSuccess;
        private TextBox txtCompareOutputForSuccess;
        /// <summary>
        /// Both priority options sit directly on the page, so together they form one exclusive
        /// radio group.
        /// </summary>
        private RadioButton optSuccessHasPriority;
        private RadioButton optFailureHasPriority;
        private TextBox txtCompareOutputForFailure;
        private CheckBox chkCompareOutputForFailure;

        //*********************************************************************************
        // Constructor
        //*********************************************************************************
        public SettingsTaskRunExternal()
        {
            // At start both check boxes are clear, and the designer disables the pattern boxes and
            // priority options to match.
            InitializeComponent();
        }

        //*********************************************************************************
        // LoadSpecificSettings
        //*********************************************************************************
        protected override Boolean LoadSpecificSettings()
        {
            // With no task the page reports failure and taskRunExternal keeps any earlier value.
            if (task != null)
            {
                // The cast assumes the base page was given a TaskRunExternal; any other task type
                // throws here.
                taskRunExternal = (TaskRunExternal)task;
                txtFileName.Text = taskRunExternal.Executable;
                txtParameters.Text = taskRunExternal.Parameters;
                // Setting the check boxes raises their CheckedChanged handlers, which enable the
                // pattern boxes and priority options to match the loaded flags.
                chkCompareOutputForSuccess.Checked = taskRunExternal.CompareOutputForSuccess;
                // Example with both flags true: the success handler runs first, sees failure still
                // clear and disables the priority options, and then the failure handler sees
                // success checked and enables them.
                chkCompareOutputForFailure.Checked = taskRunExternal.CompareOutputForFailure;
                // Both priority flags are applied; if both are false the designer default on the
                // success option may be cleared and neither stays checked.
                optSuccessHasPriority.Checked = taskRunExternal.SuccessHasPriority;
                // Checking one option of the group clears the other, so this later assignment wins
                // if both flags are true.
                optFailureHasPriority.Checked = taskRunExternal.FailureHasPriority;
                // The pattern text is loaded even when its check box is off, so it is kept and
                // stored again unchanged.
                txtCompareOutputForSuccess.Text = taskRunExternal.SCompareOutputForSuccess;
                txtCompareOutputForFailure.Text = taskRunExternal.SCompareOutputForFailure;
                // True tells the base page that every control now shows the task's values.
                return true;
            }
            else
                return false;
        }

        //*********************************************************************************
        // StoreSpecificSettings
        //*********************************************************************************
        protected override Boolean StoreSpecificSettings()
        {
            // taskRunExternal is set only by a successful load, so storing before loading returns
            // false.
            if (taskRunExternal != null)
            {
                // The path and parameters are stored as typed, with no check that the file exists.
                taskRunExternal.Executable = txtFileName.Text;
                taskRunExternal.Parameters = txtParameters.Text;

                // The enable flags come from the check boxes and are independent of whether any
                // pattern text was entered.
                taskRunExternal.CompareOutputForSuccess = chkCompareOutputForSuccess.Checked;
                taskRunExternal.CompareOutputForFailure = chkCompareOutputForFailure.Checked;
                // Both priority flags are written even when the options are disabled, so the last
                // choice is kept while only one comparison is on.
                taskRunExternal.SuccessHasPriority = optSuccessHasPriority.Checked;
                taskRunExternal.FailureHasPriority = optFailureHasPriority.Checked;
                // Pattern text is stored even when its comparison is off.
                taskRunExternal.SCompareOutputForSuccess = txtCompareOutputForSuccess.Text;
                taskRunExternal.SCompareOutputForFailure = txtCompareOutputForFailure.Text;

                // The result of the task's own StoreSettings is passed back to the base page.
                return taskRunExternal.StoreSettings();
            }
            else
                return false;
        }

        /// <summary>
        /// Browsing also lands here, since it assigns the text box.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// Only marks the page dirty; the parameters are not parsed here.
        /// </summary>
        private void txtParameters_TextChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }

        /// <summary>
        /// OpenFileDialog requires an existing file by default, which suits picking an executable.
        /// </summary>
        private void btnBrowseFileName_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                // On Cancel the current path is left unchanged.
                DialogResult result = fileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Assigning Text raises TextChanged, so the page is marked dirty.
                    txtFileName.Text = fileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// The priority options only matter when both success and failure comparisons are on, so
        /// they are enabled only in that case.
        /// </summary>
        private void chkCompareOutputForSuccess_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the page dirty on both checking and clearing the box.
            settingsChanged = true;
            if (chkCompareOutputForSuccess.Checked)
            {
                txtCompareOutputForSuccess.Enabled = true;

                // The other check box is read here too, because this handler runs alone when only
                // this box changes.
                if (chkCompareOutputForFailure.Checked)
                {
                    optSuccessHasPriority.Enabled = true;
                    optFailureHasPriority.Enabled = true;
                }
                else
                {
                    optSuccessHasPriority.Enabled = false;
                    optFailureHasPriority.Enabled = false;
                }
            }
            else
            {
                // Turning off either comparison disables both priority options, whatever the other
                // box shows.
                txtCompareOutputForSuccess.Enabled = false;
                optSuccessHasPriority.Enabled = false;
                optFailureHasPriority.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of the success handler; both must apply the same rule or the priority options get
        /// out of step.
        /// </summary>
        private void chkCompareOutputForFailure_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the page dirty on both checking and clearing the box.
            settingsChanged = true;
            if (chkCompareOutputForFailure.Checked)
            {
                txtCompareOutputForFailure.Enabled = true;

                if (chkCompareOutputForSuccess.Checked)
                {
                    optSuccessHasPriority.Enabled = true;
                    optFailureHasPriority.Enabled = true;
                }
                else
                {
                    optSuccessHasPriority.Enabled = false;
                    optFailureHasPriority.Enabled = false;
                }
            }
            else
            {
                // Disabling leaves the options' checked state as it was, so the earlier priority
                // choice is stored and shown again later.
                txtCompareOutputForFailure.Enabled = false;
                optSuccessHasPriority.Enabled = false;
                optFailureHasPriority.Enabled = false;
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
            // Managed resources are released only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class then disposes the child controls.
            base.Dispose(disposing);
        }

        //*********************************************************************************
        //*********************************************************************************
        //*********************************************************************************
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowseFileName = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtParameters = new System.Windows.Forms.TextBox();
            this.chkCompareOutputForSuccess = new System.Windows.Forms.CheckBox();
            this.txtCompareOutputForSuccess = new System.Windows.Forms.TextBox();
            this.optSuccessHasPriority = new System.Windows.Forms.RadioButton();
            this.optFailureHasPriority = new System.Windows.Forms.RadioButton();
            this.txtCompareOutputForFailure = new System.Windows.Forms.TextBox();
            this.chkCompareOutputForFailure = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Executable:";
            // 
            // btnBrowseFileName
            // 
            this.btnBrowseFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFileName.Location = new System.Drawing.Point(336, 29);
            this.btnBrowseFileName.Name = "btnBrowseFileName";
            this.btnBrowseFileName.Size = new System.Drawing.Size(30, 20);
            this.btnBrowseFileName.TabIndex = 29;
            this.btnBrowseFileName.Text = "...";
            this.btnBrowseFileName.UseVisualStyleBackColor = true;
            this.btnBrowseFileName.Click += new System.EventHandler(this.btnBrowseFileName_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(89, 29);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(241, 20);
            this.txtFileName.TabIndex = 28;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Parameters:";
            // 
            // txtParameters
            // 
            this.txtParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParameters.Location = new System.Drawing.Point(89, 55);
            this.txtParameters.Name = "txtParameters";
            this.txtParameters.Size = new System.Drawing.Size(277, 20);
            this.txtParameters.TabIndex = 31;
            this.txtParameters.TextChanged += new System.EventHandler(this.txtParameters_TextChanged);
            // 
            // chkCompareOutputForSuccess
            // 
            this.chkCompareOutputForSuccess.AutoSize = true;
            this.chkCompareOutputForSuccess.Location = new System.Drawing.Point(6, 81);
            this.chkCompareOutputForSuccess.Name = "chkCompareOutputForSuccess";
            this.chkCompareOutputForSuccess.Size = new System.Drawing.Size(274, 17);
            this.chkCompareOutputForSuccess.TabIndex = 32;
            this.chkCompareOutputForSuccess.Text = "The task was successful, if program output contains:";
            this.chkCompareOutputForSuccess.UseVisualStyleBackColor = true;
            this.chkCompareOutputForSuccess.CheckedChanged += new System.EventHandler(this.chkCompareOutputForSuccess_CheckedChanged);
            // 
            // txtCompareOutputForSuccess
            // 
            this.txtCompareOutputForSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompareOutputForSuccess.Enabled = false;
            this.txtCompareOutputForSuccess.Location = new System.Drawing.Point(25, 104);
            this.txtCompareOutputForSuccess.Multiline = true;
            this.txtCompareOutputForSuccess.Name = "txtCompareOutputForSuccess";
            this.txtCompareOutputForSuccess.Size = new System.Drawing.Size(341, 58);
            this.txtCompareOutputForSuccess.TabIndex = 33;
            // 
            // optSuccessHasPriority
            // 
            this.optSuccessHasPriority.AutoSize = true;
            this.optSuccessHasPriority.Checked = true;
            this.optSuccessHasPriority.Enabled = false;
            this.optSuccessHasPriority.Location = new System.Drawing.Point(25, 168);
            this.optSuccessHasPriority.Name = "optSuccessHasPriority";
            this.optSuccessHasPriority.Size = new System.Drawing.Size(124, 17);
            this.optSuccessHasPriority.TabIndex = 34;
            this.optSuccessHasPriority.TabStop = true;
            this.optSuccessHasPriority.Text = "This has high priority.";
            this.optSuccessHasPriority.UseVisualStyleBackColor = true;
            // 
            // optFailureHasPriority
            // 
            this.optFailureHasPriority.AutoSize = true;
            this.optFailureHasPriority.Enabled = false;
            this.optFailureHasPriority.Location = new System.Drawing.Point(25, 287);
            this.optFailureHasPriority.Name = "optFailureHasPriority";
            this.optFailureHasPriority.Size = new System.Drawing.Size(124, 17);
            this.optFailureHasPriority.TabIndex = 37;
            this.optFailureHasPriority.Text = "This has high priority.";
            this.optFailureHasPriority.UseVisualStyleBackColor = true;
            // 
            // txtCompareOutputForFailure
            // 
            this.txtCompareOutputForFailure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompareOutputForFailure.Enabled = false;
            this.txtCompareOutputForFailure.Location = new System.Drawing.Point(25, 223);
            this.txtCompareOutputForFailure.Multiline = true;
            this.txtCompareOutputForFailure.Name = "txtCompareOutputForFailure";
            this.txtCompareOutputForFailure.Size = new System.Drawing.Size(341, 58);
            this.txtCompareOutputForFailure.TabIndex = 36;
            // 
            // chkCompareOutputForFailure
            // 
            this.chkCompareOutputForFailure.AutoSize = true;
            this.chkCompareOutputForFailure.Location = new System.Drawing.Point(6, 200);
            this.chkCompareOutputForFailure.Name = "chkCompareOutputForFailure";
            this.chkCompareOutputForFailure.Size = new System.Drawing.Size(227, 17);
            this.chkCompareOutputForFailure.TabIndex = 35;
            this.chkCompareOutputForFailure.Text = "The task failed, if program output contains:";
            this.chkCompareOutputForFailure.UseVisualStyleBackColor = true;
            this.chkCompareOutputForFailure.CheckedChanged += new System.EventHandler(this.chkCompareOutputForFailure_CheckedChanged);
            // 
            // SettingsTaskRunExternal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optFailureHasPriority);
            this.Controls.Add(this.txtCompareOutputForFailure);
            this.Controls.Add(this.chkCompareOutputForFailure);
            this.Controls.Add(this.optSuccessHasPriority);
            this.Controls.Add(this.txtCompareOutputForSuccess);
            this.Controls.Add(this.chkCompareOutputForSuccess);
            this.Controls.Add(this.txtParameters);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBrowseFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label1);
            this.Name = "SettingsTaskRunExternal";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.txtFileName, 0);
            this.Controls.SetChildIndex(this.btnBrowseFileName, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.txtParameters, 0);
            this.Controls.SetChildIndex(this.chkCompareOutputForSuccess, 0);
            this.Controls.SetChildIndex(this.txtCompareOutputForSuccess, 0);
            this.Controls.SetChildIndex(this.optSuccessHasPriority, 0);
            this.Controls.SetChildIndex(this.chkCompareOutputForFailure, 0);
            this.Controls.SetChildIndex(this.txtCompareOutputForFailure, 0);
            this.Controls.SetChildIndex(this.optFailureHasPriority, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
