/*
 * attach takes another IRemoteFarmAgent, so two agents can call each other.
 */
using System.Collections;

using FarmAgent;

namespace FarmAgentInterface
{
	public interface IRemoteFarmAgent
	{
		void attach(IRemoteFarmAgent callback);
		void detach();
		void updatedPdbList(Hashtable nodeList);
	}
}
