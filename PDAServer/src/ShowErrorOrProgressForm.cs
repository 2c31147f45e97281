using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDA_Server
{
	/// <summary>
	/// This form can show an existing ErrorLog or ProgressLog.
	/// </summary>
	public class ShowErrorOrProgressForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelHeadLine;
		private System.Windows.Forms.ListBox listBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor takes an int as an argument to know which log it should show.
		/// </summary>
		public ShowErrorOrProgressForm(int choice)
		{
			// InitializeComponent must run first, because the label and list box are created
			// there.
			InitializeComponent();		

			//Show ErrorLog or ProgressLog depending on the value of choice.
			switch (choice)
			{
				case (int) DataType.dataTypeError:
					this.Text = "Error Log";
					labelHeadLine.Text = "Error Log is currently :";
					// The log is copied once here. The list is not refreshed while the form stays
					// open.
					foreach (string error in Logger.Instance.GetErrorLog())
					{
						listBox.Items.Add(error);
					}
					break;
				case (int) DataType.dataTypeProgress:
					this.Text = "Progress Log";
					labelHeadLine.Text = "Progress Log is currently :";
					foreach (string progress in Logger.Instance.GetProgressLog())
					{
						listBox.Items.Add(progress);
					}
					break;											
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowErrorOrProgressForm));
			this.labelHeadLine = new System.Windows.Forms.Label();
			this.listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// labelHeadLine
			// 
			this.labelHeadLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelHeadLine.Location = new System.Drawing.Point(16, 16);
			this.labelHeadLine.Name = "labelHeadLine";
			this.labelHeadLine.Size = new System.Drawing.Size(256, 23);
			this.labelHeadLine.TabIndex = 1;
			// 
			// listBox
			// 
			this.listBox.HorizontalScrollbar = true;
			this.listBox.Location = new System.Drawing.Point(8, 56);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(800, 563);
			this.listBox.TabIndex = 2;
			// 
			// ShowErrorOrProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 629);
			this.Controls.Add(this.listBox);
			this.Controls.Add(this.labelHeadLine);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ShowErrorOrProgressForm";
			this.ShowInTaskbar = false;
			this.Text = "ShowPensForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}//End of Namespace
