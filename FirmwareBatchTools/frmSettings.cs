/*
 * Settings dialog: a tree shows a project node and one node per task from a TaskManager, and
 * selecting a node shows a matching settings page. Context menus add, insert, move and delete
 * tasks through taskManager, after which BuildTaskList rebuilds the whole tree. Only one page
 * exists at a time, kept in currentPage with its task and node. CloseCurrentPage asks whether to
 * apply or revert unsaved edits before a page is replaced or the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FirmwareBatchTools
{
	public class frmSettings : Form
	{
		// ####################
		// #####  fields  #####
		// ####################
		
		TaskManager          taskManager;
		SettingsBasePage     currentPage = null;
		Task                 currentTask = null;
		TreeNode             currentNode = null;
		/// <summary>
		/// Task nodes in task order, so a node's index here is its task's index in taskManager; the
		/// project node is not in this list.
		/// </summary>
		List<TreeNode>       taskNodeList = new List<TreeNode>();
		
		TreeNode             projectNode = new TreeNode("Project Settings");
		
		ContextMenu          rootCMenu = new ContextMenu();
		MenuItem             addTaskMenu = new MenuItem("Add task");
		ContextMenu          nodeCMenu = new ContextMenu();
		MenuItem             moveUpMenu = new MenuItem("Move up");
		MenuItem             moveDownMenu = new MenuItem("Move down");
		MenuItem             delTaskMenu = new MenuItem("Del task");
		MenuItem             insertTaskMenu = new MenuItem("Insert task");
		
		/// <summary>
		/// Index i holds the item for Task.TaskTypesDisplay[i], which GetContextmenuIndex maps back
		/// to the task type with that number.
		/// </summary>
		MenuItem[]           addTaskArray = new MenuItem[Task.TaskTypesDisplay.Length];
		MenuItem[]           insertTaskArray = new MenuItem[Task.TaskTypesDisplay.Length];

		private System.ComponentModel.IContainer components = null;
		private TreeView     taskList;
		private Label        lblSettingsHeadline;
		private Button       btnApplyPage;
		private Button       btnRevertPage;
		private Panel        pnlSettingsPage;
		private Label        lblUseRightClick;
		
		
		// ####################
		// #####  public  #####  constructor and methods
		// ####################

		// constructor of the settings from
		public frmSettings()
		{
			InitializeComponent();
			
			for (int i = 0; i < Task.TaskTypesDisplay.Length; i++)
			{
				MenuItem aItem = new MenuItem(Task.TaskTypesDisplay[i]);
				MenuItem iItem = new MenuItem(Task.TaskTypesDisplay[i]);
				
				addTaskArray[i] = aItem;
				insertTaskArray[i] = iItem;
				
				// Entry 0 gets an item but no handler and is never added to a menu, so it cannot
				// be chosen.
				if (i != 0)
				{
					aItem.Click += new EventHandler(AddItem_Click);
					iItem.Click += new EventHandler(InsertItem_Click);
					
					addTaskMenu.MenuItems.Add(aItem);
					insertTaskMenu.MenuItems.Add(iItem);
				}
			}
			
			// The root menu with Add task serves the empty tree area, the project node and the
			// hint label; task nodes get nodeCMenu in BuildTaskList.
			rootCMenu.MenuItems.Add(addTaskMenu);
			taskList.ContextMenu = rootCMenu;
			
			moveUpMenu.Click += new EventHandler(MoveUpMenu_Click);
			moveDownMenu.Click += new EventHandler(MoveDownMenu_Click);
			delTaskMenu.Click += new EventHandler(DelTaskMenu_Click);			
			nodeCMenu.MenuItems.Add(moveUpMenu);
			nodeCMenu.MenuItems.Add(moveDownMenu);
			nodeCMenu.MenuItems.Add(delTaskMenu);
			nodeCMenu.MenuItems.Add(insertTaskMenu);
			
			projectNode.ContextMenu = rootCMenu;
			
			lblUseRightClick.ContextMenu = rootCMenu;
			
			this.Width = 640;
			this.Height = 480;
		}
        
		void DelTaskMenu_Click(object sender, EventArgs e)
		{
			// IndexOf gives -1 for any node not in taskNodeList, such as the project node, so
			// nothing is deleted then.
			int index = taskNodeList.IndexOf(taskList.SelectedNode);
			if (index > -1)
			{
				// The page of the task to delete gives way to the project page first, so no edit
				// is stored into a task no longer in the list; Cancel keeps both.
				if (taskManager.GetTask(index) == currentTask)
				{
					// Setting SelectedNode raises AfterSelect, which runs CloseCurrentPage; if the
					// user cancels there, currentNode is not moved and the delete stops here.
					taskList.SelectedNode = projectNode;
					if (currentNode != projectNode)
						return;
				}
				taskManager.RemoveTask(index);
				BuildTaskList();
			}
		}
		
		void MoveUpMenu_Click(object sender, EventArgs e)
		{
			int index = taskNodeList.IndexOf(taskList.SelectedNode);
			if (index > 0)
			{
				taskManager.MoveTask(index, index - 1);
				BuildTaskList();
			}
		}
		
		void MoveDownMenu_Click(object sender, EventArgs e)
		{
			int index = taskNodeList.IndexOf(taskList.SelectedNode);
			// Both ends are checked: no task selected, or the last task selected, leaves the order
			// as it is.
			if ((index > -1) && (index < taskNodeList.Count - 1))
			{
				taskManager.MoveTask(index, index + 1);
				BuildTaskList();
			}
		}
        
		void InsertItem_Click(object sender, EventArgs e)
		{
			int index = GetContextmenuIndex((MenuItem)sender);
			if (index > -1)
			{
				// Passes the selected task's index; when no task node is selected it is -1 and
				// AddTask appends instead.
				AddTask((Task.TaskTypes)index, taskNodeList.IndexOf(taskList.SelectedNode));
			}
		}

		void AddItem_Click(object sender, EventArgs e)
		{
			int index = GetContextmenuIndex((MenuItem)sender);
			if (index > -1)
			{
				AddTask((Task.TaskTypes)index, - 1);
			}
		}
		
		/// <summary>
		/// Returns the clicked item's position in either array, which is its task type number, or
		/// -1. For example, the third item of a submenu is entry 3, since entry 0 is skipped.
		/// </summary>
		int GetContextmenuIndex(MenuItem clicked)
		{
			for (int i = 0; i < addTaskArray.Length; i++)
			{
				if ((clicked == addTaskArray[i]) || (clicked == insertTaskArray[i]))
				{
					return i;
				}
			}
			return -1;
		}
		
		void AddTask(Task.TaskTypes taskType, int index)
		{
			Task newTask = Task.GetNewTask(taskType);
			
			if (newTask != null)
			{
				newTask.Title = Task.TaskTypesDisplay[(int)taskType];
				
				if (index >= 0)
				{
					taskManager.AddTask(newTask, index);
				}
				else taskManager.AddTask(newTask);
				
				BuildTaskList();
			}
		}
		
		void BuildTaskList()
		{
			// Nodes are created anew on each rebuild, so a task page's currentNode matches no node
			// in the tree afterwards; only projectNode is reused.
			taskList.Nodes.Clear();
			taskNodeList.Clear();
			
			taskList.Nodes.Add(projectNode);
			
			List<Task> tasks = taskManager.TaskList;
			for (int i = 0; i < tasks.Count; i++)
			{
				Task tmpTask = tasks.ElementAt(i);
				
				TreeNode taskNode = new TreeNode(tmpTask.Title);
				taskNode.ContextMenu = nodeCMenu;

				this.taskList.Nodes.Add(taskNode);
				
				taskNodeList.Add(taskNode);
				
				string[] taskInfo = tmpTask.GetTaskInfoLines();
				foreach (string s in taskInfo)
				{
					TreeNode tn = new TreeNode(s);
					tn.ForeColor = Color.DarkGray;
					
					taskNode.Nodes.Add(tn);
				}
			}
		}
	
		

		// ####################
		// #####  events  #####
		// ####################

		void frmSettings_Load(object sender, EventArgs e)
		{
			// The task list is built when the form loads, from the settings root and project file
			// set up in Main.
			taskManager = new TaskManager(FirmwareBatchGui.settingsRoot, FirmwareBatchGui.projectFile);
			taskManager.CreateTasks();
			
			currentNode = projectNode;
			
			currentPage = new SettingsProject(); 
			currentTask = null;
			currentPage.LoadSettings(null, FirmwareBatchGui.projectFile);
			currentPage.Left = 0;
			currentPage.Top = 0;
			currentPage.Width = pnlSettingsPage.Width;
			currentPage.Height = pnlSettingsPage.Height;
			currentPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlSettingsPage.Controls.Add(currentPage);
			
			projectNode.ForeColor = Color.Blue;
			
			BuildTaskList();
		}
		
		void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!CloseCurrentPage())
				e.Cancel = true;
		}
        
		void btnAdd_Click(object sender, EventArgs e)
		{
			frmAddTask fas = new frmAddTask();
			fas.ShowDialog(this);
			
			if (fas.selection != Task.TaskTypes.Invalid)
			{
				AddTask(fas.selection, -1);
			}
		}
		
		void taskList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode tNode = taskList.SelectedNode;
			
			// Selecting the node whose page is shown does nothing; this also covers going back to
			// it after a cancelled close.
			if (tNode != currentNode)
			{
				SettingsBasePage newPage = null;
				Task selectedTask = null;
				string newTitle = "";
				
				if (tNode == projectNode)
				{
					newPage = new SettingsProject();
					newTitle = "Project Settings";
				}
				else
				{
					// A node's index in taskNodeList is its task's index in taskManager. Info
					// child nodes match nothing, so newPage stays null and the shown page is kept.
					for (int i = 0; i < taskNodeList.Count; i++)
					{
						if (tNode == taskNodeList.ElementAt(i))
						{
							selectedTask = taskManager.GetTask(i);
							
							if (selectedTask != null)
							{
								switch(selectedTask.TaskType)
								{
									case Task.TaskTypes.FileInput:
										newPage = new SettingsTaskFileInput();
										break;
										
									case Task.TaskTypes.FileOutput:
										newPage = new SettingsTaskFileOutput();
										break;
										
									case Task.TaskTypes.AddBlob:
										newPage = new SettingsTaskAddBlob();
										break;
										
									case Task.TaskTypes.SerialNumbering:
										newPage = new SettingsTaskSerialNumbering();
										break;
										
									case Task.TaskTypes.RunExternal:
										newPage = new SettingsTaskRunExternal();
										break;
										
									case Task.TaskTypes.DefineVariable:
										newPage = new SettingsTaskDefineVariable();
										break;
										
									case Task.TaskTypes.WriteVariable:
										newPage = new SettingsTaskWriteVariable();
										break;

									case Task.TaskTypes.CalculateCRC:
										newPage = new SettingsTaskCalculateCRC();
										break;
								}
								
								// The headline numbers tasks from 1; for example, the task at
								// index 2 shows as "(3) " followed by its type name.
								newTitle = "(" + (i + 1) + ") " + Task.TaskTypesDisplay[(int)selectedTask.TaskType];
								
								break;
							}
						}
					}
				}
				
				if (newPage != null)
				{
					// The old page is closed only once a new page exists. On Cancel the new page
					// is dropped and the old page stays, while the tree keeps the clicked node
					// selected.
					if (!CloseCurrentPage())
						return;
					
					currentNode = tNode;
					
					currentPage = newPage;
					currentTask = selectedTask;
					currentPage.LoadSettings(selectedTask, FirmwareBatchGui.projectFile);
					currentPage.Left = 0;
					currentPage.Top = 0;
					currentPage.Width = pnlSettingsPage.Width;
					currentPage.Height = pnlSettingsPage.Height;
					currentPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					pnlSettingsPage.Controls.Add(currentPage);
					
					lblSettingsHeadline.Text = newTitle;
				}
			}
		}
		
		void btnApplyPage_Click(object sender, EventArgs e)
		{
			// Nothing is stored for an unchanged page; after storing, the tree is rebuilt so that
			// new titles and info lines show.
			if (currentPage.SettingsChanged)
			{
				currentPage.StoreSettings();
				BuildTaskList();
			}
		}
		
		void btnRevertPage_Click(object sender, EventArgs e)
		{
			// Reloading from the same task or project undoes the edits and clears the changed
			// flag.
			if (currentPage.SettingsChanged)
				currentPage.LoadSettings(currentTask, FirmwareBatchGui.projectFile);
		}
		
		/// <summary>
		/// Selects the node on any mouse button, so that a right click sets the node the
		/// context-menu actions read from SelectedNode.
		/// </summary>
		void taskList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			((TreeView)sender).SelectedNode = e.Node;
		}
		
		/// <summary>
		/// Returns false only when the user cancels. Otherwise the page is applied or reverted,
		/// removed from the panel and disposed, leaving currentPage null until the caller sets a
		/// new one.
		/// </summary>
		private bool CloseCurrentPage()
		{
			if (currentPage != null)
			{
				if (currentPage.SettingsChanged)
				{
					DialogResult dr = MessageBox.Show("Apply the changed settings to this page before continuing?", "FirmwareBatchTools : Changed Settings", MessageBoxButtons.YesNoCancel);
					
					if (dr == DialogResult.Cancel)
						return false;
					else if (dr == DialogResult.Yes)
						btnApplyPage_Click(null, null);
					else
						btnRevertPage_Click(null, null);
				}
			}
			pnlSettingsPage.Controls.Remove(currentPage);
			if (currentPage != null)
				currentPage.Dispose();
			currentPage = null;
			
			return true;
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
			this.taskList = new TreeView();
			this.lblSettingsHeadline = new Label();
			this.btnApplyPage = new Button();
			this.btnRevertPage = new Button();
			this.pnlSettingsPage = new Panel();
			this.lblUseRightClick = new Label();
			this.SuspendLayout();
			
			// taskList
			this.taskList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.taskList.Location = new Point(12, 12);
			this.taskList.Name = "taskList";
			this.taskList.Size = new Size(240, 405);
			this.taskList.TabIndex = 6;
			this.taskList.AfterSelect += new TreeViewEventHandler(this.taskList_AfterSelect);
			this.taskList.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.taskList_NodeMouseClick);
			
			// lblSettingsHeadline
			this.lblSettingsHeadline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblSettingsHeadline.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblSettingsHeadline.Location = new Point(258, 12);
			this.lblSettingsHeadline.Name = "lblSettingsHeadline";
			this.lblSettingsHeadline.Size = new Size(362, 22);
			this.lblSettingsHeadline.TabIndex = 7;
			this.lblSettingsHeadline.Text = "Project Settings";
			
			// btnApplyPage
			this.btnApplyPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnApplyPage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnApplyPage.Location = new Point(496, 407);
			this.btnApplyPage.Name = "btnApplyPage";
			this.btnApplyPage.Size = new Size(55, 23);
			this.btnApplyPage.TabIndex = 8;
			this.btnApplyPage.Text = "Apply";
			this.btnApplyPage.UseVisualStyleBackColor = true;
			this.btnApplyPage.Click += new EventHandler(this.btnApplyPage_Click);
			
			// btnRevertPage
			this.btnRevertPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnRevertPage.Location = new Point(557, 407);
			this.btnRevertPage.Name = "btnRevertPage";
			this.btnRevertPage.Size = new Size(55, 23);
			this.btnRevertPage.TabIndex = 9;
			this.btnRevertPage.Text = "Revert";
			this.btnRevertPage.UseVisualStyleBackColor = true;
			this.btnRevertPage.Click += new EventHandler(this.btnRevertPage_Click);
			
			// pnlSettingsPage
			this.pnlSettingsPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlSettingsPage.AutoScroll = true;
			this.pnlSettingsPage.Location = new Point(255, 37);
			this.pnlSettingsPage.Name = "pnlSettingsPage";
			this.pnlSettingsPage.Size = new Size(369, 369);
			this.pnlSettingsPage.TabIndex = 10;
			
			// lblUseRightClick
			this.lblUseRightClick.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblUseRightClick.AutoSize = true;
			this.lblUseRightClick.Location = new Point(12, 420);
			this.lblUseRightClick.Name = "lblUseRightClick";
			this.lblUseRightClick.Size = new Size(224, 13);
			this.lblUseRightClick.TabIndex = 11;
			this.lblUseRightClick.Text = "(Use right click for add/insert/move/del tasks)";
			
			// frmSettings
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(624, 442);
			this.Controls.Add(this.lblUseRightClick);
			this.Controls.Add(this.pnlSettingsPage);
			this.Controls.Add(this.btnRevertPage);
			this.Controls.Add(this.btnApplyPage);
			this.Controls.Add(this.lblSettingsHeadline);
			this.Controls.Add(this.taskList);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(640, 480);
			this.Name = "frmSettings";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FirmwareBatchTools Settings";
			this.FormClosing += new FormClosingEventHandler(this.frmSettings_FormClosing);
			this.Load += new EventHandler(this.frmSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
