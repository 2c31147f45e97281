/*
 * Holds the state of one PDB node: its server interface, ids, farm and controller names, a
 * language table, a scale count, a user data list and five slots for timestamped manual
 * operations. The server, controller id, farm, plant type and controller name are fixed by the
 * constructor and read-only. PdbId, language, scale count, user data and the five slots can be
 * replaced through their setters.
 */
using ComInterfaces;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Model
{
	/// <summary>
	/// PDB Node that stores the data associated with the PDB Node
	/// </summary>
	public class PdbNode
	{
		private IGuiServiceInterface pdbServer ;
		private int processControllerId; 
		private ProcessControllerType plantType ;
		private int farmId ;
		private string processControllerName ;		
		private int pdbId ;
		private System.Collections.Hashtable curLanguageHT;
		private string language;
		/// <summary>
		/// Not set by the constructor, so it stays 0 until assigned, and nothing here ties it to
		/// how many scale slots are filled.
		/// </summary>
		private int noOfScales;

		/// <summary>
		/// Each slot is null until a caller assigns it.
		/// </summary>
		private ManualOperationWithTimestamp manualOperationScale1;
		private ManualOperationWithTimestamp manualOperationScale2;
		private ManualOperationWithTimestamp manualOperationScale3;
		private ManualOperationWithTimestamp manualOperationScale4;
		private ManualOperationWithTimestamp manualOperationScale5;

		/// <summary>
		/// Created with the node, so UserDataAL only returns null if a caller sets it to null.
		/// </summary>
		private System.Collections.ArrayList userDataAL = new System.Collections.ArrayList();
		private string farmName = "";

		public PdbNode ( IGuiServiceInterface pdbServer, int pdbId, string farmName, int farmId, ProcessControllerType plantType, string processControllerName)
		{
			this.pdbServer  = pdbServer ;			
			this.pdbId = pdbId;
			this.farmName = farmName ;
			this.farmId = farmId;
			this.plantType = plantType ;
			this.processControllerName = processControllerName;
			// The table starts empty, while Language stays null until it is set.
			this.curLanguageHT = new System.Collections.Hashtable();
			// Starts equal to the id passed as pdbId, like PdbId, but only PdbId has a setter, so
			// the two can differ after PdbId is changed.
			this.processControllerId = pdbId;  
		}

		public IGuiServiceInterface PdbServer
		{
			get
			{
				return pdbServer;
			}


		}
		public int ProcessControllerId
		{
			get
			{
				return processControllerId;
			}


		}
		public int FarmId
		{
			get
			{
				return farmId;
			}
		}
		public string FarmName
		{
			get
			{
				return farmName;
			}
		}
		public ProcessControllerType PlantType
		{
			get
			{
				return plantType;
			}
		}

		public int PdbId
		{
			get
			{
				return this.pdbId;
			}
			set
			{
				this.pdbId = value ;
			}
		}
		public System.Collections.Hashtable CurLanguageHT
		{
			get
			{
				return this.curLanguageHT;
			}
			// Replaces the whole table, so code still holding the previous reference keeps seeing
			// the old contents.
			set
			{
				this.curLanguageHT = value;
			}
		}
		public string Language
		{
			get
			{
				return this.language;
			}
			set
			{
				this.language = value;
			}
		}

		public int NoOfScales
		{
			get
			{
				return this.noOfScales;
			}
			set
			{
				this.noOfScales = value;
			}
		}
		/// <summary>
		/// Reads the same plantType field as PlantType, so the two properties always return the
		/// same value.
		/// </summary>
		public ProcessControllerType PdaPlantType
		{
			get
			{
				return plantType;
			}
		}
		public string ProcessControllerName
		{
			get
			{
				return this.processControllerName;
			}
		}
		public System.Collections.ArrayList UserDataAL
		{
			get
			{
				return this.userDataAL;
			}
			set
			{
				this.userDataAL = value;
			}
		}

		public ManualOperationWithTimestamp ManualOperationScale1
		{
			get
			{
				return this.manualOperationScale1;
			}
			// Assigning a new wrapper here does not update its timestamp; only the wrapper's
			// constructor and its ManualOperation setter do that.
			set
			{
				this.manualOperationScale1 = value;
			}
		}

		public ManualOperationWithTimestamp ManualOperationScale2
		{
			get
			{
				return this.manualOperationScale2;
			}
			set
			{
				this.manualOperationScale2 = value;
			}
		}

		public ManualOperationWithTimestamp ManualOperationScale3
		{
			get
			{
				return this.manualOperationScale3;
			}
			set
			{
				this.manualOperationScale3 = value;
			}
		}

		public ManualOperationWithTimestamp ManualOperationScale4
		{
			get
			{
				return this.manualOperationScale4;
			}
			set
			{
				this.manualOperationScale4 = value;
			}
		}

		public ManualOperationWithTimestamp ManualOperationScale5
		{
			get
			{
				return this.manualOperationScale5;
			}
			set
			{
				this.manualOperationScale5 = value;
			}
		}
	}
}
