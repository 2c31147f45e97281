namespace Model
{
	public class SowNode
	{
		private Lanrarex.Ixvario.PDBServer.BusinessEntities.Sow sow;
		private int processControllerId;

		

		/// <summary>
		/// The sow is kept together with the controller it was read from, given as pdbId.
		/// </summary>
		public SowNode( Lanrarex.Ixvario.PDBServer.BusinessEntities.Sow sow , int pdbId )
		{
			this.sow = sow;
			this.processControllerId =  pdbId;
		}

		 
		public Lanrarex.Ixvario.PDBServer.BusinessEntities.Sow Sow
		{
			get
			{
				return sow;
			}
			set
			{
				sow = value;
			}
		}

		public int ProcessControllerId
		{
			get
			{
				return processControllerId;
			}
			set
			{
				processControllerId = value;
			}
		}
	}
}
