using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using PdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode;

namespace PDA_Server
{
	/// <summary>
	/// holds operationmodes for all processcontrollerId:s, meaning each PC.
	/// </summary>
	public class OperationModeHolder
	{
		#region Singleton

		private static OperationModeHolder instance;
		private static object syncInstance = new object();

		private OperationModeHolder()
		{
		}

		public static OperationModeHolder Instance
		{
			get
			{
				lock (syncInstance)
				{
					if (instance == null)
					{
						instance = new OperationModeHolder();
					}
					return instance;
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Stores modes already converted to the PDA type, so readers need no conversion.
		/// </summary>
		private Hashtable operationModeHT = new Hashtable();

		/// <summary>
		/// Called by the ClientHandler class to get the OperationMode of a specific PC.
		/// </summary>
		/// <param name="processControllerId">Parameter processControllerId is used to identify the PC</param>
		public OperationMode getOperationMode(int processControllerId)
		{
			lock (operationModeHT.SyncRoot)
			{
				if (operationModeHT.ContainsKey(processControllerId) == true)
				{
					// Lookup, like every read and write of this table, happens under SyncRoot.
					return (OperationMode) operationModeHT[processControllerId];
				}
			}
			// A controller that has never reported a mode is treated as Online.
			return OperationMode.Online;
		} 

		/// <summary>
		/// Called by the OperationModeGetter class to set a new operationMode in the hashtable,
		/// when a new OperationMode has been collected from the PDB_Server.
		/// Note that there exist two types of OperationModes, PdaServerOperationMode,
		/// and PdbOperationMode. Only thr PdbOperationMode is used in the parameter.
		/// </summary>
		/// <param name="operationMode">The new operationMode</param>
		/// <param name="processControllerId">processControllerId is used to identify the PC</param>
		public void setNewOperationMode(PdbOperationMode operationMode, int processControllerId)
		{
			lock (operationModeHT.SyncRoot)
			{
				if (operationModeHT.ContainsKey(processControllerId) == true)
				{
					// Insert-or-replace: one entry per controller id, and the latest mode wins.
					operationModeHT[processControllerId] = convertPdbOperationModeToPdaOperationMode(operationMode);
				}
				else
				{
					operationModeHT.Add(processControllerId, convertPdbOperationModeToPdaOperationMode(operationMode));
				}
			}
		}

		/// <summary>
		/// Used for converting between the two types of OperationModes, since PDB_Server has its own
		/// OperationMode in its OperationMode.cs file.
		/// </summary>
		private OperationMode convertPdbOperationModeToPdaOperationMode(PdbOperationMode operationMode)
		{
			switch (operationMode)
			{
				case PdbOperationMode.Offline:
					return OperationMode.Offline;
				case PdbOperationMode.Paused:
					return OperationMode.Paused;
				case PdbOperationMode.Online:
					return OperationMode.Online;
			}
			// Any PDB mode not listed above also maps to Online.
			return OperationMode.Online;
		}
	}
}//Namespace PDA_Server
