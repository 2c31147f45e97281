/*
 * Shows PenHolder's pen or sow transfer data as one list line for each '#'-separated record. The
 * constructor's choice picks which, and any value other than the pen type shows sows.
 */
using System;
using System.Windows.Forms;

namespace PDA_Server
{
	/// <summary>
	/// Lists the pens or the sows PenHolder holds, one transfer record a line.
	/// </summary>
	public class ShowPensOrSowsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox;

		public ShowPensOrSowsForm(int choice)
		{
			InitializeComponent();

			string records;
			if (choice == (int) StaticObjectsType.staticObjectTypePen)
			{
				this.Text = "Pens";
				records = PenHolder.Instance.GetPenTransferData();
			}
			else
			{
				this.Text = "Sows";
				records = PenHolder.Instance.GetSowTransferData();
			}
			// Splitting an empty string would give one blank line, so empty data adds none.
			if (records.Length > 0)
			{
				listBox.Items.AddRange(records.Split('#'));
			}
		}

		private void InitializeComponent()
		{
			this.listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox.HorizontalScrollbar = true;
			this.listBox.Name = "listBox";
			this.listBox.TabIndex = 0;
			// 
			// ShowPensOrSowsForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.listBox);
			this.Name = "ShowPensOrSowsForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
