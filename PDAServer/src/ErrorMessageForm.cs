/*
 * Builds a fixed-size dialog that shows a caption over a read-only, scrolling error text, with Ok
 * as the Enter key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDA_Server
{
	/// <summary>
	/// Shows an error text under a caption, with an Ok button. The caller shows it.
	/// </summary>
	public class ErrorMessageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button btnOk;

		public ErrorMessageForm(string caption, string text)
		{
			InitializeComponent();
			this.Text = caption;
			// CRLF is first cut to LF so that no break doubles into \r\r\n.
			this.textBox.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(8, 8);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox.Size = new System.Drawing.Size(376, 120);
			this.textBox.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(309, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			// 
			// ErrorMessageForm
			// 
			this.AcceptButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(392, 168);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorMessageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
