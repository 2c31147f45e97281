/*
 * Callback that receives node tables, a farm name, and a switch to ghost state.
 */
using System.Collections;

namespace FarmAgentInterface
{
	public interface IFarmAgentPdbListCallback
    {
        void updatedPdbList(Hashtable nodeList);
        void setFarmName(string farmName);
        void setToGhost();
    }
}
