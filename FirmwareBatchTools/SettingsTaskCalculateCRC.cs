using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	///<summary>
	///Calculates a CRC checksum
	///</summary>
	public class SettingsTaskCalculateCRC : SettingsBasePage
	{
		/// <summary>
		/// Stays null until a non-null task is loaded, and StoreSpecificSettings returns false in
		/// that state.
		/// </summary>
		private TaskCalculateCRC taskCalculateCrc = null;
		private IContainer components = null;

		///<summary>
		///Creates a new instance of SettingsTaskCalculateCRC
		///</summary>
		public SettingsTaskCalculateCRC()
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
				// The cast throws if the page is given a task of another type.
				taskCalculateCrc = (TaskCalculateCRC)task;
				return true;
			}
			return false;
		}

		///<summary>
		///Stores our specific settings
		///</summary>
		protected override bool StoreSpecificSettings()
		{
			if (taskCalculateCrc != null)
			{
				// This page has no fields of its own, so storing only asks the task to persist its
				// current state.
				return taskCalculateCrc.StoreSettings();
			}
			return false;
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

		/// <summary>
		/// Creates the container so Dispose has something to release even with no controls.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
