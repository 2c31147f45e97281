/*
 * Modal dialog that asks for a farm name and a farm id, offering only the ids already found among
 * the servers in the shared node list. The constructor builds a sorted, de-duplicated id list
 * under the node table's lock. Ok closes with DialogResult.OK only when an id is selected, and
 * callers then read FarmName and FarmId.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using FarmAgentEngine;

namespace FarmAgent
{
	public class FarmNameDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFarmName;
		private System.Windows.Forms.TextBox txtFarmName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblFarmId;
		private System.Windows.Forms.ComboBox cmbFarmId;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FarmNameDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ArrayList farmIds = new ArrayList();
			Hashtable nodes = FarmAgentObjectHolder.Instance.NodeList;
			// Holds the shared table's lock so the enumeration below sees no concurrent changes.
			lock(nodes.SyncRoot)
			{
				foreach(PDBServer server in nodes.Values)
				{
					// Several servers can share a farm id, and each id is listed once.
					if(!farmIds.Contains(server.FarmId))
					{
						farmIds.Add(server.FarmId);
					}
				}
			}
			farmIds.Sort();
			cmbFarmId.DataSource = farmIds;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFarmName = new System.Windows.Forms.Label();
			this.txtFarmName = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblFarmId = new System.Windows.Forms.Label();
			this.cmbFarmId = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblFarmName
			// 
			this.lblFarmName.Location = new System.Drawing.Point(8, 72);
			this.lblFarmName.Name = "lblFarmName";
			this.lblFarmName.Size = new System.Drawing.Size(240, 24);
			this.lblFarmName.TabIndex = 0;
			this.lblFarmName.Text = "Farm name:";
			// 
			// txtFarmName
			// 
			this.txtFarmName.Location = new System.Drawing.Point(8, 88);
			this.txtFarmName.Name = "txtFarmName";
			this.txtFarmName.Size = new System.Drawing.Size(232, 20);
			this.txtFarmName.TabIndex = 1;
			this.txtFarmName.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(136, 120);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(48, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(48, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblFarmId
			// 
			this.lblFarmId.Location = new System.Drawing.Point(8, 16);
			this.lblFarmId.Name = "lblFarmId";
			this.lblFarmId.Size = new System.Drawing.Size(224, 23);
			this.lblFarmId.TabIndex = 4;
			this.lblFarmId.Text = "Farrm id:";
			// 
			// cmbFarmId
			// 
			this.cmbFarmId.Location = new System.Drawing.Point(8, 32);
			this.cmbFarmId.Name = "cmbFarmId";
			this.cmbFarmId.Size = new System.Drawing.Size(96, 21);
			this.cmbFarmId.TabIndex = 5;
			// 
			// FarmNameDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 152);
			this.Controls.Add(this.cmbFarmId);
			this.Controls.Add(this.lblFarmId);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtFarmName);
			this.Controls.Add(this.lblFarmName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FarmNameDialog";
			this.Text = "Farm name";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With no selection the dialog stays open. Cancel and the Escape key close it without
			// OK.
			if(cmbFarmId.SelectedIndex != -1)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBox.Show("Please choose a farm id.");
			}
		}

		public string FarmName
		{
			get{return txtFarmName.Text;}
			set{txtFarmName.Text = value;}
		}

		public int FarmId
		{
			get
			{
				try
				{
					// Appending an empty string turns a null SelectedValue into an empty string,
					// which fails to parse and yields -1.
					return int.Parse(cmbFarmId.SelectedValue+"");
				}
				catch(Exception)
				{
					return -1;
				}
			}
		}
		
	}
}
