/*
 * A form that looks up one pen by the number typed into its text box and shows that pen's fields
 * and its sows' ids. The designer code builds a fixed column of labels, a text box, a button and a
 * list box, and the labels show placeholder captions until a lookup succeeds. Clicking the button
 * parses the text, fetches the pen from the shared PenHolder singleton's PenNodeList, writes each
 * property into its label, and refills the list box. Status messages such as "Not found" or
 * "ERROR!" replace the user's input in the same text box, so the id must be typed again before the
 * next lookup.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Pen = Lanrarex.Ixvario.PDBServer.BusinessEntities.Pen;



namespace PDA_Server
{
	/// <summary>
	/// Shows the details of a single pen and the sows on it.
	/// </summary>
	public class ShowASinglePenForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Serves both as the id input and as the place where lookup failures are reported.
        /// </summary>
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Button showPenButton;
        private System.Windows.Forms.Label labelId;
        /// <summary>
        /// Receives the SowId of every sow on the pen that was last shown.
        /// </summary>
        private System.Windows.Forms.ListBox listBox;
        private System.Windows.Forms.Label labelMultiphaseMixture;
        private System.Windows.Forms.Label labelValveStatus;
        private System.Windows.Forms.Label labelFixedQuantity;
        private System.Windows.Forms.Label labelSummation;
        private System.Windows.Forms.Label labelPenDays;
        private System.Windows.Forms.Label labelPercentOfMaxDailyQuantity;
        private System.Windows.Forms.Label labelDistributionQuantityKg;
        private System.Windows.Forms.Label labelDeviationPercent;
        private System.Windows.Forms.Label labelDeviationDays;
        private System.Windows.Forms.Label labelDeviation;
        private System.Windows.Forms.Label labelMixture;
        private System.Windows.Forms.Label labelNoOfPigs;
        private System.Windows.Forms.Label labelNoOfSows;
        private System.Windows.Forms.Label labelWeight;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelPrevGroupId;
        private System.Windows.Forms.Label labelCurve_Id;
        private System.Windows.Forms.Label labelGroup_Id;
        private System.Windows.Forms.Label labelSection_Tid;
        private System.Windows.Forms.Label labelSection_Id;
        private System.Windows.Forms.Label labelFeedingValve_Id;
        private System.Windows.Forms.Label labelActualPigs;
        private System.Windows.Forms.Label labelNodeId;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Methods 
		public ShowASinglePenForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips disposing it.
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}	

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowASinglePenForm));
            this.textBox = new System.Windows.Forms.TextBox();
            this.showPenButton = new System.Windows.Forms.Button();
            this.labelId = new System.Windows.Forms.Label();
            this.labelMultiphaseMixture = new System.Windows.Forms.Label();
            this.labelValveStatus = new System.Windows.Forms.Label();
            this.labelFixedQuantity = new System.Windows.Forms.Label();
            this.labelSummation = new System.Windows.Forms.Label();
            this.labelPenDays = new System.Windows.Forms.Label();
            this.labelPercentOfMaxDailyQuantity = new System.Windows.Forms.Label();
            this.labelDistributionQuantityKg = new System.Windows.Forms.Label();
            this.labelDeviationPercent = new System.Windows.Forms.Label();
            this.labelDeviationDays = new System.Windows.Forms.Label();
            this.labelDeviation = new System.Windows.Forms.Label();
            this.labelMixture = new System.Windows.Forms.Label();
            this.labelNoOfPigs = new System.Windows.Forms.Label();
            this.labelNoOfSows = new System.Windows.Forms.Label();
            this.labelWeight = new System.Windows.Forms.Label();
            this.labelDays = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelPrevGroupId = new System.Windows.Forms.Label();
            this.labelCurve_Id = new System.Windows.Forms.Label();
            this.labelGroup_Id = new System.Windows.Forms.Label();
            this.labelSection_Tid = new System.Windows.Forms.Label();
            this.labelSection_Id = new System.Windows.Forms.Label();
            this.labelFeedingValve_Id = new System.Windows.Forms.Label();
            this.labelActualPigs = new System.Windows.Forms.Label();
            this.listBox = new System.Windows.Forms.ListBox();
            this.labelNodeId = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(8, 8);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(48, 20);
            this.textBox.TabIndex = 5;
            this.textBox.Text = "Enter id";
            // 
            // showPenButton
            // 
            this.showPenButton.Location = new System.Drawing.Point(72, 8);
            this.showPenButton.Name = "showPenButton";
            this.showPenButton.Size = new System.Drawing.Size(75, 20);
            this.showPenButton.TabIndex = 6;
            this.showPenButton.Text = "Show Pen";
            this.showPenButton.Click += new System.EventHandler(this.showPenButton_Click);
            // 
            // labelId
            // 
            this.labelId.Location = new System.Drawing.Point(8, 40);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(408, 16);
            this.labelId.TabIndex = 7;
            this.labelId.Text = "Id";
            // 
            // labelMultiphaseMixture
            // 
            this.labelMultiphaseMixture.Location = new System.Drawing.Point(8, 296);
            this.labelMultiphaseMixture.Name = "labelMultiphaseMixture";
            this.labelMultiphaseMixture.Size = new System.Drawing.Size(408, 16);
            this.labelMultiphaseMixture.TabIndex = 8;
            this.labelMultiphaseMixture.Text = "MultiphaseMixture";
            // 
            // labelValveStatus
            // 
            this.labelValveStatus.Location = new System.Drawing.Point(8, 280);
            this.labelValveStatus.Name = "labelValveStatus";
            this.labelValveStatus.Size = new System.Drawing.Size(408, 16);
            this.labelValveStatus.TabIndex = 9;
            this.labelValveStatus.Text = "ValveStatus";
            // 
            // labelFixedQuantity
            // 
            this.labelFixedQuantity.Location = new System.Drawing.Point(8, 264);
            this.labelFixedQuantity.Name = "labelFixedQuantity";
            this.labelFixedQuantity.Size = new System.Drawing.Size(408, 16);
            this.labelFixedQuantity.TabIndex = 10;
            this.labelFixedQuantity.Text = "FixedQuantity";
            // 
            // labelSummation
            // 
            this.labelSummation.Location = new System.Drawing.Point(8, 248);
            this.labelSummation.Name = "labelSummation";
            this.labelSummation.Size = new System.Drawing.Size(408, 16);
            this.labelSummation.TabIndex = 11;
            this.labelSummation.Text = "Summation";
            // 
            // labelPenDays
            // 
            this.labelPenDays.Location = new System.Drawing.Point(8, 232);
            this.labelPenDays.Name = "labelPenDays";
            this.labelPenDays.Size = new System.Drawing.Size(408, 16);
            this.labelPenDays.TabIndex = 12;
            this.labelPenDays.Text = "PenDays";
            // 
            // labelPercentOfMaxDailyQuantity
            // 
            this.labelPercentOfMaxDailyQuantity.Location = new System.Drawing.Point(8, 216);
            this.labelPercentOfMaxDailyQuantity.Name = "labelPercentOfMaxDailyQuantity";
            this.labelPercentOfMaxDailyQuantity.Size = new System.Drawing.Size(408, 16);
            this.labelPercentOfMaxDailyQuantity.TabIndex = 13;
            this.labelPercentOfMaxDailyQuantity.Text = "PercentOfMaxDailyQuantity";
            // 
            // labelDistributionQuantityKg
            // 
            this.labelDistributionQuantityKg.Location = new System.Drawing.Point(8, 200);
            this.labelDistributionQuantityKg.Name = "labelDistributionQuantityKg";
            this.labelDistributionQuantityKg.Size = new System.Drawing.Size(408, 16);
            this.labelDistributionQuantityKg.TabIndex = 14;
            this.labelDistributionQuantityKg.Text = "DistributionQuantityKg";
            // 
            // labelDeviationPercent
            // 
            this.labelDeviationPercent.Location = new System.Drawing.Point(8, 184);
            this.labelDeviationPercent.Name = "labelDeviationPercent";
            this.labelDeviationPercent.Size = new System.Drawing.Size(408, 16);
            this.labelDeviationPercent.TabIndex = 15;
            this.labelDeviationPercent.Text = "DeviationPercent";
            // 
            // labelDeviationDays
            // 
            this.labelDeviationDays.Location = new System.Drawing.Point(8, 168);
            this.labelDeviationDays.Name = "labelDeviationDays";
            this.labelDeviationDays.Size = new System.Drawing.Size(408, 16);
            this.labelDeviationDays.TabIndex = 16;
            this.labelDeviationDays.Text = "DeviationDays";
            // 
            // labelDeviation
            // 
            this.labelDeviation.Location = new System.Drawing.Point(8, 152);
            this.labelDeviation.Name = "labelDeviation";
            this.labelDeviation.Size = new System.Drawing.Size(408, 16);
            this.labelDeviation.TabIndex = 17;
            this.labelDeviation.Text = "Deviation";
            // 
            // labelMixture
            // 
            this.labelMixture.Location = new System.Drawing.Point(8, 136);
            this.labelMixture.Name = "labelMixture";
            this.labelMixture.Size = new System.Drawing.Size(408, 16);
            this.labelMixture.TabIndex = 18;
            this.labelMixture.Text = "Mixture";
            // 
            // labelNoOfPigs
            // 
            this.labelNoOfPigs.Location = new System.Drawing.Point(8, 120);
            this.labelNoOfPigs.Name = "labelNoOfPigs";
            this.labelNoOfPigs.Size = new System.Drawing.Size(408, 16);
            this.labelNoOfPigs.TabIndex = 19;
            this.labelNoOfPigs.Text = "NoOfPigs";
            // 
            // labelNoOfSows
            // 
            this.labelNoOfSows.Location = new System.Drawing.Point(8, 104);
            this.labelNoOfSows.Name = "labelNoOfSows";
            this.labelNoOfSows.Size = new System.Drawing.Size(408, 16);
            this.labelNoOfSows.TabIndex = 20;
            this.labelNoOfSows.Text = "NoOfSows";
            // 
            // labelWeight
            // 
            this.labelWeight.Location = new System.Drawing.Point(8, 88);
            this.labelWeight.Name = "labelWeight";
            this.labelWeight.Size = new System.Drawing.Size(408, 16);
            this.labelWeight.TabIndex = 21;
            this.labelWeight.Text = "Weight";
            // 
            // labelDays
            // 
            this.labelDays.Location = new System.Drawing.Point(8, 72);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(408, 16);
            this.labelDays.TabIndex = 22;
            this.labelDays.Text = "Days";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 56);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(408, 16);
            this.labelName.TabIndex = 23;
            this.labelName.Text = "Name";
            // 
            // labelPrevGroupId
            // 
            this.labelPrevGroupId.Location = new System.Drawing.Point(8, 392);
            this.labelPrevGroupId.Name = "labelPrevGroupId";
            this.labelPrevGroupId.Size = new System.Drawing.Size(408, 16);
            this.labelPrevGroupId.TabIndex = 24;
            this.labelPrevGroupId.Text = "PrevGroup_Id";
            // 
            // labelCurve_Id
            // 
            this.labelCurve_Id.Location = new System.Drawing.Point(8, 376);
            this.labelCurve_Id.Name = "labelCurve_Id";
            this.labelCurve_Id.Size = new System.Drawing.Size(408, 16);
            this.labelCurve_Id.TabIndex = 25;
            this.labelCurve_Id.Text = "Curve_Id";
            // 
            // labelGroup_Id
            // 
            this.labelGroup_Id.Location = new System.Drawing.Point(8, 360);
            this.labelGroup_Id.Name = "labelGroup_Id";
            this.labelGroup_Id.Size = new System.Drawing.Size(408, 16);
            this.labelGroup_Id.TabIndex = 26;
            this.labelGroup_Id.Text = "Group_Id";
            // 
            // labelSection_Tid
            // 
            this.labelSection_Tid.Location = new System.Drawing.Point(8, 344);
            this.labelSection_Tid.Name = "labelSection_Tid";
            this.labelSection_Tid.Size = new System.Drawing.Size(408, 16);
            this.labelSection_Tid.TabIndex = 27;
            this.labelSection_Tid.Text = "Section_Tid";
            // 
            // labelSection_Id
            // 
            this.labelSection_Id.Location = new System.Drawing.Point(8, 328);
            this.labelSection_Id.Name = "labelSection_Id";
            this.labelSection_Id.Size = new System.Drawing.Size(408, 16);
            this.labelSection_Id.TabIndex = 28;
            this.labelSection_Id.Text = "Section_Id";
            // 
            // labelFeedingValve_Id
            // 
            this.labelFeedingValve_Id.Location = new System.Drawing.Point(8, 312);
            this.labelFeedingValve_Id.Name = "labelFeedingValve_Id";
            this.labelFeedingValve_Id.Size = new System.Drawing.Size(408, 16);
            this.labelFeedingValve_Id.TabIndex = 29;
            this.labelFeedingValve_Id.Text = "FeedingValve_Id";
            // 
            // labelActualPigs
            // 
            this.labelActualPigs.Location = new System.Drawing.Point(8, 448);
            this.labelActualPigs.Name = "labelActualPigs";
            this.labelActualPigs.Size = new System.Drawing.Size(144, 16);
            this.labelActualPigs.TabIndex = 30;
            this.labelActualPigs.Text = "Actual pigs on Pen :";
            // 
            // listBox
            // 
            this.listBox.Location = new System.Drawing.Point(8, 464);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(80, 56);
            this.listBox.TabIndex = 31;
            // 
            // labelNodeId
            // 
            this.labelNodeId.Location = new System.Drawing.Point(8, 424);
            this.labelNodeId.Name = "labelNodeId";
            this.labelNodeId.Size = new System.Drawing.Size(408, 16);
            this.labelNodeId.TabIndex = 32;
            this.labelNodeId.Text = "Node_Id";
            // 
            // ShowASinglePenForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(200, 549);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelNodeId,
																		  this.listBox,
																		  this.labelActualPigs,
																		  this.labelFeedingValve_Id,
																		  this.labelSection_Id,
																		  this.labelSection_Tid,
																		  this.labelGroup_Id,
																		  this.labelCurve_Id,
																		  this.labelPrevGroupId,
																		  this.labelName,
																		  this.labelDays,
																		  this.labelWeight,
																		  this.labelNoOfSows,
																		  this.labelNoOfPigs,
																		  this.labelMixture,
																		  this.labelDeviation,
																		  this.labelDeviationDays,
																		  this.labelDeviationPercent,
																		  this.labelDistributionQuantityKg,
																		  this.labelPercentOfMaxDailyQuantity,
																		  this.labelPenDays,
																		  this.labelSummation,
																		  this.labelFixedQuantity,
																		  this.labelValveStatus,
																		  this.labelMultiphaseMixture,
																		  this.labelId,
																		  this.showPenButton,
																		  this.textBox});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShowASinglePenForm";
            this.Text = "Single Pen";
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Any exception in the try block ends in "ERROR!". This includes non-numeric text such as
		/// the initial "Enter id", which makes Convert.ToInt32 throw a FormatException.
		/// </summary>
		private void showPenButton_Click(object sender, System.EventArgs e)
		{
			int id;
			try 
			{
				id = Convert.ToInt32(textBox.Text);
			
				// A null result leads to the "Not found" branch. The cast throws, and so leads to
				// "ERROR!", if the stored entry is not a Pen.
				Pen myPen = (Pen) PenHolder.Instance.PenNodeList[id];
				if (myPen != null)
				{
                   
					Pen draggedPen  = myPen;

					// The tab runs pad each caption so the values after the colon roughly line up
					// in the fixed-width labels.
					labelId.Text  = "Id\t\t\t\t\t\t\t: " + draggedPen.Id;
					labelName.Text  = "Name\t\t\t\t\t\t\t: " + draggedPen.Name;
					labelDays.Text  = "Days\t\t\t\t\t\t\t: " + draggedPen.Days;
					labelWeight.Text  = "Weight\t\t\t\t\t\t: " + draggedPen.Weight;
					labelNoOfSows.Text  = "NoOfSows\t\t\t\t\t\t: " + draggedPen.NoOfSows;
					labelNoOfPigs.Text  = "NoOfPigs\t\t\t\t\t\t: " + draggedPen.NoOfPigs;
					labelMixture.Text  = "Mixture\t\t\t\t\t\t: " + draggedPen.Mixture;
                    labelDeviation.Text = "Deviation\t\t\t\t\t: " + draggedPen.Deviation;
                    labelDeviationDays.Text = "DeviationDays\t\t\t\t: " + draggedPen.DeviationDays;
                    labelDeviationPercent.Text = "DeviationPercent\t\t\t\t: " + draggedPen.DeviationPercent;
					labelDistributionQuantityKg.Text  = "DistributionQuantityKg\t\t: " + draggedPen.DistributionQuantityKg;
					labelPercentOfMaxDailyQuantity.Text  = "PercentOfMaxDailyQuantity\t: " + draggedPen.PercentOfMaxDailyQuantity;
					labelPenDays.Text  = "PenDays\t\t\t\t\t\t: " + draggedPen.PenDays;
					labelSummation.Text  = "Summation\t\t\t\t\t: " + draggedPen.Summation;
					labelFixedQuantity.Text  = "FixedQuantity\t\t\t\t: " + draggedPen.FixedQuantity;
					// ValveStatus is converted to an int before concatenation, so the label shows
					// a number. If this conversion throws, the labels above keep the new pen's
					// values while the rest keep the old ones.
					labelValveStatus.Text  = "ValveStatus\t\t\t\t\t: " + Convert.ToInt32(draggedPen.ValveStatus);
					labelMultiphaseMixture.Text  = "MultiphaseMixture\t\t\t: " + draggedPen.MultiphaseMixture;
					labelFeedingValve_Id.Text  = "FeedingValve_Id\t\t\t\t: " + draggedPen.FeedingValve_Id;
					labelSection_Id.Text  = "Section_Id\t\t\t\t\t: " + draggedPen.Section_Id;
					labelSection_Tid.Text  = "Section_Tid\t\t\t\t\t: " + draggedPen.Section_tID;
					labelGroup_Id.Text  = "Group_Id\t\t\t\t\t\t: " + draggedPen.Group_ID;
					labelCurve_Id.Text  = "Curve_Id\t\t\t\t\t\t: " + draggedPen.Curve_ID;
					labelPrevGroupId.Text  = "PrevGroup_Id\t\t\t\t\t: " + draggedPen.PrevGroupId;
					labelNodeId.Text = "Node_Id\t\t\t\t\t\t: " + myPen.PcId;

                    // this will fill the current sows with their id s
                    IDictionaryEnumerator iDict = draggedPen.SowHT.GetEnumerator();
                    // The list is cleared only on a successful lookup, so after "Not found" or an
                    // error the previous pen's sows and labels stay on screen.
                    listBox.Items.Clear();
                    while( iDict.MoveNext() )
                    {
                        // Each dictionary value is cast to Sow. Items are added in the
                        // dictionary's enumeration order, not sorted by id.
                        Sow currSow = (Sow) iDict.Value;
                        listBox.Items.Add( currSow.SowId );
                    }
                    
				}
				else
				{
					// Only the text box changes here; the labels are not reset.
					textBox.Text = "Not found";
				}
			} 
			catch (Exception) 
			{
                textBox.Text = "ERROR!";
			}
		}
	}
}
