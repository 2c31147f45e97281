/*
 * Serializable description of one process controller: its id, name, farm id, number of scales,
 * controller type and a list of user entries. The full constructor routes the scalar values
 * through property setters, which only store them. It keeps the passed ArrayList itself rather
 * than a copy.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for ProcessController.
	/// </summary>
	[Serializable]
	public class ProcessController
	{
		private int						processControllerId;

		private string					processControllerName	= "";

		private int						farmId;

		private int						noOfScales;

        private ProcessControllerType   processControllerType;

		/// <summary>
		/// Starts as an empty list, so items can be added to a default controller without a null
		/// check. The full constructor replaces it with the argument, even if that is null.
		/// </summary>
		private ArrayList               userDataAL              = new ArrayList();

		public ProcessController()
		{}

		public ProcessController(       int                     processControllerId,
										string                  processControllerName,
										int                     farmId,
										int                     noOfScales,
                                        ProcessControllerType   processControllerType,
										ArrayList               userDataAL)
		{
			ProcessControllerId						= processControllerId;
			ProcessControllerName					= processControllerName;
			FarmId									= farmId;
			NoOfScales								= noOfScales;
            ProcessControllerType                   = processControllerType;
			this.userDataAL							= userDataAL;
		}

		#region ProcessControllerId
		public int ProcessControllerId
		{
			get
			{
				return processControllerId;
			}
			set
			{
				processControllerId					= value;
			}
		}
		#endregion

		#region ProcessControllerName
		public string ProcessControllerName
		{
			get
			{
				return processControllerName;
			}
			set
			{
				processControllerName			    = value;
			}
		}
		#endregion

		#region FarmId
		public int FarmId
		{
			get
			{
				return farmId;
			}
			set
			{
				farmId								= value;
			}
		}
		#endregion

		#region NoOfScales
		public int NoOfScales
		{
			get
			{
				return noOfScales;
			}
			set
			{
				noOfScales							= value;
			}
		}
		#endregion

		#region ProcessControllerType
		public ProcessControllerType ProcessControllerType
		{
			get
			{
				return processControllerType;
			}
			set
			{
				processControllerType               = value;
			}
		}
		#endregion

		#region UserDataAL
		/// <summary>
		/// Collection of UserData objects
		/// </summary>
		public ArrayList UserDataAL
		{
			// Returns the stored list itself, so a caller that adds or removes items changes this
			// controller's contents.
			get
			{
				return userDataAL;
			}
			set
			{
				userDataAL							= value;
			}
		}
		#endregion
	}
}
