/*
 * Modal dialog that shows the system key read-only and takes a serial key. Its Ok button closes it
 * with DialogResult.OK, and the caller then reads SerialKey.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PDA_Server;

namespace FenneRel
{
	public class SerialForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtMacAddr;
        private System.Windows.Forms.Label lblSystemKey;
        private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components;

		public SerialForm(string macAddr)
		{
			InitializeComponent();

            this.txtMacAddr.Text = macAddr;
        }
		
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
        /// Returns the text exactly as typed, without trimming; an empty box yields an empty
        /// string, which the caller still validates.
        /// </summary>
        public string SerialKey
        {
            get
            {
                return this.txtSerial.Text;
            }
        }
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SerialForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtMacAddr = new System.Windows.Forms.TextBox();
            this.lblSystemKey = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(208, 104);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(8, 80);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(272, 20);
            this.txtSerial.TabIndex = 1;
            this.txtSerial.Text = "";
            // 
            // txtMacAddr
            // 
            this.txtMacAddr.Location = new System.Drawing.Point(8, 24);
            this.txtMacAddr.Name = "txtMacAddr";
            this.txtMacAddr.ReadOnly = true;
            this.txtMacAddr.Size = new System.Drawing.Size(272, 20);
            this.txtMacAddr.TabIndex = 2;
            this.txtMacAddr.Text = "";
            // 
            // lblSystemKey
            // 
            this.lblSystemKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSystemKey.Location = new System.Drawing.Point(8, 8);
            this.lblSystemKey.Name = "lblSystemKey";
            this.lblSystemKey.Size = new System.Drawing.Size(100, 16);
            this.lblSystemKey.TabIndex = 3;
            this.lblSystemKey.Text = "System key";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Serial key";
            // 
            // SerialForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 134);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSystemKey);
            this.Controls.Add(this.txtMacAddr);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SerialForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter serial";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
