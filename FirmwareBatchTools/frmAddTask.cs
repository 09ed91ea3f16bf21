/*
 * Dialog that lets the user choose the type of a new task by its display name and maps the list
 * position back to the enum. The caller reads selection after the dialog closes. Cancel, and OK
 * with no row picked, both leave it Invalid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Asks for the type of a new task. selection stays Invalid unless a type is picked with OK.
	/// </summary>
	public class frmAddTask : Form
	{
		// ####################
		// #####  fields  #####
		// ####################
		
		public Task.TaskTypes selection = Task.TaskTypes.Invalid;
		
		private System.ComponentModel.IContainer components = null;
		private ListBox      lstTaskTypes;
		private Button       btnOK;
		private Button       btnCancel;
		
		
		// ####################
		// #####  public  #####  constructor
		// ####################
		
		public frmAddTask()
		{
			InitializeComponent();
			
			// Slot 0 (Invalid) is never offered, so list index i is task type i + 1.
			for (int i = 1; i < Task.TaskTypesDisplay.Length; i++)
				lstTaskTypes.Items.Add(Task.TaskTypesDisplay[i]);
		}
		
		
		// ####################
		// #####  events  #####
		// ####################
		
		void btnOK_Click(object sender, EventArgs e)
		{
			// With no row selected, SelectedIndex is -1.
			if (lstTaskTypes.SelectedIndex >= 0)
				selection = (Task.TaskTypes)(lstTaskTypes.SelectedIndex + 1);
			// ShowDialog reports Cancel for a plain Close, so callers go by selection rather than
			// the dialog result.
			Close();
		}
		
		void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		
		// ####################
		// #####  designer  ###
		// ####################
		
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
			this.lstTaskTypes = new ListBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			
			// lstTaskTypes
			this.lstTaskTypes.Location = new Point(12, 12);
			this.lstTaskTypes.Name = "lstTaskTypes";
			this.lstTaskTypes.Size = new Size(200, 134);
			this.lstTaskTypes.TabIndex = 0;
			
			// btnOK
			this.btnOK.Location = new Point(56, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			
			// btnCancel
			this.btnCancel.Location = new Point(137, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			
			// frmAddTask
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(224, 187);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstTaskTypes);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddTask";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add task";
			this.ResumeLayout(false);
		}
	}
}
