/*
 * Edits a task that defines a variable. Loading copies the task's alias, content and
 * calculate-expression flag into the controls, and storing copies them back before asking the task
 * to persist itself. Every control change sets settingsChanged. Double-clicking a predefined name
 * inserts it as a %NAME% token into the content box. StoreSpecificSettings only succeeds once
 * LoadSpecificSettings has received a non-null task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	///<summary>
	///Defines a local variable
	///</summary>
	public class SettingsTaskDefineVariable : SettingsBasePage
	{
		/// <summary>
		/// Null until a task loads; StoreSpecificSettings returns false while it stays null.
		/// </summary>
		private TaskDefineVariable taskDefineVariable = null;
		private Label label1;
		private TextBox txtAlias;
		private Label label2;
		private TextBox txtContent;
		private Label label3;
		private ListView lstPredefinedVariables;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private CheckBox cbCalculateExpression;
		private IContainer components = null;

		///<summary>
		///Creates a new instance of SettingsTaskDefineVariable
		///</summary>
		public SettingsTaskDefineVariable()
		{
			InitializeComponent();
		}
		///<summary>
		///Loads our specific settings
		///</summary>
		protected override bool LoadSpecificSettings()
		{
			if (task != null)
			{
				// A direct cast, so a task of any other type throws InvalidCastException here
				// instead of loading partially.
				taskDefineVariable = (TaskDefineVariable)task;

				// These assignments raise TextChanged and CheckedChanged, which set
				// settingsChanged, so loading itself marks the page as changed.
				txtAlias.Text = taskDefineVariable.Alias;
				txtContent.Text = taskDefineVariable.Content;
				 cbCalculateExpression.Checked = taskDefineVariable.CalculateExpression;

				return true;
			}
			return false;
		}

		///<summary>
		///Stores our specific settings
		///</summary>
		protected override bool StoreSpecificSettings()
		{
			if (taskDefineVariable != null)
			{
				// Copies the controls back before StoreSettings so the task persists what is
				// shown.
				taskDefineVariable.Alias = txtAlias.Text;
				taskDefineVariable.Content = txtContent.Text;
				taskDefineVariable.CalculateExpression = cbCalculateExpression.Checked;

				// The result is the task's own StoreSettings outcome, so a failure to persist
				// reaches the caller as false.
				return taskDefineVariable.StoreSettings();
			}
			return false;
		}


		private void txtAlias_TextChanged(object sender, EventArgs e)
		{
			settingsChanged = true;
		}

		private void txtContent_TextChanged(object sender, EventArgs e)
		{
			settingsChanged = true;
		}

		private void lstPredefinedVariables_DoubleClick(object sender, EventArgs e)
		{
			// With nothing selected the loop body never runs, and only the focus moves to the
			// content box.
			ListView.SelectedListViewItemCollection sc = lstPredefinedVariables.SelectedItems;
			// Each selected item is inserted at the caret in turn, so several selected items end
			// up in list order.
			foreach (ListViewItem item in sc)
			{
				// we need to add the selected item to the text
				int selectionEnd = txtContent.SelectionStart + txtContent.SelectionLength;
				// Replaces the current selection with the name wrapped in percent signs, e.g. with
				// "ab|cd" and the caret after "ab", inserting RUN gives "ab%RUN%cd".
				string beginning = txtContent.Text.Substring(0, txtContent.SelectionStart) + "%" + item.Text + "%";
				// selectionEnd was read before Text is replaced, so this keeps the text after the
				// old selection and drops the selected part.
				string rest = txtContent.Text.Substring(selectionEnd, txtContent.Text.Length - selectionEnd);

				txtContent.Text = beginning + rest;
				// Moves the caret to just after the inserted token, so the next insertion follows
				// it.
				txtContent.SelectionStart = beginning.Length;
				txtContent.SelectionLength = 0;
			}
			// Returns focus to the content box so typing continues at the caret set above.
			txtContent.Focus();
		}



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


		private void cbCalculateExpression_CheckedChanged(object sender, EventArgs e)
		{
			settingsChanged = true;
		}

		/// <summary>
		/// Fills the list with nine fixed entries; the double-click handler inserts the first
		/// column's text, so a new entry's name goes in its first element.
		/// </summary>
		private void InitializeComponent()
		{
			ListViewItem listViewItem1 = new ListViewItem(new string[] {
				"DAY",
				"Today (part of current date)"}, -1);
			ListViewItem listViewItem2 = new ListViewItem(new string[] {
				"MONTH",
				"This month (part of current date)"}, -1);
			ListViewItem listViewItem3 = new ListViewItem(new string[] {
				"YEAR",
				"This year (part of current date)"}, -1);
			ListViewItem listViewItem4 = new ListViewItem(new string[] {
				"HOUR",
				"Current hour (part of current date)"}, -1);
			ListViewItem listViewItem5 = new ListViewItem(new string[] {
				"MINUTE",
				"Current minute (part of current date)"}, -1);
			ListViewItem listViewItem6 = new ListViewItem(new string[] {
				"SECOND",
				"Current second (part of current date)"}, -1);
			ListViewItem listViewItem7 = new ListViewItem(new string[] {
				"RUN",
				"Current run number since project was loaded / manually saved"}, -1);
			ListViewItem listViewItem8 = new ListViewItem(new string[] {
				"SUCCESSRUNS",
				"Successful runs since project was loaded / manually saved"}, -1);
			ListViewItem listViewItem9 = new ListViewItem(new string[] {
				"TASKS",
				"Task Count of this project"}, -1);
			this.label1 = new Label();
			this.txtAlias = new TextBox();
			this.label2 = new Label();
			this.txtContent = new TextBox();
			this.label3 = new Label();
			this.lstPredefinedVariables = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.cbCalculateExpression = new CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(3, 32);
			this.label1.Name = "label1";
			this.label1.Size = new Size(108, 13);
			this.label1.TabIndex = 17;
			this.label1.Text = "Variable name (Alias):";
			// 
			// txtAlias
			// 
			this.txtAlias.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtAlias.Location = new Point(117, 29);
			this.txtAlias.Name = "txtAlias";
			this.txtAlias.Size = new Size(249, 20);
			this.txtAlias.TabIndex = 18;
			this.txtAlias.TextChanged += new EventHandler(this.txtAlias_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(3, 59);
			this.label2.Name = "label2";
			this.label2.Size = new Size(252, 13);
			this.label2.TabIndex = 19;
			this.label2.Text = "Variable contents (may also contain other variables):";
			// 
			// txtContent
			// 
			this.txtContent.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.txtContent.Location = new Point(6, 75);
			this.txtContent.Multiline = true;
			this.txtContent.Name = "txtContent";
			this.txtContent.ScrollBars = ScrollBars.Both;
			this.txtContent.Size = new Size(360, 97);
			this.txtContent.TabIndex = 20;
			this.txtContent.TextChanged += new EventHandler(this.txtContent_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(3, 203);
			this.label3.Name = "label3";
			this.label3.Size = new Size(240, 13);
			this.label3.TabIndex = 21;
			this.label3.Text = "Predefined System Variables (doubleclick to add):";
			// 
			// lstPredefinedVariables
			// 
			this.lstPredefinedVariables.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.lstPredefinedVariables.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.lstPredefinedVariables.FullRowSelect = true;
			listViewItem8.Tag = "";
			this.lstPredefinedVariables.Items.AddRange(new ListViewItem[] {
				listViewItem1,
				listViewItem2,
				listViewItem3,
				listViewItem4,
				listViewItem5,
				listViewItem6,
				listViewItem7,
				listViewItem8,
				listViewItem9});
			this.lstPredefinedVariables.Location = new Point(6, 219);
			this.lstPredefinedVariables.Name = "lstPredefinedVariables";
			this.lstPredefinedVariables.Size = new Size(360, 147);
			this.lstPredefinedVariables.TabIndex = 22;
			this.lstPredefinedVariables.UseCompatibleStateImageBehavior = false;
			this.lstPredefinedVariables.View = View.Details;
			this.lstPredefinedVariables.DoubleClick += new EventHandler(this.lstPredefinedVariables_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Variable (alias)";
			this.columnHeader1.Width = 101;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 236;
			// 
			// cbCalculateExpression
			// 
			this.cbCalculateExpression.AutoSize = true;
			this.cbCalculateExpression.Location = new Point(15, 178);
			this.cbCalculateExpression.Name = "cbCalculateExpression";
			this.cbCalculateExpression.Size = new Size(346, 17);
			this.cbCalculateExpression.TabIndex = 23;
			this.cbCalculateExpression.Text = "This is an integer calculation expression ( + , - , / , * , | , && , ^ , p , m )";
			this.cbCalculateExpression.UseVisualStyleBackColor = true;
			this.cbCalculateExpression.CheckedChanged += new EventHandler(this.cbCalculateExpression_CheckedChanged);
			// 
			// SettingsTaskDefineVariable
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.cbCalculateExpression);
			this.Controls.Add(this.lstPredefinedVariables);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtContent);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtAlias);
			this.Controls.Add(this.label1);
			this.Name = "SettingsTaskDefineVariable";
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.txtAlias, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.txtContent, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.lstPredefinedVariables, 0);
			this.Controls.SetChildIndex(this.cbCalculateExpression, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
