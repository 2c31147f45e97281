/*
 * Dialog that asks the operator for a farm id and stores it in XmlHandler.Instance.FarmId. The OK
 * button accepts only whole numbers from 1 to 999. Anything else replaces the text with "Invalid!"
 * and keeps the form open. Closing the form by any route writes the id again from the text box, or
 * 1 when the text is not a valid id, so FarmId is set in every branch of the closing handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PDA_Server
{
	/// <summary>
	/// Form to select FarmId.
	/// </summary>
	public class FarmIdForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button button;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Label labelPDBServer;
		private System.Windows.Forms.Label labelCanvas;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FarmIdForm()
		{
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FarmIdForm));
			this.textBox = new System.Windows.Forms.TextBox();
			this.button = new System.Windows.Forms.Button();
			this.label = new System.Windows.Forms.Label();
			this.labelPDBServer = new System.Windows.Forms.Label();
			this.labelCanvas = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(16, 48);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(56, 20);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "1";
			// 
			// button
			// 
			this.button.Location = new System.Drawing.Point(88, 48);
			this.button.Name = "button";
			this.button.Size = new System.Drawing.Size(48, 20);
			this.button.TabIndex = 1;
			this.button.Text = "OK";
			this.button.Click += new System.EventHandler(this.button_Click);
			// 
			// label
			// 
			this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label.Location = new System.Drawing.Point(16, 24);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(128, 23);
			this.label.TabIndex = 2;
			this.label.Text = "Choose Farm id :";
			this.label.Click += new System.EventHandler(this.label_Click);
			// 
			// labelPDBServer
			// 
			this.labelPDBServer.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelPDBServer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPDBServer.Location = new System.Drawing.Point(152, 24);
			this.labelPDBServer.Name = "labelPDBServer";
			this.labelPDBServer.Size = new System.Drawing.Size(136, 42);
			this.labelPDBServer.TabIndex = 21;
			this.labelPDBServer.Text = "The Farm id tells the server, which farm to collect data from.";
			// 
			// labelCanvas
			// 
			this.labelCanvas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelCanvas.Location = new System.Drawing.Point(8, 6);
			this.labelCanvas.Name = "labelCanvas";
			this.labelCanvas.Size = new System.Drawing.Size(296, 72);
			this.labelCanvas.TabIndex = 27;
			// 
			// FarmIdForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 85);
			this.Controls.Add(this.labelPDBServer);
			this.Controls.Add(this.button);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.label);
			this.Controls.Add(this.labelCanvas);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FarmIdForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose Farm id";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FarmIdForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// When the ok button is clicked the form checks if the entered value is within 
		/// the legal range, 1-999. If it is legal, the XmlHandler's FarmId property is set
		/// to the entered value.
		/// </summary>
		private void button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Convert.ToInt32 throws on text such as "12a" or a leftover "Invalid!", and the
				// catch below then shows the same message as an out-of-range number.
				int tempFarmId = Convert.ToInt32(textBox.Text);
				if (tempFarmId > 0 && tempFarmId < 1000)
				{
					XmlHandler.Instance.FarmId = tempFarmId;
					// Close raises FarmIdForm_Closing, which parses the same text again and writes
					// the same id a second time.
					this.Close();
				}
				else
				{
					textBox.Text = "Invalid!";
				}
			}
			catch (Exception)
			{
				textBox.Text = "Invalid!";
			}
		}

		/// <summary>
		/// On close the form also sets the farmId property in XmlHandler.
		/// </summary>
		private void FarmIdForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int tempFarmId = Convert.ToInt32(textBox.Text);
				if (tempFarmId > 0 && tempFarmId < 1000)
				{
					XmlHandler.Instance.FarmId = tempFarmId;
				}
				else
				{
					// For example, text "0", "1000" or "Invalid!" left from a rejected click
					// stores the default id 1 when the window is closed.
					XmlHandler.Instance.FarmId = 1;
				}
			}
			catch (Exception)
			{
				XmlHandler.Instance.FarmId = 1;
			}
		}

		private void label_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}//End Of Namespace
