/*
 * Carries a request parameter that names a tank by id and pcid, on top of what PCParam holds. Both
 * ordinary constructors set Type to REMOTE_PARAM.GET_OUTLET_CLOSE_AND_TANK_EMPTY, so the receiver
 * can tell the request kind from Type alone. Serialization is handed to SerializationHelper with
 * the instance itself.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class GetRemoteCheckOutletAndTankEmpty : PCParam, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Both values stay 0 when the parameterless constructor is used.
		/// </summary>
		private int tankId=0;
		private int tankPcid=0;

		public GetRemoteCheckOutletAndTankEmpty()
		{
			Type = REMOTE_PARAM.GET_OUTLET_CLOSE_AND_TANK_EMPTY ;			
		}

		public GetRemoteCheckOutletAndTankEmpty(int tankId, int tankPcid)
		{
			Type = REMOTE_PARAM.GET_OUTLET_CLOSE_AND_TANK_EMPTY;
			this.TankId = tankId;
			this.TankPcid = tankPcid;
		}

		
		// ///////////////////////////////////////////////////////////////////////
		// Datafields
		//
		// ///////////////////////////////////////////////////////////////////////
		
		public int TankId
		{
			get { return this.tankId; }	
			set { this.tankId = value; }
		}

		public int TankPcid
		{
			get { return this.tankPcid; }	
			set { this.tankPcid = value; }
		}

		#region ISerializable Members

		public GetRemoteCheckOutletAndTankEmpty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Marked new, this hides any inherited GetObjectData; because the class lists
		/// ISerializable itself, calls made through that interface map to this method.
		/// </summary>
		public new void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

	}
}
