/*
 * Pushes a whole node table, or a farm name with its id.
 */
using System.Collections;

namespace FarmAgentInterface
{
	public interface IFarmAgentMulticast
	{
		void synchronizeNodeList(Hashtable nodeList);
        void setFarmName(string farmName, int farmId);
	}
}
