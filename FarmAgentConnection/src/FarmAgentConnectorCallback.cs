using System;
using System.Collections;
using System.Net.Sockets;
using FarmAgentInterface;

namespace FarmAgentConnection
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets remote callers invoke it by reference; each callback
	/// is forwarded to the FarmAgentConnector singleton.
	/// </summary>
	public class FarmAgentConnectorCallback : MarshalByRefObject, IFarmAgentPdbListCallback 
	{
        public FarmAgentConnectorCallback() { }

        public void updatedPdbList(Hashtable nodeList)
        {
            FarmAgentConnector.Instance.connectedPDBsChanged_fromFarmAgent(nodeList);
        }
        public void setFarmName(string farmName)
        {
            FarmAgentConnector.Instance.farmNameChanged_fromFarmAgent(farmName);
        }
        public void setToGhost()
        {
            FarmAgentConnector.Instance.setToGhost_fromFarmAgent();
        }

        /// <summary>
        /// A null lease means .NET Remoting never expires this object, so callbacks keep arriving
        /// however long it sits idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
