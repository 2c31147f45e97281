/*
 * Connects the server's clients to the process-controller (PDB) servers behind a farm agent. A
 * lazily created singleton wires its handlers to server-change and PDACallback events, then
 * connects to the farm agent in its constructor. Calls from the PDA, the web service and the
 * online PDA are parsed into Pen, PenLog and Sow entities and routed to the right controller with
 * serverCom.getPdb. The Pen in each controller's Result is then mirrored into PenHolder.
 * Controller pushes flow the other way through the callback handlers, which update PenHolder and
 * the alarm, clock and operation holders. StartHolder fills pdbIds and the lock-guarded PdbNode
 * table at start, and ServerCom_pdbChanged keeps both current as controllers start and stop.
 */
using System;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows.Forms;

using Server_Communicator;
using Model;

using ComInterfaces;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using Result = Lanrarex.Ixvario.PDBServer.BusinessEntities.Result;
using OperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode;

namespace PDA_Server
{
	/// <summary>
	/// PDBHandler is a singleton class created to wrap the functionality concerning communication with the servers.
	/// </summary>
	public class PDBHandler
	{
		#region Private Vars
		/// <summary>
		/// The one shared instance. It is created inside the Instance getter under syncRoot on
		/// first access and is never replaced afterwards.
		/// </summary>
		private static PDBHandler instance;

		/// <summary>
		/// Farm-agent proxy built from XmlHandler.Instance.FarmId. getPdb resolves a controller id
		/// to its IGuiServiceInterface, and a null result is treated as an offline controller
		/// throughout. getAllPdbs returns the current node list.
		/// </summary>
		private PDAServerCommunicator serverCom;
		/// <summary>
		/// A single callback object shared by every controller. ServerCom_pdbChanged attaches it
		/// after a successful login, and the constructor wires its events to the handlers in the
		/// Events region. One set of handlers therefore serves all controllers, which are told
		/// apart by the id argument each event carries.
		/// </summary>
		private PDACallback callback = new PDACallback();
		/// <summary>
		/// Static so that it exists before any instance and can guard the first construction.
		/// </summary>
		private static object syncRoot = new Object();

		private Logger logger = Logger.Instance;

		/// <summary>
		/// Ids of connected controllers. StartHolder replaces the list wholesale. After that,
		/// ServerCom_pdbChanged adds an id on a successful login and removes it when a controller
		/// stops.
		/// </summary>
		private ArrayList pdbIds = new ArrayList();
		/// <summary>
		/// Maps PdbId to PdbNode. Only updatePdbNodeList writes to it, and every read or write
		/// holds its SyncRoot, so getPdbNode and getAllPdbNodes never see a half-applied refresh.
		/// </summary>
		private Hashtable pdbNodesHT = new Hashtable();
		#endregion

		#region Constructor
		/// <summary>
		/// A Constructor used on creation.
		/// </summary>
		private PDBHandler() 
		{ 
			//Creates an instance of the PDAServerCommunicator and enlists feedback events
			this.serverCom = new PDAServerCommunicator(XmlHandler.Instance.FarmId);
			// The handler is wired before connectToFarmAgent below, so a server-change
			// notification raised once the connection exists already has a receiver.
			this.serverCom.pdbChanged += new PDAServerCommunicator.PdbChanged(this.ServerCom_pdbChanged);

			// These events fire only for controllers the callback has been attached to, which
			// happens in ServerCom_pdbChanged after login.
			this.callback.penReceived += new PDACallback.PenReceived(this.Callback_penReceived);
			this.callback.sowUpdateReceived += new PDACallback.SowUpdateReceived(this.Callback_sowUpdateReceived);
			this.callback.sowInsertReceived += new PDACallback.SowInsertReceived(this.Callback_sowInsertReceived);
			this.callback.sowDeleteReceived += new PDACallback.SowDeleteReceived(this.Callback_sowDeleteReceived);
			this.callback.programlineStatusReceived += new PDACallback.ProgramlineStatusReceived(this.Callback_programlineStatusReceived);
			this.callback.addNewHardAlarm += new PDACallback.AddNewHardAlarm(this.callback_addNewHardAlarm);
			this.callback.addNewSoftAlarm += new PDACallback.AddNewSoftAlarm(this.callback_addNewSoftAlarm);
			this.callback.pdbClockChanged += new PDACallback.ClockChanged(this.callback_clockChanged);
			this.callback.pdbProgramClockChanged += new PDACallback.ProgramClockChanged(this.callback_programClockChanged);
			this.callback.pdbOperationModeChanged += new PDACallback.OperationModeChanged(this.callback_OperationModeChanged);
			this.callback.pdbManualOperationChanged += new PDACallback.ManualOperationChanged(this.callBack_ManualOperationChanged);

			//Enlist client and drop out again to find out which server to use
			this.serverCom.connectToFarmAgent(StartPdaServiceInterface.Instance.ServerPort);
		}
		#endregion

		#region Public Get/Set - Access to private vars
		/// <summary>
		/// The singleton design pattern property to get current instance. 
		/// Creates an instance if one does not exist.
		/// </summary>
		public static PDBHandler Instance
		{
			get
			{
				// The lock is taken on every access, not only the first. Checking for null inside
				// it keeps two threads from both running the constructor, which connects to the
				// farm agent, so the first caller pays for that connection.
				lock(syncRoot) 
				{
					if (instance == null) 
					{
						instance = new PDBHandler();			
					}
					return instance; 
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the list of PDBId's
		/// </summary>
		public ArrayList PdbIds
		{
			get 
			{
				return this.pdbIds;
			}
			set
			{
				// Replaces the list reference; code that still holds the previous list keeps
				// seeing its old contents.
				this.pdbIds = value;
			}
		}

		/// <summary>
		/// Gets the list of PdbNodes from Farm Agent
		/// </summary>
		public ArrayList PdbNodeListAL
		{
			get 
			{
				// Not cached: each read asks the farm agent again through serverCom, and the
				// result is independent of pdbNodesHT.
				return this.serverCom.getAllPdbs();
			}
		}
		
		/// <summary>
		/// Gets a PdbNode spefified by the pdbId
		/// </summary>
		/// <param name="pdbId">PdbNode for PdbId</param>
		/// <returns>PdbNode pdb</returns>
		public PdbNode getPdbNode(int pdbId)
		{
			PdbNode pdb;
			// Hashtable's indexer yields null for a missing key, so an unknown id returns null
			// rather than throwing; callBack_ManualOperationChanged relies on that to ignore
			// unknown controllers.
			lock(this.pdbNodesHT.SyncRoot)
			{
				pdb = (PdbNode) this.pdbNodesHT[pdbId];
			}
			return pdb;
		}

		/// <summary>
		/// Gets a list of all PdbNodes
		/// </summary>
		/// <returns>ArrayList pdbList - List of all PdbNodes</returns>
		public ArrayList getAllPdbNodes()
		{
			// Copies the values under the lock so the caller can iterate while updatePdbNodeList
			// changes the table. The PdbNode objects themselves are shared, not copied.
			ArrayList pdbList = new ArrayList();
			lock(this.pdbNodesHT.SyncRoot)
			{
				foreach(PdbNode pdb in pdbNodesHT.Values)
				{
					pdbList.Add(pdb);
				}
			}
			return pdbList;
		}

		/// <summary>
		/// Updates the internal list of PdbNodes
		/// This is run from StartHolder and when a ServerCom_pdbChanged event occurs
		/// </summary>
		private void updatePdbNodeList()
		{
			// Fetched before taking the lock, so the farm-agent call does not hold up readers of
			// the table. Example: the table holds ids 1 and 2 and the agent returns 2 and 3. Node
			// 3 is loaded and staged in pdbNewHT, and node 1 is staged in pdbRemoveHT. Then 1 is
			// removed and 3 is added. Node 2 keeps its existing object, and the freshly fetched
			// node 2 is discarded.
			ArrayList pdbNodeListUpdated = PdbNodeListAL;		// New PdbNodeList
			Hashtable pdbNewHT = new Hashtable();		// Pdb's to add to PdbNodesHT
			Hashtable pdbRemoveHT = new Hashtable();	// Pdb's to remove from PdbNodesHT
			bool found;

			// Loop through the new pdbNodeList to see which pdb's have been added - stores them in pdbNewHT
			lock(this.pdbNodesHT.SyncRoot)
			{
				// Both scans only stage changes; the table is modified after them. An exception
				// thrown while loading a new node therefore leaves pdbNodesHT unchanged and
				// propagates to the caller, whose catch logs it.
				foreach(PdbNode pdbUpdated in pdbNodeListUpdated)
				{
					//Check if the pdbNode already exist in PdbNodesHT
					if(!this.pdbNodesHT.ContainsKey(pdbUpdated.PdbId))
					{
						//The PdbNode was new, add it
						setPdbNodeLanguageHT(pdbUpdated);
						// Users, languages and scale count are loaded only for ids not yet in the
						// table. A node already present is never reloaded, so the user list
						// appended by setAllUsersOnPdbNode is built once per node object. These
						// remote calls run while the table lock is held.
						setAllUsersOnPdbNode(pdbUpdated);
						setNumberOfScales(pdbUpdated);
						// A duplicate PdbId in the agent's list makes this Add throw, which aborts
						// the whole refresh before the table changes.
						pdbNewHT.Add(pdbUpdated.PdbId, pdbUpdated);
					}
				}
		
				// Loop through the pdbNodesHT to see which pdb's have been removed - stores them in pdbRemoveHT
				foreach(PdbNode pdbRunning in pdbNodesHT.Values)
				{
					found = false;
					// Linear search of the fresh list for each cached node; nodes are matched by
					// PdbId only.
					foreach(PdbNode pdbUpdated in pdbNodeListUpdated)
					{
						if(pdbUpdated.PdbId == pdbRunning.PdbId)
						{
							found = true;
							break;
						}
					}
					if(!found)
					{
						// Staged in a second table for the same enumeration reason; the node
						// object itself is simply dropped from pdbNodesHT below.
						pdbRemoveHT.Add(pdbRunning.PdbId, pdbRunning);
					}
				}

				// Remove all PdbNodes in pdbRemoveHT
				foreach(PdbNode pdb in pdbRemoveHT.Values)
				{
					this.pdbNodesHT.Remove(pdb.PdbId);
				}

				// Save all consecutive changes to PdbNodes in the PdbNodesHT
				foreach(PdbNode pdb in pdbNewHT.Values)
				{
					// Manual-operation objects are attached just before insertion, so every node
					// in the table has had them requested. Failures inside are swallowed, so the
					// insertion still happens.
					this.setPdbNodeManualOperationObjects(pdb);
					this.pdbNodesHT.Add(pdb.PdbId, pdb);
				}
			}
		}

		/// <summary>
		/// Constructs the PdbNode's with the necessary ManualOperation objects in PdbNode.TimestampVariable
		/// </summary>
		/// <param name="pdbNode">pdbNode to be injected</param>
		private void setPdbNodeManualOperationObjects(PdbNode pdbNode)
		{
			// Scales 1 to 5 are requested in order regardless of NoOfScales. The first call that
			// throws ends the block, so the scales after it keep whatever value they held before,
			// and the exception is discarded.
			try
			{
				pdbNode.ManualOperationScale1 = new ManualOperationWithTimestamp
					((ManualOperation) pdbNode.PdbServer.getManualOperation(1).EntityObject);
				pdbNode.ManualOperationScale2 = new ManualOperationWithTimestamp
					((ManualOperation) pdbNode.PdbServer.getManualOperation(2).EntityObject);
				pdbNode.ManualOperationScale3 = new ManualOperationWithTimestamp
					((ManualOperation) pdbNode.PdbServer.getManualOperation(3).EntityObject);
				pdbNode.ManualOperationScale4 = new ManualOperationWithTimestamp
					((ManualOperation) pdbNode.PdbServer.getManualOperation(4).EntityObject);
				pdbNode.ManualOperationScale5 = new ManualOperationWithTimestamp
					((ManualOperation) pdbNode.PdbServer.getManualOperation(5).EntityObject);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Ensures that a new added PdbNode has its language hashtable set
		/// </summary>
		/// <param name="pdbNode">PdbNode to be injected with language hashtable</param>
		private void setPdbNodeLanguageHT(PdbNode pdbNode)
		{
			// Only an empty language table on a node with a server proxy is filled; an already
			// populated table is kept as it is.
			if(pdbNode.CurLanguageHT.Count == 0 && pdbNode.PdbServer != null)
			{
				pdbNode.CurLanguageHT = pdbNode.PdbServer.getHashLanguages();
			}
		}

		/// <summary>
		/// Ensures that a new added PdbNode has all its users injected
		/// </summary>
		/// <param name="pdbNode">PdbNode to be injected with user data</param>
		private void setAllUsersOnPdbNode(PdbNode pdbNode)
		{
			// Appends to UserDataAL without clearing it. Each password goes through
			// EncrypterFacade.encryptString before it is stored on the node.
			UserList users = (UserList) pdbNode.PdbServer.getAllUserData().EntityObject;
			foreach(Lanrarex.Ixvario.PDBServer.BusinessEntities.UserData user in users.List)
			{
				pdbNode.UserDataAL.Add(new Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities.UserData
					(user.UserId, user.UserName, EncrypterFacade.Instance.encryptString(user.UserPassword)));
			}
			// The record for user id 0 is fetched and appended separately after the list. It is
			// present on the node even if getAllUserData leaves it out, and appears twice if that
			// list includes it.
			Lanrarex.Ixvario.PDBServer.BusinessEntities.UserData administrator = (Lanrarex.Ixvario.PDBServer.BusinessEntities.UserData) pdbNode.PdbServer.getUserData(0).EntityObject;
			pdbNode.UserDataAL.Add(new Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities.UserData
				(administrator.UserId, administrator.UserName, 
				EncrypterFacade.Instance.encryptString(administrator.UserPassword)));
		}

		/// <summary>
		/// Sets the number of scales on a PdbNode, this info is used for manual operation
		/// </summary>
		/// <param name="pdbNode">The PdbNode to get data from</param>
		private void setNumberOfScales(PdbNode pdbNode)
		{
			// When the setting call fails, nothing is changed and NoOfScales keeps its prior
			// value. Only a successful result goes on to select a rule by PlantType.
			Result result = pdbNode.PdbServer.getPlantDefinitionSetting();

			if(result.Succeed)
			{
				// This plant type takes the scale count straight from the plant definition
				// setting's NumberOfScales.
				if(pdbNode.PlantType == ProcessControllerType.FUJARASONIC)
				{
					pdbNode.NoOfScales = ((PlantDefinitionSetting) result.EntityObject).NumberOfScales;
				}
				else if(pdbNode.PlantType == ProcessControllerType.OBDENIX)
				{
					// This branch scans definition list 1 for marker components in priority order.
					// A visible MILL_BUFFER_SILO gives 3, then MILL_HORIZONTAL or MILL_DIAGONAL
					// gives 2, then MILL_OVERCONTAINER gives 1, and 1 is the fallback.
					PlantDefinitionList plantDefinitionList
						= (PlantDefinitionList) pdbNode.PdbServer.getPlantDefinition(1).EntityObject;

					// Each scan stops at the first entry with the wanted name, visible or not.
					// Example: the list has MILL_BUFFER_SILO with Visible 0 and a visible
					// MILL_DIAGONAL. The first scan breaks without setting anything, the
					// horizontal scan finds nothing, and the diagonal scan sets 2.
					foreach(PlantDefinition plantDefinition in plantDefinitionList.List)
					{
						if(plantDefinition.ComponentName == "MILL_BUFFER_SILO")
						{
							if(plantDefinition.Visible == 1)
							{
								pdbNode.NoOfScales = 3;
							}
							break;
						}
					}
					// The later scans run only while NoOfScales is still 0, so the priority order
					// depends on the node arriving with 0; a nonzero value already on the node
					// skips them.
					if(pdbNode.NoOfScales == 0)
					{
						foreach(PlantDefinition plantDefinition in plantDefinitionList.List)
						{
							if(plantDefinition.ComponentName == "MILL_HORIZONTAL")
							{
								if(plantDefinition.Visible == 1)
								{
									pdbNode.NoOfScales = 2;
								}
								break;
							}
						}
					}
					if(pdbNode.NoOfScales == 0)
					{
						foreach(PlantDefinition plantDefinition in plantDefinitionList.List)
						{
							if(plantDefinition.ComponentName == "MILL_DIAGONAL")
							{
								if(plantDefinition.Visible == 1)
								{
									pdbNode.NoOfScales = 2;
								}
								break;
							}
						}
					}
					if(pdbNode.NoOfScales == 0)
					{
						foreach(PlantDefinition plantDefinition in plantDefinitionList.List)
						{
							if(plantDefinition.ComponentName == "MILL_OVERCONTAINER")
							{
								if(plantDefinition.Visible == 1)
								{
									pdbNode.NoOfScales = 1;
								}
								break;
							}
						}
					}
					// No visible marker component was found, so the node gets one scale.
					if(pdbNode.NoOfScales == 0)
					{
						pdbNode.NoOfScales = 1;
					}
				}
				else
				{
					// Any plant type other than the two handled above is given one scale.
					pdbNode.NoOfScales = 1;
				}
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// This method sets up the PDB-server and the PDB-handler.
		/// </summary>
		/// <returns></returns>
		public bool StartHolder()
		{
			try
			{	
				// Ids are taken before the node table is refreshed. An exception in either step is
				// logged and reported as false, and pdbIds may already have been replaced by then.
				this.PdbIds = this.serverCom.getAllPdbIds();
				updatePdbNodeList();
				
				return true;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("StartHolder in PDBHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// This method is called when the client wants to send a pen data to the server.
		/// </summary>
		/// <param name="penString"></param>
		/// <returns></returns>
		public bool SynchronizePenDataFromPDA(string penString)
		{
			// Declared outside the try so the catch can name the controller. It stays 0 if parsing
			// fails before the last field is read.
			int currentPdbId = 0;

			try
			{
				char[] splitter = {';'};
				// Expects 14 semicolon-separated fields: id, name, days, weight, sows, pigs,
				// deviation, deviation days, deviation percent, fixed quantity, valve status,
				// curve id, group id and controller id. Example:
				// "12;P12;30;25;1;10;+;0;0;0;1;3;2;4" updates pen 12 on controller 4. Fewer fields
				// throw IndexOutOfRangeException, which is caught below; extra fields are ignored.
				string[] penStringSplit = penString.Split(splitter);

				Pen pen = new Pen();
				pen.Id = Convert.ToInt32(penStringSplit[0]);
				pen.Name = penStringSplit[1];
				pen.Days = Convert.ToInt32(penStringSplit[2]);
				pen.Weight = GeneralFunctions.ConvertStringToDouble(penStringSplit[3]);
				pen.NoOfSows = Convert.ToInt32(penStringSplit[4]);
				pen.NoOfPigs = Convert.ToInt32(penStringSplit[5]);	
				// Convert.ToChar on a string accepts exactly one character; an empty or longer
				// field throws, and the whole call returns false.
				pen.Deviation = Convert.ToChar(penStringSplit[6]);
				pen.DeviationDays = Convert.ToInt32(penStringSplit[7]);
				pen.DeviationPercent = Convert.ToInt32(penStringSplit[8]);
				pen.FixedQuantity = GeneralFunctions.ConvertStringToDouble(penStringSplit[9]);
				pen.ValveStatus = (FEEDINGVALVE_STATUS) Convert.ToInt32(penStringSplit[10]);
				pen.Curve_ID = Convert.ToInt32(penStringSplit[11]);
				pen.Group_ID = Convert.ToInt32(penStringSplit[12]);

				// The controller id is the last field and is parsed only after all pen fields, so
				// a malformed pen field fails before any controller is contacted.
				currentPdbId = Convert.ToInt32(penStringSplit[13]);

				// A null proxy is logged as an offline controller and false is returned without
				// contacting any server.
				IGuiServiceInterface pdbServerToBeUpdated = this.serverCom.getPdb(currentPdbId);
				
				if (pdbServerToBeUpdated != null)
				{
					// The pen is sent whole and success is read only from the Result's Succeed
					// flag. PenHolder is not updated here.
					Result updatePenResult = pdbServerToBeUpdated.updatePenFromImportExportServer(pen, true);

					//Check if the update till the right pen succeeded
					if(!updatePenResult.Succeed)
					{
                        logger.LogALineToErrorFile("SynchronizePenLogDataFromPDA in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
						return false;
					}
					return true;
				}
				logger.LogALineToErrorFile("SynchronizePenDataFromPDA tried to use the offline ProcessController " + currentPdbId.ToString() + ".");
				return false;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SynchronizePenDataFromPDA in PDBHandler catched an Exception while using ProcessControllerId " + currentPdbId.ToString() + ":");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// This method is called when the client wants to send a pen data to the server.
		/// </summary>
		/// <param name="pen"></param>
		/// <returns></returns>
		public bool SynchronizePenDataFromWebService(Pen pen)
		{
			// Same flow as the PDA variant, except the pen arrives already built and the target
			// controller comes from its PcId.
			int currentPdbId = 0;

			try
			{
				currentPdbId = pen.PcId;

				IGuiServiceInterface pdbServerToBeUpdated = this.serverCom.getPdb(currentPdbId);
				
				if (pdbServerToBeUpdated != null)
				{
					Result updatePenResult = pdbServerToBeUpdated.updatePenFromImportExportServer(pen, true);

					//Check if the update till the right pen succeeded
					if(!updatePenResult.Succeed)
					{
						logger.LogALineToErrorFile("SyncronizePenDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
						return false;
					}
					return true;
				}
				logger.LogALineToErrorFile("SyncronizePenDataFromWebService tried to use the offline ProcessController " + currentPdbId.ToString() + ".");
				return false;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SyncronizePenDataFromWebService in PDBHandler catched an Exception while using ProcessControllerId " + currentPdbId.ToString() + ":");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// This method is called when an online PDA wants to send a pen data to the server.
		/// </summary>
		/// <param name="pdaPen"></param>
		/// <returns></returns>
		public bool SynchronizePenDataFromOnlinePda(PdaPen pdaPen)
		{
			// The conversion runs before the delegate's try block, so an exception from
			// convertPdaPenToBusinessEntitiesPen reaches this method's caller instead of turning
			// into false.
			return this.SynchronizePenDataFromWebService(PenHolder.Instance.convertPdaPenToBusinessEntitiesPen(pdaPen));
		}

		/// <summary>
		/// This method is called when the client wants to send a pen log data to the server.
		/// </summary>
		/// <param name="penLogString"></param>
		/// <returns></returns>
		public bool SynchronizePenLogDataFromPDA(string penLogString)
		{
			int currentPdbId = 0;
			try
			{
				char[] splitter = {';'};
				// Expects 10 fields: pen id, sow id, dead count, average dead weight, moved count,
				// average moved weight, moved-to pen, moved-to controller, moved-from controller
				// and timestamp. The timestamp is stored as text, unparsed.
				string[] penLogStringSplit = penLogString.Split(splitter);

				PenLog penLog = new PenLog();
				penLog.PenId = Convert.ToInt32(penLogStringSplit[0]);
				penLog.SowId = penLogStringSplit[1];
				penLog.NoOfDead = Convert.ToInt32(penLogStringSplit[2]);
				penLog.AvgWeightOfDead = GeneralFunctions.ConvertStringToDouble(penLogStringSplit[3]);
				penLog.NoOfMoved = Convert.ToInt32(penLogStringSplit[4]);
				penLog.AvgWeightOfMoved = GeneralFunctions.ConvertStringToDouble(penLogStringSplit[5]);
				penLog.MovedToId = Convert.ToInt32(penLogStringSplit[6]);
				penLog.MovedToNodeId = Convert.ToInt32(penLogStringSplit[7]);
				penLog.MovedFromNodeId = Convert.ToInt32(penLogStringSplit[8]);
				penLog.TimeStamp = penLogStringSplit[9];

				// Routed by the moved-from controller. Only the log is inserted: the moved-to
				// controller is not contacted, and no pen or sow is changed, unlike the
				// web-service variant.
				currentPdbId = penLog.MovedFromNodeId;
				
				IGuiServiceInterface pdbServerToBeUpdated = this.serverCom.getPdb(currentPdbId);
				
				if (pdbServerToBeUpdated != null)
				{	
					// insertPenLog returns a plain bool, unlike the Result-returning calls used
					// elsewhere.
					if(!pdbServerToBeUpdated.insertPenLog(penLog))
					{
						logger.LogALineToErrorFile("SynchronizePenLogDataFromPDA in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
						return false;
					}
					return true;
				}
				logger.LogALineToErrorFile("SyncronizePenLogDataFromPDA tried to use the offline ProcessController " + currentPdbId.ToString() + ".");
				return false;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SynchronizePenLogDataFromPDA in PDBHandler catched an Exception while using ProcessControllerId " + currentPdbId.ToString() + ":");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);	
				return false;
			}
		}

		/// <summary>
		/// This method is called when the client wants to send a pen log data to the server.
		/// </summary>
		/// <param name="penLog"></param>
		/// <returns></returns>
		public bool SynchronizePenLogDataFromWebService(PenLog penLog)
		{
			// Both ids live outside the try so the catch line can report them; either stays 0 if
			// the failure comes before it is set.
			int currentPdbId = 0;
			int movedToPdbId = 0;
			
			try
			{
				currentPdbId = penLog.MovedFromNodeId;

				//Find the ComInterface to the moved from PdbNode
				IGuiServiceInterface curPdbServer = this.serverCom.getPdb(currentPdbId);
				// The source controller must be online before anything is changed.
				if(curPdbServer == null)
				{
					logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService tried to use the offline ProcessController " + currentPdbId.ToString() + ".");
					return false;
				}

				// Find the ComInterface to the moved to pdbNode
				IGuiServiceInterface movedToPdbServer;
				// Only a positive node id names a destination. That controller must then be online
				// too; otherwise false is returned before any change. With no destination,
				// movedToPdbServer stays null.
				if(penLog.MovedToNodeId > 0)
				{
					movedToPdbId = penLog.MovedToNodeId;
					movedToPdbServer = this.serverCom.getPdb(movedToPdbId);
					if (movedToPdbServer == null)
					{
						logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService tried to use the offline ProcessController " + movedToPdbId.ToString() + ".");
						return false;
					}
				}
				else
				{
					movedToPdbServer = null;
				}

				// Clone existing pen before updating it, do a last sanity check on the pen in the log 
				Pen orgPen = PenHolder.Instance.GetPen(penLog.PenId, penLog.MovedFromNodeId);
				
				if(orgPen != null)
				{
					// Cloned so the pen branch can write the source pen back if the destination
					// rejects its update.
					orgPen = orgPen.clone();
					Pen penA = null;
					Pen penB = null;

					// If penlog regards a sow, those actions must be done first
					if(penLog.SowId != "")
					{
						// reqSow carries the cached sow's bookkeeping fields into the request. If
						// PenHolder has no such sow, those fields keep Sow's defaults.
						Sow reqSow = new Sow();

						Sow origSow = PenHolder.Instance.GetSow(penLog.SowId);
						if(origSow != null)
						{
							reqSow.NexttID = origSow.NexttID;
							reqSow.OprAf = origSow.OprAf;
							reqSow.OprDatoTid = origSow.OprDatoTid;
							reqSow.PrevtID = origSow.PrevtID;
							reqSow.RecStatus = origSow.RecStatus;
							reqSow.RetAf = origSow.RetAf;
							reqSow.RetDatoTid = origSow.RetDatoTid;
							reqSow.Tid = origSow.Tid;
						}

						// Find the resource pen (the pen the sow exists on)
						Pen curPen = PenHolder.Instance.GetPenNodeViaSow(penLog.SowId);
						// res is reassigned by each server call below, and each ReplacePen call
						// takes the Pen from the latest one.
						Result res = new Result();

						// The cases are exclusive and checked in order: deaths remove the sow;
						// otherwise a positive MovedToId moves it; otherwise the sow is placed on
						// the log's own pen. Example: NoOfDead 1 with MovedToId 5 is handled only
						// as a death.
						if(penLog.NoOfDead > 0)
						{
							bool penHasChanged = false;

							reqSow.SowId = penLog.SowId;
							reqSow.PenId = penLog.PenId;

							// With no known pen for the sow, nothing is sent, and the method
							// returns true without inserting the pen log.
							if(curPen != null)
							{
								// PenHolder has the sow on a different pen than the log says. The
								// delete is redirected to that pen, and on the same-controller
								// path the SOW_DOES_NOT_EXIST_LOCALLY alarm is raised only in this
								// case.
								if(curPen.Id != reqSow.PenId)
								{
									penHasChanged = true;
								}

								// The sow is on the source controller, so the delete, the alarm
								// and the pen log all go to curPdbServer.
								if(curPen.PcId == currentPdbId)
								{
									if(penHasChanged)
									{
										reqSow.PenId = curPen.Id;
									}

									res = curPdbServer.deleteSowFromWeb(reqSow, false);

									if(res.Succeed)
									{
										if(penHasChanged)
										{
											curPdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_DOES_NOT_EXIST_LOCALLY, reqSow.SowId, 0, curPen.Id, 0);
										}
									}
									
									if(!res.Succeed)
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
										return false;
									}

									// Reached only on success. The pen log is inserted after the
									// sow change, and a failure there is logged without changing
									// the return value.
									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

									if(!curPdbServer.insertPenLog(penLog))
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
									}
								}
								else
								{
									// The sow lives on another controller. The delete, the alarm
									// and the pen log all go to that controller, and the alarm is
									// raised on every successful delete, not only when the pen
									// differs.
									if(penHasChanged)
									{
										reqSow.PenId = curPen.Id;
									}

									IGuiServiceInterface resourcePdbServer = serverCom.getPdb(curPen.PcId);
									res = resourcePdbServer.deleteSowFromWeb(reqSow, false);

									if(res.Succeed)
									{
										resourcePdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_DOES_NOT_EXIST_LOCALLY, reqSow.SowId, 0, curPen.Id, 0);
									}
									else
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + curPen.PcId.ToString() + ".");
										return false;
									}
									
									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

									if(!resourcePdbServer.insertPenLog(penLog))
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + curPen.PcId.ToString() + ".");
									}
								}
							}
						}
						// Handle moving
						else if(penLog.MovedToId > 0)
						{
							// The target is pen MovedToId on controller MovedToNodeId.
							reqSow.SowId = penLog.SowId;
							reqSow.PenId = penLog.MovedToId;
							reqSow.PcId = penLog.MovedToNodeId;

							penA = PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId);

							// A target pen unknown to PenHolder returns false without logging or
							// touching any server.
							if(penA == null) //The pen was deleted
							{
								return false;
							}

							// Sow unknown to PenHolder: it is inserted on the destination and
							// flagged there with SOW_ADDED_LOCALLY, and the log is stored on the
							// destination.
							if(curPen == null)
							{
								//Sow does not exist, insert it on the server
								res = movedToPdbServer.insertSowFromWeb(PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId), reqSow.SowId, false);
								
								if(res.Succeed)
								{
									movedToPdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_ADDED_LOCALLY, reqSow.SowId, 0, reqSow.PenId, 0);
								}
								else
								{
									logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");
									return false;
								}

								PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

								if (!movedToPdbServer.insertPenLog(penLog))
								{
									logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");
								}
							}
							else if(curPen.Id != reqSow.PenId)
							{
								// The sow is already on the destination controller, so a single
								// update moves it between pens there.
								if(curPen.PcId == movedToPdbId)
								{
									//Update the sow with the new position
									res = movedToPdbServer.updateSowFromWeb(reqSow, false);

									if(!res.Succeed)
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");
										return false;
									}
									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

									if (!movedToPdbServer.insertPenLog(penLog))
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");
									}
								}
								else
								{
									// A cross-controller move is a delete followed by an insert.
									// If the insert fails, the sow is put back on its old pen
									// using curPen, and false is returned.
									IGuiServiceInterface curSowServer = serverCom.getPdb(curPen.PcId);

									// Cloned so the delete can name the old pen while reqSow keeps
									// the target pen for the insert.
									Sow delSow = reqSow.clone();
									delSow.PenId = curPen.Id;
									
									//Delete the sow from its current location
									res = curSowServer.deleteSowFromWeb(delSow, false);

									if(!res.Succeed)
									{	
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + curPen.PcId.ToString() + ".");
										return false;
									}
									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);	

									//Insert the sow on its new location
									res = movedToPdbServer.insertSowFromWeb(PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId), reqSow.SowId, false);

									// On failure the reinsert result still replaces the cached pen
									// before false is returned, so PenHolder reflects the restored
									// sow.
									if(!res.Succeed)
									{
										//Reinsert the deleted sow
										res = curSowServer.insertSowFromWeb(curPen, reqSow.SowId, false);
										
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");
										PenHolder.Instance.ReplacePen((Pen)res.EntityObject);	

										return false;
									}

									//Create a local soft alarm that notifies the operator of an attempted move
									movedToPdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_TO, reqSow.SowId, 0, reqSow.PenId, curPen.Id);
									curSowServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_TO, reqSow.SowId, 0, reqSow.PenId, curPen.Id);

									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);									

									// Here the log is stored on the controller the sow left, not
									// on the destination.
									if (!curSowServer.insertPenLog(penLog))
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + curPen.PcId.ToString() + ".");
									}
								}
							}
						}
						else //No changes done to sow, just update it
						{
							// No death and no move: the sow is made to sit on the log's own pen on
							// the source controller.
							reqSow.SowId = penLog.SowId;
							reqSow.PenId = penLog.PenId;
							reqSow.PcId = penLog.MovedFromNodeId;

							// Same early return as in the move case when PenHolder does not know
							// the pen.
							penA = PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId);

							if(penA == null) //The pen was deleted
							{
								return false;
							}

							// Unknown sow: inserted on the source controller without an alarm, and
							// the log is stored there.
							if(curPen == null)
							{
								//Sow does not exist, insert it on the server
								res = curPdbServer.insertSowFromWeb(PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId), reqSow.SowId, false);

								if(!res.Succeed)
								{
									logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
									return false;
								}
								PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

								if(!curPdbServer.insertPenLog(penLog))
								{
									logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
								}
							}
							else if(curPen.Id != reqSow.PenId)
							{
								// On the same controller a single update moves the sow, and
								// SOW_MOVED_FROM names the new and the old pen.
								if(curPen.PcId == currentPdbId)
								{
									//Update the sow with the new position
									res = curPdbServer.updateSowFromWeb(reqSow, false);

									if(res.Succeed)
									{
										curPdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_FROM, reqSow.SowId, 0, reqSow.PenId, curPen.Id);
										PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

										if(!curPdbServer.insertPenLog(penLog))
										{
											logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
										}
									}
									else
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
										return false;
									}
								}
								else
								{
									// On another controller the sow is deleted there and inserted
									// on the source. If the insert fails, the sow is put back
									// through insertSow rather than insertSowFromWeb.
									IGuiServiceInterface curSowServer = serverCom.getPdb(curPen.PcId);

									Sow delSow = reqSow.clone();
									delSow.PenId = curPen.Id;
									
									//Delete the sow from its current location
									res = curSowServer.deleteSowFromWeb(delSow, false);

									if(!res.Succeed)
									{	
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + curPen.PcId.ToString() + ".");
										return false;
									}
									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

									//Insert the sow on its new location
									res = curPdbServer.insertSowFromWeb(PenHolder.Instance.GetPen(reqSow.PenId, reqSow.PcId), reqSow.SowId, false);

									if(!res.Succeed)
									{
										//Reinsert the deleted sow
										res = curSowServer.insertSow(curPen, reqSow.SowId);
										
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
										PenHolder.Instance.ReplacePen((Pen)res.EntityObject);	
										return false;
									}
									
									//Create a local soft alarm that notifies the operator of an attempted move
									curPdbServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_TO, reqSow.SowId, 0, reqSow.PenId, curPen.Id);
									curSowServer.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_TO, reqSow.SowId, 0, reqSow.PenId, curPen.Id);

									PenHolder.Instance.ReplacePen((Pen)res.EntityObject);

									// The log goes to the source controller here, unlike the
									// cross-controller move case.
									if (!curPdbServer.insertPenLog(penLog))
									{
										logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
									}
								}
							}
						}
					}
					else //Update the pen (this is the last step because the affected sows might move between pens)
					{	
						// CreatePens derives penA for the source controller and penB for the
						// destination from the log; penB may be null.
						PenHolder.Instance.CreatePens(penLog, out penA, out penB);
						
						if(penA != null)
						{
							// penA is written first. If penB then fails, the source is written
							// back from the clone taken before any change, and false is returned
							// whether or not that restore works. Example: if penA is pen 3 on
							// controller 1 and controller 2 rejects penB, pen 3 is written back to
							// its earlier state.
							if(!curPdbServer.updatePenFromImportExportServer(penA, true).Succeed)
							{
								logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
								return false;
							}

							// penB is sent only when it is non-null, so movedToPdbServer is used
							// here only when CreatePens produced a second pen.
							if(penB != null && !movedToPdbServer.updatePenFromImportExportServer(penB, true).Succeed)
							{
								logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + movedToPdbId.ToString() + ".");

								//Try to reinsert the penA, since the curPdb has been updated with the line above
								if (!curPdbServer.updatePenFromImportExportServer(orgPen, true).Succeed)
								{
									logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
								}

								return false;
							}

							// A failed log insert is only logged; the pens are already updated and
							// true is returned.
							if (!curPdbServer.insertPenLog(penLog))
							{
								logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
							}
						}
						else
						{
							// Without penA nothing is sent to any controller.
							logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler failed to create pens.");
							return false;
						}
					}
					return true;
				}
				//Original pen didnt exist
				logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler got a null reference when trying to find pen " + penLog.PenId + ".");
				return false;
			}
			catch(Exception ex)
			{
				// Any exception ends here as false; changes already made on controllers are not
				// rolled back.
				logger.LogALineToErrorFile("SyncronizePenLogDataFromWebService in PDBHandler catched an Exception while using ProcessControllerId "+currentPdbId.ToString() + " and "+movedToPdbId.ToString() + " :");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

        /// <summary>
		/// This method is called when the client wants to send a sow data to the server.
		/// </summary>
		/// <param name="sowString"></param>
		/// <returns></returns>
		public bool SynchronizeSowDataFromPDA(string sowString)
		{
			// Declared outside the try for the catch log.
			int currentPdbId = 0;
			// result starts as a new Result. It is what the final check reads when a case breaks
			// before any server call.
			Result result = new Result();

			try
			{
				char[] splitter = {';'};
				// Expects sow id, pen id, controller id and an action code. Codes "1" and "2"
				// place the sow on the pen, and "3" deletes it. Example: "S7;12;4;3" deletes sow
				// S7 as reported for controller 4. Any other code is logged and returns false.
				string[] sowStringSplit = sowString.Split(splitter);
			
				Sow sow = new Sow();
				Pen oldPen = null;
				
				sow.SowId = sowStringSplit[0];
				sow.PenId = Convert.ToInt32(sowStringSplit[1]);
				// Where PenHolder currently has the sow, read before any server call; null means
				// the sow is unknown.
				oldPen = PenHolder.Instance.GetPenNodeViaSow(sow.SowId);

				currentPdbId = Convert.ToInt32(sowStringSplit[2]);
				sow.PcId = currentPdbId;

				// An offline target controller returns false before any action.
				IGuiServiceInterface pdbServerToBeUpdated = this.serverCom.getPdb(currentPdbId);
				if (pdbServerToBeUpdated != null)
				{
					switch(sowStringSplit[3])
					{
						case "1":

							// A target pen unknown to PenHolder breaks out with no server call,
							// leaving result as it was created.
							Pen penInfo = PenHolder.Instance.GetPen(sow.PenId, sow.PcId);

							if(penInfo == null)
							{
								break;
							}
							
							// Unknown sow: it is inserted on the target, and this action raises no
							// alarm for it.
							if(oldPen == null)
							{
								result = pdbServerToBeUpdated.insertSowFromImportExportServer(sow);
								break;
							}

							// The sow is already on that pen of that controller, so there is
							// nothing to send.
							if(oldPen.Id == sow.PenId && oldPen.PcId == sow.PcId)
							{	
								return true;
							}
							
							// Same controller: the sow is updated, then the old pen's sow count is
							// lowered by one, and SOW_MOVED_FROM names the new and the old pen. An
							// update failure breaks to the final check.
							if(oldPen.PcId == currentPdbId)
							{
								result = pdbServerToBeUpdated.updateSowFromImportExportServer(sow);

								if(!result.Succeed)
								{
									break;
								}
								pdbServerToBeUpdated.updateNoOfSowsOnPen(oldPen.Id, -1);

								pdbServerToBeUpdated.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_MOVED_FROM,
									sow.SowId, 
									0,
									sow.PenId,
									oldPen.Id);
							}
							else
							{
								// The sow is on another controller. It is deleted there first, and
								// a delete failure returns false at once, before the target is
								// touched.
								IGuiServiceInterface oldPenPdbServer = this.serverCom.getPdb(oldPen.PcId);
								result = oldPenPdbServer.deleteSowFromImportExportServer(sow);
								if(!result.Succeed)
								{
									logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler got a false while using ProcessControllerId " + oldPen.PcId.ToString() + ".");
									return false;
								}

								result = pdbServerToBeUpdated.insertSowFromImportExportServer(sow);

								// If the insert fails, the sow is put back on the old controller
								// and the case breaks to the final check.
								if(!result.Succeed)
								{
									//Reinsert a sow that was deleted on another server
									result = oldPenPdbServer.insertSowFromImportExportServer(sow);
									logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
									break;
								}

								pdbServerToBeUpdated.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_MOVED_TO,
									sow.SowId, 
									0,
									sow.PenId,
									oldPen.Id);

								// Both controllers get SOW_MOVED_TO naming the new and the old
								// pen.
								oldPenPdbServer.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_MOVED_TO, 
									sow.SowId, 
									0, 
									sow.PenId, 
									oldPen.Id);
							}
							break;
						// Like action 1, except that a new sow raises SOW_ADDED_LOCALLY on the
						// target, and a same-controller move only updates the sow, with no count
						// change or alarm.
						case "2":

							Pen penInfo1 = PenHolder.Instance.GetPen(sow.PenId, sow.PcId);

							if(penInfo1 == null)
							{
								break;
							}
							
							if(oldPen == null)
							{
								result = pdbServerToBeUpdated.insertSowFromImportExportServer(sow);

								if(!result.Succeed)
								{
									break;
								}
								pdbServerToBeUpdated.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_ADDED_LOCALLY, 
									sow.SowId, 
									0, 
									sow.PenId, 
									0);
								break;
							}

							if(oldPen.Id == sow.PenId && oldPen.PcId == sow.PcId)
							{
								return true;
							}

							if(oldPen.PcId == currentPdbId)
							{
								result = pdbServerToBeUpdated.updateSowFromImportExportServer(sow);
							}
							else
							{
								IGuiServiceInterface oldPenPdbServer = this.serverCom.getPdb(oldPen.PcId);
								result = oldPenPdbServer.deleteSowFromImportExportServer(sow);
								if(!result.Succeed)
								{
									logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler got a false while using ProcessControllerId " + oldPen.PcId.ToString() + ".");
									return false;
								}

								result = pdbServerToBeUpdated.insertSowFromImportExportServer(sow);

								if(!result.Succeed)
								{
									//Reinsert a sow that was deleted on another server
									result = oldPenPdbServer.insertSowFromImportExportServer(sow);
									logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
									break;
								}

								pdbServerToBeUpdated.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_MOVED_TO,
									sow.SowId, 
									0,
									sow.PenId,
									oldPen.Id);

								oldPenPdbServer.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_MOVED_TO, 
									sow.SowId, 
									0, 
									sow.PenId, 
									oldPen.Id);
							}
							break;
						case "3":
							
							// Unknown sow: there is nothing to delete, and this is reported as
							// success.
							if(oldPen == null)
							{
								return true;
							}

							if(oldPen.PcId == currentPdbId)
							{
								result = pdbServerToBeUpdated.deleteSowFromImportExportServer(sow);

								// The alarm is raised only when the delete succeeded and the
								// reported pen differs from the one PenHolder had the sow on.
								if(!result.Succeed || sow.PenId == oldPen.Id)
								{
									break;
								}

								pdbServerToBeUpdated.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_DOES_NOT_EXIST_LOCALLY, 
									sow.SowId, 
									0, 
									oldPen.Id, 
									0);
							}
							else
							{
								// When the sow is on another controller, the delete goes there,
								// and every successful delete raises the alarm for the old pen.
								IGuiServiceInterface oldPenPdbServer = this.serverCom.getPdb(oldPen.PcId);
								result = oldPenPdbServer.deleteSowFromImportExportServer(sow);
								if(!result.Succeed)
								{
									break;
								}

								oldPenPdbServer.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_DOES_NOT_EXIST_LOCALLY, 
									sow.SowId, 
									0, 
									oldPen.Id, 
									0);
							}
							break;
						default: 
							logger.LogALineToErrorFile("SyncronizeSowData in PDBHandler triggered the default case in the switch, while using ProcessControllerId " + currentPdbId.ToString() + ".");
							return false;
					}
				}
		        else
		        {
					logger.LogALineToErrorFile("SyncronizeSowDataFromPDA tried to use the offline ProcessController " + currentPdbId.ToString() + ".");
					return false;
		        }

				// Shared exit for the breaks: the last Result assigned decides the return value.
				if(!result.Succeed)
				{	
					logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler got a false while using ProcessControllerId " + currentPdbId.ToString() + ".");
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SyncronizeSowDataFromPDA in PDBHandler catched an Exception while using ProcessControllerId " + currentPdbId.ToString() + ":");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}
		
		/// <summary>
		/// This method is called when the client wants to get the user data from the PDBServer.
		/// </summary>
		/// <returns></returns>
		public string GetUserData()
		{
			// The result is name;password pairs joined by '#'. Example: users a/x and b/y give
			// "a;x#b;y". An offline controller or an empty list gives an empty string, and an
			// unsuccessful call gives "failed".
			string allUserData = "";

			// The controller that supplies users comes from XmlHandler configuration, not from
			// pdbIds.
			IGuiServiceInterface pdbServerTosendUserData = serverCom.getPdb(XmlHandler.Instance.UserDataPDBServerId);
			if(pdbServerTosendUserData != null)
			{
				// There is no try block here, so an exception from the remote call reaches the
				// caller.
				Result userResult = pdbServerTosendUserData.getAllUserData();
				if(userResult.Succeed)
				{
					UserList allUsersList = (UserList) userResult.EntityObject;
					foreach( Lanrarex.Ixvario.PDBServer.BusinessEntities.UserData user in allUsersList.List )
					{
						allUserData+=user.UserName+";"+user.UserPassword+"#";
					}
					if(allUserData.Length > 0)
					{
						// Drops the '#' appended after the last pair.
						allUserData = allUserData.Substring(0, allUserData.Length-1); 
					}
				}
				else
				{
					allUserData = "failed";
				}
			}

			return allUserData;
		}

		/// <summary>
		/// This method is called when the client wants to get a XML string containing all Pens from the available servers.
		/// </summary>
		/// <param name="main"></param>
		/// <returns></returns>
		public ArrayList GetAllActivePens(MainForm main)
		{
			ArrayList errorPdbList = new ArrayList();

			try
			{
				// Controllers are listed from the farm agent, not from pdbNodesHT or pdbIds.
				ArrayList listOfPdbServers = this.serverCom.getAllPdbs();
				// The bar advances once for the list and twice per controller. Example: 3
				// controllers give 7 steps.
				main.IncrementProgressBar();				

				foreach(PdbNode pdbNode in listOfPdbServers)
				{
					IGuiServiceInterface pdbServer = pdbNode.PdbServer;
					Result getActivePensresult = pdbServer.getAllActivePens();
					main.IncrementProgressBar();
                                    				
					if(getActivePensresult.Succeed)
					{
						ArrayList allPens = (ArrayList) getActivePensresult.EntityObject;
						foreach(Pen pen in allPens)
						{
							// Pens are filed in PenHolder under the node's ProcessControllerId.
							// AddPen's return value is not used here.
							PenHolder.Instance.AddPen(pen, pdbNode.ProcessControllerId);
						}
					}
					else
					{
						// Failing controllers are collected by id and the loop goes on; an empty
						// result list means every listed controller answered.
						errorPdbList.Add(pdbNode.ProcessControllerId);
					}
					main.IncrementProgressBar();
				}
				return errorPdbList;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				// After an exception the list holds only -1, and pens already added stay in
				// PenHolder.
				errorPdbList = new ArrayList();
				errorPdbList.Add(-1);
				return errorPdbList;
			}
		}
		
		/// <summary>
		/// This method is called when the client wants to get a XML string containing all Sows from the available servers.
		/// </summary>
		/// <param name="main"></param>
		/// <returns></returns>
		public ArrayList GetAllSows(MainForm main)
		{
			// Same sweep, progress steps and error-list rules as GetAllActivePens, applied to
			// sows.
			ArrayList errorPdbList = new ArrayList();

			try
			{
				ArrayList listOfPdbServers = this.serverCom.getAllPdbs();
				main.IncrementProgressBar();

				foreach(PdbNode pdbNode in listOfPdbServers)
				{
					IGuiServiceInterface pdbServer = pdbNode.PdbServer;
					Result getSowsResult = pdbServer.getAllSows();
                    main.IncrementProgressBar();

					if(getSowsResult.Succeed)
					{
						ArrayList allSows = (ArrayList) getSowsResult.EntityObject;

						int result = 0;
						foreach(Sow sow in allSows)
						{
							// A non-zero AddSow result is taken as the id of the controller that
							// held the sow before. Both controllers get
							// SOW_WAS_FIRST_MOVED_TO_NOW, each naming the other.
							result = PenHolder.Instance.AddSow(sow, pdbNode.ProcessControllerId);

							if(result != 0)
							{
								Sow moveFromOutsideSow = PenHolder.Instance.GetSow(sow.SowId);
								pdbServer.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
									sow.SowId, 0, 
									moveFromOutsideSow.PenId, 
									result);

								IGuiServiceInterface movedFromPdbServer = this.serverCom.getPdb(result);

								movedFromPdbServer.createSoftAlarm(
									SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
									sow.SowId, 0, 
									sow.PenId, 
									pdbNode.ProcessControllerId);
							}
						}
					}
					else
					{
						errorPdbList.Add(pdbNode.ProcessControllerId);
					}
					main.IncrementProgressBar();
				}
				return errorPdbList;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				errorPdbList = new ArrayList();
				errorPdbList.Add(-1);
				return errorPdbList;
			}
		}

		/// <summary>
		/// This method is called when the client wants to get a specific language XML string from a PDBServer.
		/// </summary>
		/// <param name="pdbId"></param>
		/// <param name="countryCode"></param>
		/// <returns></returns>
		public string GetLanguage(int pdbId, string countryCode)
		{
			try
			{
				IGuiServiceInterface currentPdbServer = this.serverCom.getPdb(pdbId);
				// Any exception, including the one from calling through a null proxy for an
				// offline controller, gives an empty string.
				return MakeLanguageString(currentPdbServer.getSpecificPDALanguage(countryCode));
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("GetLanguage in PDBHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return "";
			}
		}

		/// <summary>
		/// This method is called when the clients wants to get all available languages from a PDBServer.
		/// </summary>
		/// <param name="pdbId"></param>
		/// <returns></returns>
		public StringCollection GetAllLanguages(int pdbId)
		{
			try
			{
				IGuiServiceInterface currentPdbServer = this.serverCom.getPdb(pdbId);
				// Same pattern as GetLanguage; failure gives an empty collection.
				return currentPdbServer.getAllPDALanguages();
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("GetAllLanguages in PDBHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return new StringCollection();
			}
		}

		/// <summary>
		/// This method is called when to get a XML representation of all the pens.
		/// </summary>
		/// <returns></returns>
		public string GetPensXMLString()
		{
			try
			{
				// On failure the error text is returned in place of XML, so callers receive a
				// string either way.
				return XmlHandler.Instance.MakePensXmlString();
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return "ImportExport Server caught an exception while retreiving pens";
			}
		}

		/// <summary>
		/// This method is called when to get a XML representation of all sows.
		/// </summary>
		/// <returns></returns>
		public string GetSowsXMLString()
		{
			try
			{
				return XmlHandler.Instance.MakeSowsXmlString();
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return "ImportExport Server caught an exception while retreiving sows";
			}
		}

		/// <summary>
		/// This method is called when the client wants to get a XML reperesentation of PenLogs from a certain amount of time.
		/// </summary>
		/// <param name="dates"></param>
		/// <returns></returns>
		public string GetPenLogsXMLString(string dates)
		{
			try
			{
				ArrayList allPenLogs = new ArrayList();
                ArrayList allPdbNodes;

				char[] splitter = {';'};
				// dates holds begin and end separated by ';', each parsed by
				// GeneralFunctions.CreateDateTimeObject. A missing second part throws, and the
				// error text is returned.
				string[] penLogLimitDates = dates.Split(splitter);
				
				DateTime dateBegin = GeneralFunctions.CreateDateTimeObject(penLogLimitDates[0]);
				DateTime dateEnd = GeneralFunctions.CreateDateTimeObject(penLogLimitDates[1]);
				allPdbNodes = this.serverCom.getAllPdbs();

                foreach (PdbNode pdbNode in allPdbNodes)
                {
                    IGuiServiceInterface pdbServer = pdbNode.PdbServer;
                    // Controllers whose call fails are skipped silently, and the logs from the
                    // rest are merged into one list.
                    Result result = pdbServer.FDB_getPenLogs(dateBegin, dateEnd);

                    if (result.Succeed)
                    {
                        Hashtable penLogHashtable = (Hashtable) result.EntityObject;

                        // Hashtable enumeration order is not defined, so logs from one controller
                        // come out in no particular order.
                        IDictionaryEnumerator enumerator = penLogHashtable.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            PenLog penLog = (PenLog)enumerator.Value;
                            allPenLogs.Add(penLog);
                        }
                    }				
                }

				return XmlHandler.Instance.MakePenLogsXmlString(allPenLogs);
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return "ImportExport Server caught an exception while retreiving penLogs";
			}
		}

		/// <summary>
		/// This method is called when the client wants to get a XML representation of a section.
		/// </summary>
		/// <param name="sectionId"></param>
		/// <returns></returns>
		public string GetSectionXMLString( int sectionId )
		{
			// Returned unchanged when no controller has a section with pens.
			string allSection = "Section is not active";
			ArrayList allPdbNodes;

			try
			{
				allPdbNodes = this.serverCom.getAllPdbs();

                foreach (PdbNode pdbNode in allPdbNodes)
                {
                    // Only controllers accepted by IDHandler.CheckId are asked.
                    if (IDHandler.Instance.CheckId(pdbNode.ProcessControllerId))
                    {
                        IGuiServiceInterface pdbServer = pdbNode.PdbServer;
                        Result result = pdbServer.getSection(sectionId);

                        if (result.Succeed)
                        {
                            // The first controller whose section has any pens wins; a section that
                            // exists but is empty is passed over.
                            if (((Section)result.EntityObject).PensHT.Count > 0)
                            {
                                allSection = XmlHandler.Instance.MakeSectionXmlString((Section)result.EntityObject);
                                break;
                            }
                        }
                    }
                }

				return allSection;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return "ImportExport Server caught an exception while retreiving section";
			}
		}

		/// <summary>
		/// This method is called when the client wants to get all sections.
		/// </summary>
		/// <returns></returns>
		public Hashtable GetAllSections()
		{
			Hashtable sectionHash = new Hashtable();			
			ArrayList allPdbNodes;

			try
			{
				allPdbNodes = this.serverCom.getAllPdbs();
                
                foreach (PdbNode pdbNode in allPdbNodes)
                {
                    IGuiServiceInterface pdbServer = pdbNode.PdbServer;
                    Result result = pdbServer.getAllSectionsHT();

                    if (result.Succeed)
                    {
                        IDictionaryEnumerator enumerator = ((Hashtable)result.EntityObject).GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            Section section = (Section)enumerator.Value;
                            // Assigning through the indexer means a section id seen on more than
                            // one controller keeps the last one enumerated.
                            sectionHash[section.Id] = section;
                        }
                    }
                }

				return sectionHash;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				// Returns null on failure, not an empty table, unlike the language methods.
				return null;
			}
		}

		/// <summary>
		/// This method is called when the client wants to replicate offline logs login.
		/// </summary>
		/// <param name="pdbId"></param>
		/// <returns></returns>
		public Hashtable GetPenLogsFromTheLastHour(int pdbId)
		{
			IGuiServiceInterface pdbServer = this.serverCom.getPdb(pdbId);
			// Null when the controller is offline.
			if(pdbServer == null)
			{
				return null;
			}
			// The window is the hour up to now in local time. DateTime.Now is read twice, so the
			// end can be slightly later than the start plus one hour.
			TimeSpan ts = new TimeSpan(1, 0, 0);
			DateTime dt = System.DateTime.Now.Subtract(ts);
			Result result = pdbServer.FDB_getPenLogs(dt, System.DateTime.Now);
			return (Hashtable) result.EntityObject;
		}
		#endregion

		#region Events
		/// <summary>
		/// The delegate is called, when a server changed its status, which could be that it has logged in or it has shut down.
		/// </summary>
		/// <param name="pdbId">the pdbId</param>
		/// <param name="changeType">the change type</param>
		private void ServerCom_pdbChanged(int pdbId, PDB_CHANGED changeType)
		{
			// lock(this) serializes this handler with the pen and sow callbacks, which take the
			// same lock, so PenHolder receives one controller event at a time from these handlers.
			lock(this)
			{
				try
				{
					if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
					{
						Trace.WriteLine("ServerCom_pdbChanged: pdbId("+pdbId+") changeType("+Enum.GetName(typeof(PDB_CHANGED), changeType)+")");
					}
					// Any change type other than SERVER_STARTED is treated as the server going
					// away.
					if(changeType == PDB_CHANGED.SERVER_STARTED)
					{
						if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
						{
							Trace.WriteLine("Adding a new server!");
						}
						IGuiServiceInterface currentPdbServer = this.serverCom.getPdb(pdbId);

						// Login must succeed before the callback is attached or anything is
						// subscribed. On failure the server is skipped and is not added to pdbIds.
						Result connectResult = currentPdbServer.login(new ClientLogin(
							"<client-id>",
							"<client-password>"), 
							GeneralFunctions.getBusinessEntitiesDLLVersion());

						if(connectResult.Succeed)
						{
							if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
							{
								Trace.WriteLine("Connected to Server and subscibing!");
							}
							// Attached before subscribing, so pen, sow and operation-message
							// pushes reach the handlers from the start.
							currentPdbServer.attach(this.callback);

							currentPdbServer.subscribeEntity(EntityType.PEN);
							currentPdbServer.subscribeEntity(EntityType.SOW);
							currentPdbServer.subscribeEntity(EntityType.OPERATION_MESSAGE);

							currentPdbServer.connectionCheck();
							currentPdbServer.sendServerSession();

							// Pens are loaded before sows, and both calls must succeed for either
							// set to go into PenHolder.
							Result penSetResult = currentPdbServer.getAllActivePens();
							Result sowSetResult = currentPdbServer.getAllSows();

							if (penSetResult.Succeed  && sowSetResult.Succeed)
							{
								//add all the allready exisiting sows and pens to the internal hashtable
								int result = 0;

								foreach(Pen pen in (ArrayList) penSetResult.EntityObject)
								{
									result = PenHolder.Instance.AddPen(pen, pdbId);
								}

								foreach(Sow sow in (ArrayList) sowSetResult.EntityObject)
								{
									result = PenHolder.Instance.AddSow(sow, pdbId);

									// A non-zero AddSow result is read as the previous
									// controller's id. The pair of alarms mirrors GetAllSows.
									if(result != 0)
									{
										Sow moveFromOutsideSow = PenHolder.Instance.GetSow(sow.SowId);
										currentPdbServer.createSoftAlarm(
											SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
											sow.SowId, 
											0, 
											moveFromOutsideSow.PenId, 
											result);

										IGuiServiceInterface movedFromPdbServer = this.serverCom.getPdb(result);

										movedFromPdbServer.createSoftAlarm
											(SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
											sow.SowId, 0, sow.PenId,
											pdbId);
									}
								}
							}
							else
							{
								if(!penSetResult.Succeed)
								{
									logger.LogALineToErrorFile("GetAllActivePens in ObdeNixServer " + pdbId.ToString() + " returned a false result.\nNo pens was retreived by this server.");
								}
								if(!sowSetResult.Succeed)
								{
									logger.LogALineToErrorFile("GetAllSows in ObdeNixServer " + pdbId.ToString() + " returned a false result.\nNo sows was retreived by this server.");
								}
							}
							// The id is added after a successful login even when pens or sows
							// could not be loaded.
							this.pdbIds.Add(pdbId);
							if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
							{
								Trace.WriteLine("Subscribed and collected data");
							}
						}
						else
						{
							Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError,"Login in ObdeNixServer " + pdbId.ToString() + " returned a false result.\nThe ObdeNixServer was bypassed.");
							logger.LogALineToErrorFile("Login in ObdeNixServer " + pdbId.ToString() + " returned a false result.\nThe ObdeNixServer was bypassed.");
						}
					}
					else
					{
						if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
						{
							Trace.WriteLine("Removing a server!");
						}
						// Pens and sows filed under this id are dropped from PenHolder.
						PenHolder.Instance.RemovePens(pdbId);
						PenHolder.Instance.RemoveSows(pdbId);
						this.pdbIds.Remove(pdbId);
					}

					// Runs for start, stop and failed login alike, so pdbNodesHT follows the farm
					// agent's list rather than login outcomes.
					updatePdbNodeList();
				}
				catch(Exception ex)
				{
					// An exception skips updatePdbNodeList for this event, and the table stays as
					// it was until the next refresh.
					logger.LogALineToErrorFile("ServerCom_pdbChanged in PDBHandler catched an Exception while using pdbID "+pdbId.ToString()+" :");
					logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				}
			}
		}


		/// <summary>
		/// Handles a pen pushed by a controller. A non-zero AddPen return is taken as the
		/// controller that had the pen before. Example: pen 12 arrives from controller 2 while
		/// PenHolder had it under controller 1. Controller 2's alarm then names 1, and controller
		/// 1's alarm names 2.
		/// </summary>
		private void Callback_penReceived(int pdbId, Pen newPen)
		{
			int returnValue;

			lock(this)
			{
				try
				{
					if (PdaTraceSwitch.TraceSwitch.TraceVerbose)
					{
						Trace.WriteLine("Pen("+newPen.Id+") received from pdbId("+pdbId+").");
					}
					returnValue = PenHolder.Instance.AddPen(newPen, pdbId);
					if(returnValue != 0)
					{
						IGuiServiceInterface movedToPdbServer = this.serverCom.getPdb(pdbId);
						movedToPdbServer.createSoftAlarm(
							SOFT_ALARM_CODE.PEN_WAS_FIRST_MOVED_TO_NOW,
							"", 
							newPen.Id, 
							returnValue, 
							0);

						IGuiServiceInterface movedFromPdbServer = this.serverCom.getPdb(returnValue);
						movedFromPdbServer.createSoftAlarm(SOFT_ALARM_CODE.PEN_WAS_FIRST_MOVED_TO_NOW, 
							"", 
							newPen.Id, 
							pdbId, 
							0);
						if(PdaTraceSwitch.TraceSwitch.TraceVerbose)
						{
							Trace.WriteLine("updated pen");
						}
					}
				}
				catch(Exception ex)
				{
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "Callback_penReceived in error: "+ex.Message+ex.StackTrace);
					logger.LogALineToErrorFile("Callback_penReceived in PDBHandler catched an Exception:");
					logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Handled the same way as sow inserts: AddSow files the sow, and a non-zero return raises
		/// SOW_WAS_FIRST_MOVED_TO_NOW on both controllers.
		/// </summary>
		private void Callback_sowUpdateReceived(int pdbId, Sow newSow)
		{
			int returnValue;

			lock(this)
			{
				try
				{
					returnValue = PenHolder.Instance.AddSow(newSow, pdbId);
					if(returnValue != 0)
					{
						// The reporting controller's alarm takes its pen from PenHolder's record
						// after AddSow, and the old controller's alarm takes it from the incoming
						// sow.
						Sow moveFromOutsideSow = PenHolder.Instance.GetSow(newSow.SowId);
						IGuiServiceInterface movedToPdbServer = this.serverCom.getPdb(pdbId);
						movedToPdbServer.createSoftAlarm(
							SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
							newSow.SowId, 
							0, 
							moveFromOutsideSow.PenId, 
							returnValue);

						IGuiServiceInterface movedFromPdbServer = this.serverCom.getPdb(returnValue);

						movedFromPdbServer.createSoftAlarm(
							SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
							newSow.SowId, 
							0, 
							newSow.PenId, 
							pdbId);
					}
				}
				catch(Exception ex)
				{
					logger.LogALineToErrorFile("Callback_sowUpdateReceived in PDBHandler catched an Exception:");
					logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				}
			}
		}

		private void Callback_sowInsertReceived(int pdbId, Sow newSow)
		{
			int returnValue;

			lock(this)
			{
				try
				{
					returnValue = PenHolder.Instance.AddSow(newSow, pdbId);
					if(returnValue != 0)
					{
						Sow moveFromOutsideSow = PenHolder.Instance.GetSow(newSow.SowId);
						IGuiServiceInterface movedToPdbServer = this.serverCom.getPdb(pdbId);
						movedToPdbServer.createSoftAlarm(
							SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
							newSow.SowId, 
							0, 
							moveFromOutsideSow.PenId, 
							returnValue);

						IGuiServiceInterface movedFromPdbServer = this.serverCom.getPdb(returnValue);

						movedFromPdbServer.createSoftAlarm(
							SOFT_ALARM_CODE.SOW_WAS_FIRST_MOVED_TO_NOW, 
							newSow.SowId, 
							0, 
							newSow.PenId, 
							pdbId);
					}
				}
				catch(Exception ex)
				{
					logger.LogALineToErrorFile("Callback_sowInsertReceived in PDBHandler catched an Exception:");
					logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				}
			}
		}


		/// <summary>
		/// The deletion is filed by sow id and reporting controller, and no alarm is raised.
		/// </summary>
		private void Callback_sowDeleteReceived(int pdbId, Sow newSow)
		{
			lock(this)
			{
				try
				{
					PenHolder.Instance.DeleteASow(newSow.SowId, pdbId);
				}
				catch(Exception ex)
				{
					logger.LogALineToErrorFile("Callback_sowDeleteReceived in PDBHandler catched an Exception:");
					logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				}
			}
		}


		/// <summary>
		/// This and the remaining handlers forward straight to their holders without lock(this) and
		/// without a try block, so they do not wait on the pen and sow handlers.
		/// </summary>
		private void Callback_programlineStatusReceived(OperationMessage message, int processControllerId)
		{
			OperationMessageHolder.Instance.updateOperationMessage(message, processControllerId);
		}

		private void callback_addNewHardAlarm(HardAlarm hardAlarm, int processControllerId)
		{
			AlarmHolder.Instance.addHardAlarm(hardAlarm, processControllerId);
		}


		private void callback_addNewSoftAlarm(SoftAlarm softAlarm, int processControllerId)
		{
			AlarmHolder.Instance.addSoftAlarm(softAlarm, processControllerId);
		}


		private void callback_clockChanged(DateTime time, int processControllerId)
		{
			ClockHolder.Instance.setNewClock(time, processControllerId);
		}


		private void callback_programClockChanged(DateTime time, int processControllerId)
		{
			ProgramClockHolder.Instance.setNewProgramClock(time, processControllerId);
		}


		private void callback_OperationModeChanged(OperationMode operationMode, int processControllerId)
		{
			OperationModeHolder.Instance.setNewOperationMode(operationMode, processControllerId);
		}


		/// <summary>
		/// Callback that updates correct PDB object related to a IGuiServerInterface
		/// object whenever a manual operation event occurs.
		/// </summary>
		/// <param name="manualOperation">The manual operation object</param>
		/// <param name="processControllerId">The id of the PDB that changed</param>
		public void callBack_ManualOperationChanged(ManualOperation manualOperation, int processControllerId)
		{
			// Looks up the cached node; events for ids not in pdbNodesHT are ignored.
			PdbNode pdbNode = this.getPdbNode(processControllerId);

			Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
				"callBack_ManualOperationChanged: from processcontroller id " + processControllerId);
			if(pdbNode == null)
			{
				return;
			}

			// Only scales 1 to 5 are stored, and other ScaleNo values are dropped. The wrapper for
			// the scale must already exist, as set up by setPdbNodeManualOperationObjects.
			switch(manualOperation.ScaleNo)
			{
				case 1:
					pdbNode.ManualOperationScale1.ManualOperation = manualOperation;
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
						"callBack_ManualOperationChanged: last modified " 
						+ pdbNode.ManualOperationScale1.LastModified.ToLongTimeString());
					break;
				case 2:
					pdbNode.ManualOperationScale2.ManualOperation = manualOperation;
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
						"callBack_ManualOperationChanged: last modified " 
						+ pdbNode.ManualOperationScale2.LastModified.ToLongTimeString());
					break;
				case 3:
					pdbNode.ManualOperationScale3.ManualOperation = manualOperation;
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
						"callBack_ManualOperationChanged: last modified "
						+ pdbNode.ManualOperationScale3.LastModified.ToLongTimeString());
					break;
				case 4:
					pdbNode.ManualOperationScale4.ManualOperation = manualOperation;
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
						"callBack_ManualOperationChanged: last modified "
						+ pdbNode.ManualOperationScale4.LastModified.ToLongTimeString());
					break;
				case 5:
					pdbNode.ManualOperationScale5.ManualOperation = manualOperation;
					Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose,
						"callBack_ManualOperationChanged: last modified "
						+ pdbNode.ManualOperationScale5.LastModified.ToLongTimeString());
					break;
				default:
					break;
			}
		}
		#endregion

		#region Make Language XML string
		/// <summary>
		/// This method makes the language xmlString to be sent from the server to the clients.
		/// </summary>
		/// <param name="languageList"></param>
		/// <returns></returns>
		private string MakeLanguageString(Hashtable languageList)
		{
			// The output is a flat ';'-separated list with no keys, so the fixed order of sections
			// and keys below is the only thing that identifies each entry. Adding, removing or
			// reordering a line changes every later position.
			string strReturn = "";
			Hashtable langHash;

			// Each section has its own try. A missing section or key abandons the rest of that
			// section, keeps what was already appended, and moves on to the next section, which
			// shifts every later position.
			try
			{
				//PDA_PenGrid
				langHash = (Hashtable) languageList["PDA_PenGrid"];
				// ';' is removed from every value so that one translation cannot become two
				// fields. Example: "Menu;Main" is sent as "MenuMain;".
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Menu_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["EditProfiles_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChooseSection_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChooseProfile_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SendPenData_MenuItem"]).Replace(";","") + ";";
                strReturn = strReturn + ((string) langHash["Undo_MenuItem"]).Replace(";","") + ";";
                strReturn = strReturn + ((string) langHash["Vertical"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Horizontal"]).Replace(";","") + ";";
                strReturn = strReturn + ((string) langHash["DeadPigs_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["MovePigs_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["MoveSow_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AddSow_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteSow_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["FindSow_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["PenError_Label"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_ProfileForm
				langHash = (Hashtable) languageList["PDA_ProfileForm"];
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["CurrentProfile_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_SectionChoice
				langHash = (Hashtable) languageList["PDA_SectionChoice"];
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChooseSection_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Section_ComboBox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_IPAddressSetup
				langHash = (Hashtable) languageList["PDA_IPAddressSetup"];
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["CurrentIP_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["EnterIP_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["OK_Button"]).Replace(";","") + ";";		
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ConnectingSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GotConnectionSentence"]).Replace(";","") + ";";	
				strReturn = strReturn + ((string) langHash["NoConnectionSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumberMismatchSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumberConversionSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_LanguageSetup
				langHash = (Hashtable) languageList["PDA_LanguageSetup"];
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChooseLanguage_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChooseLoginLanguage_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoLanguageSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoChangeSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["WrongScenarioSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["FindLanguageSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SendingLanguageSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ReceivingLanguageSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferCompleteSentence"]).Replace(";","") + ";";

			}
			catch(Exception){}

			try
			{
				//PDA_About
				langHash = (Hashtable) languageList["PDA_About"] ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Rights_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Warning_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_DeadPigForm
				langHash = (Hashtable) languageList["PDA_DeadPigForm"] ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Pen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeadPigs_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigs_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigs_TextBox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Weight_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["RemovePigs_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AvgWeightSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfRemovedSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NewNumOfPigsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NewAvgWeightSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_MovePigForm
				langHash = (Hashtable) languageList["PDA_MovePigForm"] ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ResourcePen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["PigsToBeMoved_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigs_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigs_TextBox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Weight_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TargetPen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["EnterPenId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoPenChosen"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChoosePen_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["MovePigs_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ChosenPenSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfPigsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AvgWeightSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfRemovedSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NumOfAddedSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NewNumOfPigsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NewAvgWeightSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_SowForms
				langHash = (Hashtable) languageList["PDA_SowForms"];
				// This section has four headline keys, one per sow form, instead of a single
				// HeadLine.
				strReturn = strReturn + ((string) langHash["HeadLineMove"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["HeadLineDelete"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["HeadLineAdd"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["HeadLineFind"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ShowSows_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["FindSow_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["PenId_TextBox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowId_TextBox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Select_Pcid_Combox"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ShowSows_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowsInPen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AllSowsInPen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["MoveSow_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteSow_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AddSow_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["MoveSow_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteSow_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["AddSow_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["FindSow_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["FiftySowsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["CouldNotDeleteSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TableErrorSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowExistsSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowExistsOnPenSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowDoesNotExistsSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_SendPenData
				langHash = (Hashtable) languageList["PDA_SendPenData"] ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["QuestionSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["WarningSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["OK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NotOK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["InfoHeadLine_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferringDataPenSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferCompletePenSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["WrongScenarioSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DataPenNotSendSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoConnectionSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ServerIPSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferringDataPenLogSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferCompletePenLogSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DataPenLogNotSendSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferringDataSowSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["TransferCompleteSowSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DataSowNotSendSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_ErrorForm
				langHash = (Hashtable) languageList["PDA_ErrorForm"] ;
				// This section begins with OK_Button rather than a headline.
				strReturn = strReturn + ((string) langHash["OK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ErrorHeader"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ConflictSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoChangeSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_PasswordSetup
				langHash = (Hashtable) languageList["PDA_PasswordSetup"] ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Question_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["WarningHeader"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["WarningSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

			try
			{
				//PDA_PenRollback
				langHash = (Hashtable) languageList["PDA_PenRollback"]  ;
				strReturn = strReturn + ((string) langHash["HeadLine"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Question_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SinglePen_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SingleSow_Label"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteAllOK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteSingleOK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["DeleteSingleSowOK_Button"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["Close_MenuItem"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["EnterPenIdSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["EnterSowIdSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoSuchPenSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["NoSuchSowSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["PenNotModifiedSentence"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["SowNotModifiedSentence"]).Replace(";","") + ";";
			}
			catch(Exception){}

            try
            {
                //PDA_UndoPenChanges
                langHash = (Hashtable)languageList["PDA_UndoPenChanges"];
                strReturn = strReturn + ((string)langHash["HeadLine"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["Question_Label"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["WarningHeader"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["AllPensSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["AllPenLogsSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["AllSowsSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["PrimaryPenSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["SecondaryPensSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["AffectedSowsSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["AffectedPenLogsSentence"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["OK_Button"]).Replace(";", "") + ";";
                strReturn = strReturn + ((string)langHash["NotOK_Button"]).Replace(";", "") + ";";
            }
            catch (Exception) { }

			try
			{
				//PDA_Pen_Properties
				langHash = (Hashtable) languageList["PDA_Pen_Properties"]  ;
				// Pen properties come in pairs per column: a profile name and then a grid name.
				strReturn = strReturn + ((string) langHash["ProfileName_Id"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Id"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Name"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Name"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Days"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Days"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Weight"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Weight"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_NoOfSows"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_NoOfSows"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_NoOfPigs"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_NoOfPigs"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Mixture"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Mixture"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Deviation"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Deviation"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_DeviationDays"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_DeviationDays"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_DeviationPercent"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_DeviationPercent"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_DistributionQuantityKg"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_DistributionQuantityKg"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_PercentOfMaxDailyQuantity"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_PercentOfMaxDailyQuantity"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_PenDays"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_PenDays"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_Summation"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_Summation"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_FixedQuantity"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_FixedQuantity"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_ValveStatus"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_ValveStatus"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_MultiphaseMixture"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_MultiphaseMixture"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_SectionId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_SectionId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_CurveId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_CurveId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_GroupId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_GroupId"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_TimeStamp"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["GridName_TimeStamp"]).Replace(";","") + ";";
				strReturn = strReturn + ((string) langHash["ProfileName_NodeId"]).Replace(";","") + ";";
				// The last value gets no trailing ';', so a complete string does not end in an
				// empty field.
				strReturn = strReturn + ((string) langHash["GridName_NodeId"]).Replace(";","");
			}
			catch(Exception){}

			// Empty when every section failed at its first key.
			return strReturn;
		}
		#endregion
	}
}
