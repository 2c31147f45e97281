/*
 * Runs as a tray-resident window that shows the farm agent's known nodes and lets the user edit a
 * list of remote farm agent Ips. Main checks the referenced FarmAgentInterface version before it
 * creates the form. Whenever the agent singleton raises its change event, the node table is
 * redrawn on the UI thread. Ip edits act on copy objects that both lbIps and
 * localRemoteFarmAgentList hold. The persist buttons then hand that list to RemoteFarmAgentHandler
 * and rebuild the copies from it. Exit and session end both disconnect local PDBs, wait, and exit
 * the application.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using FarmAgentEngine;


namespace FarmAgent
{
	public class Overview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList nodeStateImages;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader colAddress;
		private System.Windows.Forms.ColumnHeader colPort;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ListView lvNodes;
		private System.Windows.Forms.Label lbKnownNodes;
		private System.Windows.Forms.ColumnHeader colHostname;
		private System.Windows.Forms.NotifyIcon trayIcon;
		private System.Windows.Forms.ContextMenu trayMenu;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.Button btnFarmName;
		private System.Windows.Forms.ColumnHeader colAlarmStatus;
		private System.Windows.Forms.ColumnHeader colLocal;
		/// <summary>
		/// Shared agent singleton; its NodeList feeds lvNodes and its connectedPDBsChanged event
		/// triggers each rebuild.
		/// </summary>
		private FarmAgentObjectHolder agent = FarmAgentObjectHolder.Instance;
		private System.Windows.Forms.CheckBox chkConnectToOtherFarm;
		private System.Windows.Forms.Label lblIpAddress;
		private System.Windows.Forms.TextBox txtIpAddress;
		private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.Label lblCurrentIps;
		private System.Windows.Forms.GroupBox grpRemoteFarmAgents;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.ListBox lbIps;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnUndoChanges;
		private System.Windows.Forms.ColumnHeader colId;
		private System.Windows.Forms.Button btnSaveUse;
		/// <summary>
		/// Working copy of the remote Ips; until it is persisted, only this list and lbIps see Add,
		/// Remove and Set.
		/// </summary>
		private ArrayList localRemoteFarmAgentList = new ArrayList();
		private System.Windows.Forms.ColumnHeader colFarmId;
		
		/// <summary>
		/// InitializeComponent must run first, because every step below uses controls that it
		/// creates.
		/// </summary>
		public Overview()
		{
			
			InitializeComponent();
			
			// InitializeComponent already sets the form to Minimized; hiding it as well leaves
			// only the tray icon on screen at start.
			this.Hide();
			
			// Each entry is copied by Ip, so list box edits stay off the handler's list until
			// persisted. The list box and localRemoteFarmAgentList share the same copy objects, so
			// Set changes both.
			ArrayList remoteFarmAgents = RemoteFarmAgentHandler.Instance.RemoteFarmAgents;
			foreach(RemoteFarmAgentInfo theirInfo in remoteFarmAgents)
			{
				RemoteFarmAgentInfo myInfo = new RemoteFarmAgentInfo(theirInfo.Ip);
				this.lbIps.Items.Add(myInfo);
				//make a copy we can work on...
				localRemoteFarmAgentList.Add(myInfo);
			}
			// Checking the box raises CheckedChanged, which grows the form by 128. The group box
			// sits at y 312, the initial client height, so it stays out of view until then.
			if(remoteFarmAgents.Count > 0)
			{
				this.chkConnectToOtherFarm.Checked = true;
			}
			// This may be raised off the UI thread; the handler marshals to it before touching
			// lvNodes.
			agent.connectedPDBsChanged += new FarmAgentObjectHolder.ConnectedPDBsChanged(agent_connectedPDBsChanged);
			// SessionEnding is a static event, so it keeps a reference to this form for as long as
			// the subscription lasts.
			SystemEvents.SessionEnding += new SessionEndingEventHandler(this.SystemEvents_SessionEnding);	
		} 

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// The column order here must match the order of the strings each ListViewItem gets in
		/// InternalSafeListViewUpdate: Address, Port, Type, Hostname, AlarmStatus, Local, Farm id,
		/// Id.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Overview));
			this.nodeStateImages = new System.Windows.Forms.ImageList(this.components);
			this.lvNodes = new System.Windows.Forms.ListView();
			this.colAddress = new System.Windows.Forms.ColumnHeader();
			this.colPort = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colHostname = new System.Windows.Forms.ColumnHeader();
			this.colAlarmStatus = new System.Windows.Forms.ColumnHeader();
			this.colLocal = new System.Windows.Forms.ColumnHeader();
			this.colFarmId = new System.Windows.Forms.ColumnHeader();
			this.colId = new System.Windows.Forms.ColumnHeader();
			this.lbKnownNodes = new System.Windows.Forms.Label();
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayMenu = new System.Windows.Forms.ContextMenu();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.btnFarmName = new System.Windows.Forms.Button();
			this.chkConnectToOtherFarm = new System.Windows.Forms.CheckBox();
			this.lblIpAddress = new System.Windows.Forms.Label();
			this.txtIpAddress = new System.Windows.Forms.TextBox();
			this.btnSet = new System.Windows.Forms.Button();
			this.lbIps = new System.Windows.Forms.ListBox();
			this.lblCurrentIps = new System.Windows.Forms.Label();
			this.grpRemoteFarmAgents = new System.Windows.Forms.GroupBox();
			this.btnSaveUse = new System.Windows.Forms.Button();
			this.btnUndoChanges = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.grpRemoteFarmAgents.SuspendLayout();
			this.SuspendLayout();
			// 
			// nodeStateImages
			// 
			this.nodeStateImages.ImageSize = new System.Drawing.Size(16, 16);
			this.nodeStateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("nodeStateImages.ImageStream")));
			this.nodeStateImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvNodes
			// 
			this.lvNodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.colAddress,
																					  this.colPort,
																					  this.colType,
																					  this.colHostname,
																					  this.colAlarmStatus,
																					  this.colLocal,
																					  this.colFarmId,
																					  this.colId});
			this.lvNodes.Location = new System.Drawing.Point(8, 40);
			this.lvNodes.Name = "lvNodes";
			this.lvNodes.Size = new System.Drawing.Size(688, 248);
			this.lvNodes.SmallImageList = this.nodeStateImages;
			this.lvNodes.TabIndex = 1;
			this.lvNodes.View = System.Windows.Forms.View.Details;
			// 
			// colAddress
			// 
			this.colAddress.Text = "Address";
			this.colAddress.Width = 125;
			// 
			// colPort
			// 
			this.colPort.Text = "Port";
			this.colPort.Width = 42;
			// 
			// colType
			// 
			this.colType.Text = "Type";
			this.colType.Width = 114;
			// 
			// colHostname
			// 
			this.colHostname.Text = "Hostname";
			this.colHostname.Width = 140;
			// 
			// colAlarmStatus
			// 
			this.colAlarmStatus.Text = "AlarmStatus";
			this.colAlarmStatus.Width = 100;
			// 
			// colLocal
			// 
			this.colLocal.Text = "Local";
			// 
			// colFarmId
			// 
			this.colFarmId.Text = "Farm id";
			this.colFarmId.Width = 50;
			// 
			// colId
			// 
			this.colId.Text = "Id";
			this.colId.Width = 40;
			// 
			// lbKnownNodes
			// 
			this.lbKnownNodes.Location = new System.Drawing.Point(8, 16);
			this.lbKnownNodes.Name = "lbKnownNodes";
			this.lbKnownNodes.Size = new System.Drawing.Size(192, 23);
			this.lbKnownNodes.TabIndex = 3;
			this.lbKnownNodes.Text = "Known nodes:";
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenu = this.trayMenu;
			this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
			this.trayIcon.Text = "FarmAgent";
			this.trayIcon.Visible = true;
			this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
			// 
			// trayMenu
			// 
			this.trayMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.exitMenuItem});
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 0;
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// btnFarmName
			// 
			this.btnFarmName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFarmName.Location = new System.Drawing.Point(616, 8);
			this.btnFarmName.Name = "btnFarmName";
			this.btnFarmName.Size = new System.Drawing.Size(80, 24);
			this.btnFarmName.TabIndex = 4;
			this.btnFarmName.Text = "Farm name";
			this.btnFarmName.Click += new System.EventHandler(this.btnFarmName_Click);
			// 
			// chkConnectToOtherFarm
			// 
			this.chkConnectToOtherFarm.Location = new System.Drawing.Point(8, 288);
			this.chkConnectToOtherFarm.Name = "chkConnectToOtherFarm";
			this.chkConnectToOtherFarm.Size = new System.Drawing.Size(208, 24);
			this.chkConnectToOtherFarm.TabIndex = 5;
			this.chkConnectToOtherFarm.Text = "Show connections to other farm";
			this.chkConnectToOtherFarm.CheckedChanged += new System.EventHandler(this.chkConnectToOtherFarm_CheckedChanged);
			// 
			// lblIpAddress
			// 
			this.lblIpAddress.Location = new System.Drawing.Point(16, 32);
			this.lblIpAddress.Name = "lblIpAddress";
			this.lblIpAddress.Size = new System.Drawing.Size(104, 23);
			this.lblIpAddress.TabIndex = 6;
			this.lblIpAddress.Text = "Ip address:";
			// 
			// txtIpAddress
			// 
			this.txtIpAddress.Location = new System.Drawing.Point(16, 56);
			this.txtIpAddress.Name = "txtIpAddress";
			this.txtIpAddress.ReadOnly = true;
			this.txtIpAddress.Size = new System.Drawing.Size(152, 20);
			this.txtIpAddress.TabIndex = 7;
			this.txtIpAddress.Text = "";
			// 
			// btnSet
			// 
			this.btnSet.Location = new System.Drawing.Point(120, 80);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(48, 23);
			this.btnSet.TabIndex = 8;
			this.btnSet.Text = "Set";
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			// 
			// lbIps
			// 
			this.lbIps.Location = new System.Drawing.Point(208, 32);
			this.lbIps.Name = "lbIps";
			this.lbIps.Size = new System.Drawing.Size(208, 82);
			this.lbIps.TabIndex = 10;
			this.lbIps.SelectedIndexChanged += new System.EventHandler(this.lbIps_SelectedIndexChanged);
			// 
			// lblCurrentIps
			// 
			this.lblCurrentIps.Location = new System.Drawing.Point(208, 16);
			this.lblCurrentIps.Name = "lblCurrentIps";
			this.lblCurrentIps.Size = new System.Drawing.Size(176, 23);
			this.lblCurrentIps.TabIndex = 11;
			this.lblCurrentIps.Text = "Ip adresses:";
			// 
			// grpRemoteFarmAgents
			// 
			this.grpRemoteFarmAgents.Controls.Add(this.btnSaveUse);
			this.grpRemoteFarmAgents.Controls.Add(this.btnUndoChanges);
			this.grpRemoteFarmAgents.Controls.Add(this.btnSave);
			this.grpRemoteFarmAgents.Controls.Add(this.btnRemove);
			this.grpRemoteFarmAgents.Controls.Add(this.btnAdd);
			this.grpRemoteFarmAgents.Controls.Add(this.lbIps);
			this.grpRemoteFarmAgents.Controls.Add(this.btnSet);
			this.grpRemoteFarmAgents.Controls.Add(this.txtIpAddress);
			this.grpRemoteFarmAgents.Controls.Add(this.lblIpAddress);
			this.grpRemoteFarmAgents.Controls.Add(this.lblCurrentIps);
			this.grpRemoteFarmAgents.Location = new System.Drawing.Point(8, 312);
			this.grpRemoteFarmAgents.Name = "grpRemoteFarmAgents";
			this.grpRemoteFarmAgents.Size = new System.Drawing.Size(688, 120);
			this.grpRemoteFarmAgents.TabIndex = 12;
			this.grpRemoteFarmAgents.TabStop = false;
			this.grpRemoteFarmAgents.Text = "Remote Farmagents on remote farms";
			// 
			// btnSaveUse
			// 
			this.btnSaveUse.Location = new System.Drawing.Point(584, 88);
			this.btnSaveUse.Name = "btnSaveUse";
			this.btnSaveUse.Size = new System.Drawing.Size(96, 24);
			this.btnSaveUse.TabIndex = 16;
			this.btnSaveUse.Text = "Persist and use";
			this.btnSaveUse.Click += new System.EventHandler(this.btnSaveUse_Click);
			// 
			// btnUndoChanges
			// 
			this.btnUndoChanges.Enabled = false;
			this.btnUndoChanges.Location = new System.Drawing.Point(584, 24);
			this.btnUndoChanges.Name = "btnUndoChanges";
			this.btnUndoChanges.Size = new System.Drawing.Size(96, 24);
			this.btnUndoChanges.TabIndex = 15;
			this.btnUndoChanges.Text = "Undo changes";
			this.btnUndoChanges.Click += new System.EventHandler(this.btnUndoChanges_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(584, 56);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(96, 23);
			this.btnSave.TabIndex = 14;
			this.btnSave.Text = "Persist changes";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(432, 64);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.TabIndex = 13;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(432, 32);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.TabIndex = 12;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// Overview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(706, 312);
			this.Controls.Add(this.grpRemoteFarmAgents);
			this.Controls.Add(this.chkConnectToOtherFarm);
			this.Controls.Add(this.btnFarmName);
			this.Controls.Add(this.lbKnownNodes);
			this.Controls.Add(this.lvNodes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Overview";
			this.ShowInTaskbar = false;
			this.Text = "Farm agent - v. 2.0.0.0";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Resize += new System.EventHandler(this.Overview_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Overview_Closing);
			this.grpRemoteFarmAgents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the UI thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The outer catch discards any failure, including one thrown by the version check
			// itself, so the process ends silently.
			try
			{
				//Handle InterfaceClash...
				bool ok = false;

				System.Reflection.AssemblyName[] myAssemblyNames = 
					System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
				foreach(System.Reflection.AssemblyName assemblyName in myAssemblyNames)
				{
					// Only a referenced FarmAgentInterface with major version 2 lets the form run.
					if(assemblyName.Name == "FarmAgentInterface" 
						&& assemblyName.Version.Major == 2
						&& assemblyName.Version.Minor >= 0
						&& assemblyName.Version.Build >= 0
						&& assemblyName.Version.Revision >= 0)
					{
						ok = true;
					}
				}
				// Any exception from building or running the form is shown as its message followed
				// directly by its stack trace.
				string failmessage = "";
				try
				{
					if(ok)
					{
						Application.Run(new Overview());
					}
					else
					{
						// Without a match no form is created, so no tray icon appears and this box
						// is the only output.
						MessageBox.Show("Wrong FarmAgentInterface, please build a right version!!", "FarmAgent");
					}
				}
				catch(Exception ex)
				{
					failmessage = ex.Message;
					failmessage += ex.StackTrace;
					MessageBox.Show(failmessage, "FarmAgent");
				}
			}catch(Exception)
			{
			}
		}

		    
		/// <summary>
		/// Matches InternalSafeListViewUpdate so that method can be passed to Control.Invoke.
		/// </summary>
		private delegate void updateListViewDelegate();
		

		private void agent_connectedPDBsChanged()
		{
			if(lvNodes.InvokeRequired)
			{
				// Invoke is synchronous, so the thread that raised the event waits until the
				// rebuild on the UI thread has finished.
				this.lvNodes.Invoke(new updateListViewDelegate(this.InternalSafeListViewUpdate));
			}
			else
			{
				InternalSafeListViewUpdate();
			}
		}
		
		/// <summary>
		/// Rebuilds every row from scratch on each call, so lvNodes loses any selection. The Farm
		/// id column shows FarmIds joined when the list is set, so 1 and 4 give "1, 4"; otherwise
		/// it shows the single FarmId.
		/// </summary>
		private void InternalSafeListViewUpdate()
		{
			Hashtable list = agent.NodeList;

			lvNodes.Items.Clear();

			// The node table is enumerated under a lock on the table itself; the list view is
			// cleared before the lock is taken.
			lock(list)
			{
				// Image index follows state: connected and not ghost uses 1, connected ghost uses
				// 3, and any disconnected server uses 2 whatever its Ghost flag.
				foreach(PDBServer server in list.Values)
				{
					if(!server.Disconnected && !server.Ghost)
					{
						ListViewItem item = new ListViewItem(
							new string [] {server.Ip,
											 server.Port.ToString(),
											 server.Type.ToString(),
											 server.Hostname,
											 server.AlarmStatus.ToString(),
											 server.LocalPdb?"Yes":"No",
											 server.FarmIds != null ? getStringsFromCollection(server.FarmIds) : server.FarmId.ToString(),
											 server.Id.ToString()
											}, 1);
						lvNodes.Items.Add(item);
					}
					else if(!server.Disconnected && server.Ghost)
					{
						ListViewItem item = new ListViewItem(
							new string [] {server.Ip,
											 server.Port.ToString(),
											 server.Type.ToString(),
											 server.Hostname,
											 server.AlarmStatus.ToString(),
											 server.LocalPdb?"Yes":"No",
											 server.FarmIds != null ? getStringsFromCollection(server.FarmIds) : server.FarmId.ToString(),
											 server.Id.ToString()
											 }, 3);
						lvNodes.Items.Add(item);
					}
					else
					{
						ListViewItem item = new ListViewItem(
							new string [] {server.Ip,
											 server.Port.ToString(),
											 server.Type.ToString(),
											 server.Hostname,
											 server.AlarmStatus.ToString(),
											 server.LocalPdb?"Yes":"No",
											 server.FarmIds != null ? getStringsFromCollection(server.FarmIds) : server.FarmId.ToString(),
											 server.Id.ToString()
											 }, 2);
						lvNodes.Items.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Joins the items with ", ", for example 1 and 4 give "1, 4"; an empty list gives "". A
		/// null element would throw.
		/// </summary>
		private string getStringsFromCollection(System.Collections.ArrayList c)
		{
			string returner = "";
			
			foreach(object obj in c)
			{
				if(returner.Length > 0)
				{
					returner += ", ";
				}
				returner += obj.ToString();
			}

			return returner;
		}

		/// <summary>
		/// The form is shown before its state is restored, because a hidden form that is only set
		/// to Normal would stay off screen.
		/// </summary>
		public void ShowApp()
		{
			base.Show();
			this.WindowState = FormWindowState.Normal;
		}

		public void HideApp()
		{
			// Setting Minimized on a visible form can raise Resize, which leads back here through
			// Overview_Resize.
			this.WindowState = FormWindowState.Minimized;
			this.Hide();
		}

		private void Overview_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// A double click shows the window when it is hidden or minimised, and hides it otherwise.
		/// </summary>
		private void trayIcon_DoubleClick(object sender, System.EventArgs e)
		{
			if(!this.Visible || this.WindowState == FormWindowState.Minimized)
			{
				ShowApp();
			}
			else
			{
				HideApp();
			}
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			// The tray icon is hidden first so it does not stay in the tray after exit.
			trayIcon.Visible = false;
			FarmAgentObjectHolder.Instance.disconnectAllLocalPDBs();
			System.Threading.Thread.Sleep(500);
			Application.Exit();
		}

		/// <summary>
		/// Session end runs the same shutdown as the Exit menu item.
		/// </summary>
		private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
		{
			trayIcon.Visible = false;
			FarmAgentObjectHolder.Instance.disconnectAllLocalPDBs();
			System.Threading.Thread.Sleep(500);
			Application.Exit();
		}

		/// <summary>
		/// Only the backing list is rebuilt here; callers follow this with resetListBoxItems so
		/// that lbIps holds the new copies and not the objects that were dropped.
		/// </summary>
		private void useHandlerList()
		{
			// The entries are replaced by fresh copies, so the selection held in Tag is let go.
			txtIpAddress.Tag = null;
			txtIpAddress.Text = "";
			// ReadOnly is left as the last selection set it; only Enabled changes, and it stays
			// off until another entry is selected.
			txtIpAddress.Enabled = false;
			try
			{
				localRemoteFarmAgentList.Clear();
				// This walks a shallow clone of the handler's list and adds fresh copies. If it
				// throws, the local list may be left empty or partial.
				ArrayList clone = (ArrayList)RemoteFarmAgentHandler.Instance.RemoteFarmAgents.Clone();
				foreach(RemoteFarmAgentInfo info in clone)
				{
					localRemoteFarmAgentList.Add(new RemoteFarmAgentInfo(info.Ip));
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Rebuilding the items is what makes an edited Ip show, since the list box does not redraw
		/// an item whose object changed.
		/// </summary>
		private void resetListBoxItems()
		{
			// Clearing the items also clears the selection, but txtIpAddress.Tag still holds the
			// object that was selected last.
			lbIps.Items.Clear();
			foreach(RemoteFarmAgentInfo info in localRemoteFarmAgentList)
			{
				lbIps.Items.Add(info);
			}
		}


		private void btnFarmName_Click(object sender, System.EventArgs e)
		{
			FarmNameDialog dlg = new FarmNameDialog();
			// Only OK sends anything; the entered name and id go to the LAN farm agents together.
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				FarmAgentObjectHolder.Instance.sendFarmNameToLanFarmAgents(dlg.FarmName, dlg.FarmId);
			}
		}

		private void chkConnectToOtherFarm_CheckedChanged(object sender, System.EventArgs e)
		{
			// The client height starts at 312 and the group box spans y 312 to 432, so the extra
			// 128 is enough to show all 120 pixels of it.
			if(chkConnectToOtherFarm.Checked)
			{
				// Unchecking takes away the same 128, so toggling twice restores the height.
				this.Height += 128;
			}
			else
			{
				this.Height -= 128;
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			RemoteFarmAgentInfo info = new RemoteFarmAgentInfo("0.0.0.0");
			lbIps.Items.Add(info);
			localRemoteFarmAgentList.Add(info);
			btnUndoChanges.Enabled = true;
			// While entries exist the checkbox is locked, so the panel can't collapse over them;
			// Remove unlocks it again once the list is empty.
			chkConnectToOtherFarm.Enabled = false;
		}

		private void lbIps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the selection changes nothing here, so the text box keeps its last value
			// and Tag keeps its last object.
			if(lbIps.SelectedItem != null)
			{
				txtIpAddress.ReadOnly = false;
				txtIpAddress.Enabled = true;
				txtIpAddress.Text = ((RemoteFarmAgentInfo)lbIps.SelectedItem).Ip;
				// Tag keeps the selected object, so Set edits that object even if the selection
				// changes afterwards.
				txtIpAddress.Tag = lbIps.SelectedItem;
			}
		}

		/// <summary>
		/// Nothing happens unless an entry is selected.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if(lbIps.SelectedItem != null)
			{
				// Both lists hold the same object, so removal by reference takes it out of each.
				localRemoteFarmAgentList.Remove(lbIps.SelectedItem);
				lbIps.Items.Remove(lbIps.SelectedItem);
				btnUndoChanges.Enabled = true;
				txtIpAddress.Text = "";
				txtIpAddress.Enabled = false;
				if(lbIps.Items.Count == 0)
				{
					chkConnectToOtherFarm.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The text goes in unchecked, so any string, including an empty one, becomes the Ip.
		/// </summary>
		private void btnSet_Click(object sender, System.EventArgs e)
		{
			// Tag is null until an entry has been selected, and until then Set does nothing.
			if(txtIpAddress.Tag != null)
			{
				((RemoteFarmAgentInfo)txtIpAddress.Tag).Ip = txtIpAddress.Text;
				resetListBoxItems();
				btnUndoChanges.Enabled = true;
			}
		}

		/// <summary>
		/// Every unsaved Add, Remove and Set is dropped by rebuilding the copies from the handler's
		/// current list.
		/// </summary>
		private void btnUndoChanges_Click(object sender, System.EventArgs e)
		{
			useHandlerList();
			resetListBoxItems();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// After persisting, the copy is rebuilt from the handler, so the box shows what the
			// handler now holds.
			RemoteFarmAgentHandler.Instance.persistRemoteFarmAgentList(localRemoteFarmAgentList);
			useHandlerList();
			resetListBoxItems();
			// What was just persisted now matches the handler's list, so there is nothing left to
			// undo.
			btnUndoChanges.Enabled = false;
		}

		private void btnSaveUse_Click(object sender, System.EventArgs e)
		{
			RemoteFarmAgentHandler.Instance.persistRemoteFarmAgentList(localRemoteFarmAgentList);
			useHandlerList();
			resetListBoxItems();
			// Unlike Persist changes, this also has the handler switch to the changed list.
			RemoteFarmAgentHandler.Instance.useChangedList();
			this.btnUndoChanges.Enabled = false;
		}

		private void Overview_Resize(object sender, System.EventArgs e)
		{
			// Any minimise goes through HideApp, so the form leaves the screen and only the tray
			// icon brings it back.
			if(this.WindowState == FormWindowState.Minimized)
			{
				this.HideApp();
			}
		}
	}
}
