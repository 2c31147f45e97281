/*
 * Pairs a controller id with a list of pens, which starts empty. The parameterless constructor
 * leaves the id at 0, and both the id and the list can be replaced later.
 */
using System.Collections;

namespace Model
{
	public class ProcessControlNode
	{
		private int processControllerId;
		private ArrayList penList = new ArrayList() ;

		public ProcessControlNode()
		{
		}

		public ProcessControlNode ( int nodeId ) 
		{
			processControllerId = nodeId;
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
		public ArrayList PenList
		{
			get
			{
				return penList;
			}
			set
			{
				penList = value;
			}
		
		}
	
	}
}
