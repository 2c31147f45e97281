/*
 * Fills a docked list box with one line for each pen log that PDBHandler returns for each PDB id
 * it knows, all built once in the constructor. If one PDB fails, the error is written to the error
 * file and the loop goes on, so the other PDBs are still listed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PDA_Server
{
	/// <summary>
	/// Lists the pen logs of the last hour of every PDB server the PDA server knows.
	/// </summary>
	public class ShowPenLogsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox;

		public ShowPenLogsForm()
		{
			InitializeComponent();

			foreach (int pdbId in PDBHandler.Instance.PdbIds)
			{
				try
				{
					Hashtable penLogs = PDBHandler.Instance.GetPenLogsFromTheLastHour(pdbId);
					// A null table gives that PDB no lines.
					if (penLogs == null)
						continue;
					// Hashtable enumeration order is unspecified, so one PDB's lines need not be
					// in time order.
					foreach (PenLog penLog in penLogs.Values)
					{
						listBox.Items.Add("PDB " + pdbId + ": " + penLog.TimeStamp + " pen " + penLog.PenId
							+ " sow " + penLog.SowId + " dead " + penLog.NoOfDead + " (" + penLog.AvgWeightOfDead
							+ " kg) moved " + penLog.NoOfMoved + " (" + penLog.AvgWeightOfMoved + " kg) to pen "
							+ penLog.MovedToId + " of PDB " + penLog.MovedToNodeId);
					}
				}
				catch (Exception ex)
				{
					Logger.Instance.LogALineToErrorFile("ShowPenLogsForm: PDB " + pdbId + ": " + ex.Message);
				}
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
			// ShowPenLogsForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.listBox);
			this.Name = "ShowPenLogsForm";
			this.Text = "PenLogs of the last hour";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
