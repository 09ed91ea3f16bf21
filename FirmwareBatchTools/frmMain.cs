/*
 * Main window that works on the shared project in FirmwareBatchGui, counts runs and receives log
 * output as a LogTarget. Opening loads a project and saving writes it, asking for a name when it
 * is new; both reset the counters. Each Run click builds a new TaskManager, passes it the counters
 * and shows its result text in green or red. Log lines go both to the text box and to a buffer
 * that GetCurrentLogContent drains. Closing with unsaved changes offers to save and can be
 * cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	/// <summary>
	/// Main window: opens, saves and runs the project, and shows the log and the result of the
	/// last run.
	/// </summary>
	public class frmMain : Form, LogTarget
	{
		// ####################
		// #####  fields  #####
		// ####################
		
		/// <summary>
		/// Runs and successful runs since the project was loaded or saved by hand, handed to the
		/// tasks as RUN and SUCCESSRUNS.
		/// </summary>
		int                  run = 0;
		/// <summary>
		/// Counts only the runs for which ProcessTasks returned true.
		/// </summary>
		int                  successRuns = 0;
		/// <summary>
		/// Log lines written since the last GetCurrentLogContent call.
		/// </summary>
		string               logContent = "";
		/// <summary>
		/// Pairs of description and pattern: project files first, then all files.
		/// </summary>
		const string         ProjectFilter = "FirmwareBatchTools project (*.fwp)|*.fwp|All files (*.*)|*.*";
		
		private System.ComponentModel.IContainer components = null;
		private Button       btnOpen;
		private Button       btnSave;
		private Button       btnSettings;
		private Button       btnRun;
		private Label        lblResult;
		private RichTextBox  rtbLog;
		
		
		// ####################
		// #####  public  #####  constructor and methods
		// ####################
		
		public frmMain()
		{
			InitializeComponent();
		}
		
		public void WriteLogLine(string logDate, string logType, string logModule, string logText, bool highlight)
		{
			// Highlighted lines show in red; the rest keep the box's normal colour.
			AppendLogLine(logDate + "  " + logType + "  " + logModule + "  " + logText, highlight ? Color.Red : rtbLog.ForeColor);
		}
		
		public void WriteRawLine(string logText)
		{
			AppendLogLine(logText, rtbLog.ForeColor);
		}
		
		public string GetCurrentLogContent()
		{
			// Returns the buffer and empties it, so each call gets only the lines written since
			// the last call.
			string currentLogContent = logContent;
			logContent = "";
			return currentLogContent;
		}
		
		void AppendLogLine(string line, Color color)
		{
			// The buffer ends lines with "\r\n" while the text box gets "\n".
			logContent = logContent + line + "\r\n";
			// Moving the caret to the end with an empty selection makes the colour apply only to
			// the text appended next.
			rtbLog.SelectionStart = rtbLog.TextLength;
			rtbLog.SelectionLength = 0;
			rtbLog.SelectionColor = color;
			rtbLog.AppendText(line + "\n");
			// Resets the colour so the next text starts in the default.
			rtbLog.SelectionColor = rtbLog.ForeColor;
			rtbLog.ScrollToCaret();
		}
		
		/// <summary>
		/// Reading the title stores a missing one as default, which is no change of the user's.
		/// </summary>
		void UpdateTitle()
		{
			// The flag is saved before the title is read and restored after.
			bool unsavedChanges = FirmwareBatchGui.projectFile.UnsavedChanges;
			this.Text = "FirmwareBatchTools - " + FirmwareBatchGui.projectFile.ProjectTitle;
			FirmwareBatchGui.projectFile.UnsavedChanges = unsavedChanges;
		}
		
		/// <summary>
		/// Saves to the loaded file; a new project asks for a file name first. False when
		/// cancelled or failed.
		/// </summary>
		bool SaveProject()
		{
			// An empty FileName means the project was never loaded or saved.
			if (FirmwareBatchGui.projectFile.FileName.Length == 0)
			{
				using (SaveFileDialog saveDlg = new SaveFileDialog())
				{
					saveDlg.Filter = ProjectFilter;
					saveDlg.DefaultExt = "fwp";
					// Cancelling the dialog leaves FileName empty.
					if (saveDlg.ShowDialog(this) != DialogResult.OK)
						return false;
					// The name is kept even if the save below fails.
					FirmwareBatchGui.projectFile.FileName = saveDlg.FileName;
				}
			}
			
			if (!FirmwareBatchGui.projectFile.SaveSettings())
			{
				MessageBox.Show("Error while saving project file " + FirmwareBatchGui.projectFile.FileName);
				return false;
			}
			// The counters restart once the project is saved.
			run = 0;
			successRuns = 0;
			return true;
		}
		
		
		// ####################
		// #####  events  #####
		// ####################
		
		void frmMain_Load(object sender, EventArgs e)
		{
			UpdateTitle();
		}
		
		void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (FirmwareBatchGui.projectFile.UnsavedChanges)
			{
				DialogResult dr = MessageBox.Show("Save the changed project before closing?", "FirmwareBatchTools : Unsaved Changes", MessageBoxButtons.YesNoCancel);
				
				// Cancel, or Yes followed by a cancelled or failed save, keeps the window open; No
				// closes without saving.
				if ((dr == DialogResult.Cancel) || ((dr == DialogResult.Yes) && !SaveProject()))
					e.Cancel = true;
			}
		}
		
		void btnOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openDlg = new OpenFileDialog())
			{
				openDlg.Filter = ProjectFilter;
				if (openDlg.ShowDialog(this) != DialogResult.OK)
					return;
				
				// A file that can't be loaded leaves the old project in place.
				if (!FirmwareBatchGui.projectFile.LoadSettings(openDlg.FileName))
				{
					MessageBox.Show("Error while loading project file " + openDlg.FileName);
					return;
				}
			}
			// Reached only after a successful load.
			run = 0;
			successRuns = 0;
			UpdateTitle();
		}
		
		void btnSave_Click(object sender, EventArgs e)
		{
			SaveProject();
		}
		
		void btnSettings_Click(object sender, EventArgs e)
		{
			using (frmSettings settings = new frmSettings())
				settings.ShowDialog(this);
			// Refreshes the title, since the settings dialog may have changed it.
			UpdateTitle();
		}
		
		void btnRun_Click(object sender, EventArgs e)
		{
			// Incremented before the call, so the first run is passed as 1.
			run++;
			TaskManager taskManager = new TaskManager(FirmwareBatchGui.settingsRoot, FirmwareBatchGui.projectFile);
			// successRuns passed here is the count before this run.
			bool success = taskManager.ProcessTasks(FirmwareBatchGui.cmdArgs, run, successRuns);
			if (success)
				successRuns++;
			
			lblResult.Text = taskManager.DisplayResult;
			lblResult.BackColor = success ? Color.LightGreen : Color.LightCoral;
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
			this.btnOpen = new Button();
			this.btnSave = new Button();
			this.btnSettings = new Button();
			this.btnRun = new Button();
			this.lblResult = new Label();
			this.rtbLog = new RichTextBox();
			this.SuspendLayout();
			
			// btnOpen
			this.btnOpen.Location = new Point(12, 12);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new Size(75, 23);
			this.btnOpen.TabIndex = 0;
			this.btnOpen.Text = "Open...";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
			
			// btnSave
			this.btnSave.Location = new Point(93, 12);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			
			// btnSettings
			this.btnSettings.Location = new Point(174, 12);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new Size(75, 23);
			this.btnSettings.TabIndex = 2;
			this.btnSettings.Text = "Settings...";
			this.btnSettings.UseVisualStyleBackColor = true;
			this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
			
			// btnRun
			this.btnRun.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnRun.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnRun.Location = new Point(497, 12);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new Size(115, 60);
			this.btnRun.TabIndex = 3;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Click += new EventHandler(this.btnRun_Click);
			
			// lblResult
			this.lblResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblResult.BorderStyle = BorderStyle.FixedSingle;
			this.lblResult.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblResult.Location = new Point(12, 41);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new Size(479, 31);
			this.lblResult.TabIndex = 4;
			this.lblResult.TextAlign = ContentAlignment.MiddleCenter;
			
			// rtbLog
			this.rtbLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.rtbLog.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.rtbLog.Location = new Point(12, 78);
			this.rtbLog.Name = "rtbLog";
			this.rtbLog.ReadOnly = true;
			this.rtbLog.Size = new Size(600, 352);
			this.rtbLog.TabIndex = 5;
			this.rtbLog.Text = "";
			this.rtbLog.WordWrap = false;
			
			// frmMain
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(624, 442);
			this.Controls.Add(this.rtbLog);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.btnSettings);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnOpen);
			this.MinimumSize = new Size(640, 480);
			this.Name = "frmMain";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FirmwareBatchTools";
			this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);
		}
	}
}
