/*
 * Base for settings pages that edit either one task or, when no task is given, the project itself;
 * both kinds share the title box. LoadSettings and StoreSettings move the title, then call the
 * overridable LoadSpecificSettings or StoreSpecificSettings for the page's own fields. Both clear
 * the changed flag that edits to the title set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	public class SettingsBasePage : UserControl
	{
		private TextBox     tbTitle;
		
		protected Label     lblTitle;
		
		private IContainer  components = null;
		
		// ####################
		// #####  fields  #####
		// ####################
		
		protected Task        task;
		protected ProjectFile projectFile;
		protected bool        settingsChanged = false;
		
		
		public          SettingsBasePage()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Subclasses override these for their own fields; the base has nothing to load or store
		/// and returns false.
		/// </summary>
		protected virtual bool LoadSpecificSettings() { return false; }
		protected virtual bool StoreSpecificSettings() { return false; }
		
		
		// ####################
		// #####  public  #####
		// ####################
		
		public bool SettingsChanged { get { return settingsChanged; } }
		
		public virtual bool LoadSettings(Task t, ProjectFile p)
		{
			task = t;
			projectFile = p;
			
			if (task != null)
				tbTitle.Text = task.Title;
			else tbTitle.Text = projectFile.ProjectTitle;
			
			bool result = LoadSpecificSettings();
			// Cleared after loading, because filling tbTitle raises TextChanged, which would
			// otherwise mark a freshly loaded page as changed.
			settingsChanged = false;
			return result;
		}
		
		public virtual bool StoreSettings()
		{
			if (task != null)
				task.Title = tbTitle.Text;
			else projectFile.ProjectTitle = tbTitle.Text;
			
			bool result = StoreSpecificSettings();
			settingsChanged = false;
			return result;
		}

		
		// ####################
		// #####  event   #####
		// ####################
		
		void tbTitle_TextChanged(object sender, EventArgs e)
		{
			settingsChanged = true;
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
			this.tbTitle = new TextBox();
			this.lblTitle = new Label();
			this.SuspendLayout();
			
			// tbTitle
			this.tbTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbTitle.Location = new Point(89, 3);
			this.tbTitle.Name = "tbTitle";
			this.tbTitle.Size = new Size(207, 20);
			this.tbTitle.TabIndex = 16;
			this.tbTitle.TextChanged += new EventHandler(this.tbTitle_TextChanged);
			
			// lblTitle
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new Point(3, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(57, 13);
			this.lblTitle.TabIndex = 15;
			this.lblTitle.Text = "Task Title:";
			
			// SettingsBasePage
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.tbTitle);
			this.Controls.Add(this.lblTitle);
			this.Name = "SettingsBasePage";
			this.Size = new Size(369, 369);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
