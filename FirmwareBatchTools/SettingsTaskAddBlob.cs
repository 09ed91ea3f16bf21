/*
 * A settings page for a task that adds a blob of bytes at a start address. On load it copies the
 * task's address and bytes into a text box and a hex editor. On store it writes them back and then
 * calls the task's own StoreSettings. Load must succeed before store can do anything, because
 * store only uses the task that load cast and kept.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	///<summary>
	///Used to add binary blobs of byte data to the target on specific addresses
	///</summary>
	public class SettingsTaskAddBlob : SettingsBasePage
	{
		private TaskAddBlob taskAddBlob = null;
		private Label label1;
		private TextBox tbStartAddress;
		private HexEdit hexEdit1;
		private Label label2;
		private IContainer components = null;

		///<summary>
		///Creates a new instance of SettingsTaskAddBlob
		///</summary>
		public SettingsTaskAddBlob()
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
				// The cast throws InvalidCastException if the attached task is not a TaskAddBlob.
				taskAddBlob = (TaskAddBlob)task;
				tbStartAddress.Text = taskAddBlob.StartAddress;
				hexEdit1.Data = taskAddBlob.Data;
				return true;
			}
			// If no task is attached, the cached task stays null unless an earlier load set it.
			return false;
		}

		///<summary>
		///Stores our specific settings
		///</summary>
		protected override bool StoreSpecificSettings()
		{
			if (taskAddBlob != null)
			{
				// Copies the start address box and the hex editor back before the task stores them.
				taskAddBlob.StartAddress = tbStartAddress.Text;
				taskAddBlob.Data = hexEdit1.Data;
				return taskAddBlob.StoreSettings();
			}
			return false;
		}

		private void tbStartAddress_TextChanged(object sender, EventArgs e)
		{
			// Assigning Text during load also raises this event whenever the new text differs from
			// the old.
			settingsChanged = true;
		}

		private void hexEdit1_DataChanged(object sender, EventArgs e)
		{
			settingsChanged = true;
		}

		/// <summary>
		/// Dispose all resources
		/// </summary>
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
			this.label1 = new Label();
			this.tbStartAddress = new TextBox();
			this.hexEdit1 = new HexEdit();
			this.label2 = new Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(3, 32);
			this.label1.Name = "label1";
			this.label1.Size = new Size(340, 13);
			this.label1.TabIndex = 17;
			this.label1.Text = "Start Address:                                        (use 0x notation for hex values)";
			// 
			// tbStartAddress
			// 
			this.tbStartAddress.Location = new Point(89, 29);
			this.tbStartAddress.Name = "tbStartAddress";
			this.tbStartAddress.Size = new Size(100, 20);
			this.tbStartAddress.TabIndex = 18;
			this.tbStartAddress.Text = "0";
			this.tbStartAddress.TextChanged += new EventHandler(this.tbStartAddress_TextChanged);
			// 
			// hexEdit1
			// 
			this.hexEdit1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.hexEdit1.BackColor = SystemColors.Window;
			this.hexEdit1.BorderStyle = BorderStyle.FixedSingle;
			this.hexEdit1.Location = new Point(6, 73);
			this.hexEdit1.MinimumSize = new Size(400, 200);
			this.hexEdit1.Name = "hexEdit1";
			this.hexEdit1.Size = new Size(400, 293);
			this.hexEdit1.TabIndex = 19;
			this.hexEdit1.DataChanged += new EventHandler(this.hexEdit1_DataChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(3, 57);
			this.label2.Name = "label2";
			this.label2.Size = new Size(33, 13);
			this.label2.TabIndex = 20;
			this.label2.Text = "Data:";
			// 
			// SettingsTaskAddBlob
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.hexEdit1);
			this.Controls.Add(this.tbStartAddress);
			this.Controls.Add(this.label1);
			this.Name = "SettingsTaskAddBlob";
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.tbStartAddress, 0);
			this.Controls.SetChildIndex(this.hexEdit1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
