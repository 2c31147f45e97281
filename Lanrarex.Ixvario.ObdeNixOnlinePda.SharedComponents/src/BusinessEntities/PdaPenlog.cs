/*
 * Serializable log entry for one pen. It holds the count and average weight of dead animals, the
 * count and average weight of moved animals, a move target id, the node ids a move went to and
 * came from, and an optional sow id. The constructor stores its arguments without checks. The
 * entry key is kept apart and set only through its property.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for PdaPenlog.
	/// </summary>
	[Serializable]
	public class PdaPenlog
	{
		/// <summary>
		/// Starts at 0, and no constructor sets it, so every entry built here has key 0 until a
		/// caller assigns one.
		/// </summary>
		private int				pdaPenlogKey			= 0;
		
		private int				penId;
		
		/// <summary>
		/// The default constructor leaves the empty string. The full constructor stores whatever is
		/// passed, null included.
		/// </summary>
		private string			sowId					= "";
		
		private int				noOfDead;
		
		/// <summary>
		/// The average weights are stored as given, and nothing checks them against their counts,
		/// so an average with a count of 0 is accepted.
		/// </summary>
		private double			avgWeightOfDead;
		
		private int				noOfMoved;
		
		private double			avgWeightOfMoved;

		private	int				movedToId;

		private int				movedToNodeId;

		private int				movedFromNodeId;

		#region PenId
		public int PenId
		{
			get
			{
				return penId;
			}
			set
			{
				penId							= value;
			}
		}
		#endregion

		#region SowId
		public string SowId
		{
			get
			{
				return sowId;
			}
			set
			{
				sowId							= value;
			}
		}
		#endregion

		#region NoOfDead
		public int NoOfDead
		{
			get
			{
				return noOfDead;
			}
			set
			{
				noOfDead						= value;
			}
		}
		#endregion

		#region AvgWeightOfDead
		public double AvgWeightOfDead
		{
			get
			{
				return avgWeightOfDead;
			}
			set
			{
				avgWeightOfDead					= value;
			}
		}
		#endregion

		#region NoOfMoved
		public int NoOfMoved
		{
			get
			{
				return noOfMoved;
			}
			set
			{
				noOfMoved						= value;
			}
		}
		#endregion

		#region AvgWeightOfMoved
		public double AvgWeightOfMoved
		{
			get
			{
				return avgWeightOfMoved;
			}
			set
			{
				avgWeightOfMoved				= value;
			}
		}
		#endregion

		#region MovedToId
		public int MovedToId
		{
			get
			{
				return movedToId;
			}
			set
			{
				movedToId					= value;
			}
		}
		#endregion

		#region MovedToNodeId
		public int MovedToNodeId
		{
			get
			{
				return movedToNodeId;
			}
			set
			{
				movedToNodeId					= value;
			}
		}
		#endregion

		#region MovedFromNodeId
		public int MovedFromNodeId
		{
			get
			{
				return movedFromNodeId;
			}
			set
			{
				movedFromNodeId					= value;
			}
		}
		#endregion

		#region PdaPenlogKey
		public int PdaPenlogKey
		{
			get
			{
				return pdaPenlogKey;
			}
			set
			{
				pdaPenlogKey				= value;
			}
		}
		#endregion


		/// <summary>
		/// Copies every argument without range checks and leaves PdaPenlogKey at 0.
		/// </summary>
		public PdaPenlog(
					int				penId,
					string			sowId,
					int				noOfDead,
					double			avgWeightOfDead,
					int				noOfMoved,
					double			avgWeightOfMoved,
					int				movedToId,
					int				movedToNodeId,
					int				movedFromNodeId)
		{
			this.penId							= penId;
			this.sowId							= sowId;
			this.noOfDead						= noOfDead;
			this.avgWeightOfDead				= avgWeightOfDead;
			this.noOfMoved						= noOfMoved;
			this.avgWeightOfMoved				= avgWeightOfMoved;
			this.movedToId						= movedToId;
			this.movedToNodeId					= movedToNodeId;
			this.movedFromNodeId				= movedFromNodeId;
		}

		public PdaPenlog()
		{
		}
	}
}
