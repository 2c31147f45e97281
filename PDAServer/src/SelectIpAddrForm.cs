/*
 * Shows the given addresses in a list box so the operator can pick one, which the caller reads
 * from SelectedIpAddr after ShowDialog returns OK. The OK button carries DialogResult.OK, so
 * clicking it closes the dialog with OK after its click handler has copied the selection. Closing
 * the dialog any other way leaves SelectedIpAddr null.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace PDA_Server
{
	/// <summary>
	/// Summary description for SelectIpAddrForm.
	/// </summary>
	public class SelectIpAddrForm : System.Windows.Forms.Form
	{
		IPAddress[] m_ipAddrList;
		public IPAddress SelectedIpAddr;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListBox lbIpList;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectIpAddrForm(IPAddress[] ipAddrList)
		{
			//
			// Required for Windows Form Designer support
			//
			m_ipAddrList = ipAddrList;
			InitializeComponent();
			// The list is bound only after InitializeComponent, because lbIpList does not exist
			// before that call.
			lbIpList.DataSource = m_ipAddrList;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectIpAddrForm));
			this.btnOk = new System.Windows.Forms.Button();
			this.lbIpList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnOk.Location = new System.Drawing.Point(0, 190);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(232, 32);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lbIpList
			// 
			this.lbIpList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbIpList.Location = new System.Drawing.Point(0, 0);
			this.lbIpList.Name = "lbIpList";
			this.lbIpList.Size = new System.Drawing.Size(232, 186);
			this.lbIpList.TabIndex = 2;
			// 
			// SelectIpAddrForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(232, 222);
			this.Controls.Add(this.lbIpList);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SelectIpAddrForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select IP";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// No ValueMember is set, so SelectedValue is the bound IPAddress object itself.
			this.SelectedIpAddr = (IPAddress)lbIpList.SelectedValue;
		}
	}
}
