/*
 * Holds a farm's contact details and the port and IP string of its database as one serializable
 * record. The full constructor assigns every value through the property setters, so Id and
 * FarmDbPort are range-checked and each string setter removes apostrophes before storing. clone
 * rebuilds a copy through that same constructor, which runs all the checks again. Serialization in
 * both directions is handed to SerializationHelper together with the instance itself.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class FarmList  : System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// With no initializer id starts at 0, which lies inside the accepted 0 to 999 range, so a
		/// default instance reads back without throwing.
		/// </summary>
		int id;
		string name = "";
		string addr = "";
		string zip = "";
		string city = "";
		string tlf = "";
		string fax = "";
		string sENo = "";
		string cHRNo = "";
		string giro = "";
		int farmDbPort = 0;
		string farmDbIP = "";

		/// <summary>
		/// Constructor for FarmList class
		/// </summary>
		public FarmList(int dbId, string dbName, string dbAddr, string dbZip, string dbCity, string dbTlf, string dbFax, 
			string dbSENo, string dbCHRNo, string dbGiro, int dbFarmDbPort, string dbFarmDbIP)
		{
			// Going through the properties instead of the fields means an out-of-range id or port
			// throws DataValidatingException here, and a null string argument throws
			// NullReferenceException from Replace.
			Id = dbId; 
			Name = dbName;
			Addr = dbAddr;
			Zip = dbZip;
			City = dbCity;
			Tlf = dbTlf;
			Fax = dbFax;
			SENo = dbSENo;
			CHRNo = dbCHRNo;
			Giro = dbGiro;
			FarmDbPort = dbFarmDbPort;
			FarmDbIP = dbFarmDbIP;
		}

		/// <summary>
		/// Leaves every field at its initializer: id and port 0, all strings empty.
		/// </summary>
		public FarmList() 
		{
		}

		public int Id
		{
			get 
			{
				// The getter repeats the setter's range check, so an out-of-range value in the
				// field, however it got there, throws on read instead of being returned.
				if((0 > id) || (id > 999))
				{		
					throw new DataValidatingException("\nId property not between 0 and 999.", "FarmList_Id");
				}
				return id; 
			}
			set 
			{
				if((0 > value) || (value > 999))
				{
					throw new DataValidatingException("\nId set value not between 0 and 999. Value was "+value+".", "FarmList_Id");
				}
				id = value; 
			}
		} //-0-

		public string Name 
		{
			get{ return name; }
			set{ 
				// Every apostrophe is removed, so "Farm's" is stored as "Farms"; the same rule
				// applies in each string setter below.
				value = value.Replace("'","");
				name = value; 
			}
		} //-1-

		public string Addr
		{
			get{ return addr; }
			set{ 
				value = value.Replace("'","");
				addr = value; 
			}
		} //-2-

		public string Zip
		{
			get{ return zip; }
			set{ 
				value = value.Replace("'","");
				zip = value; 
			}
		} //-3-

		public string City
		{
			get{ return city; }
			set{ 
				value = value.Replace("'","");
				city = value; 
			}
		} //-4-

		public string Tlf
		{
			get{ return tlf; }
			set{ 
				value = value.Replace("'","");
				tlf = value; 
			}
		} //-5-

		public string Fax
		{
			get{ return fax; }
			set{ 
				value = value.Replace("'","");
				fax = value; 
			}
		} //-6-

		public string SENo
		{
			get{ return sENo; }
			set{ 
				value = value.Replace("'","");
				sENo = value; 
			}
		} //-7-

		public string CHRNo
		{
			get{ return cHRNo; }
			set{ 
				value = value.Replace("'","");
				cHRNo = value; 
			}
		} //-8-

		public string Giro
		{
			get{ return giro; }
			set{ 
				value = value.Replace("'","");
				giro = value; 
			}
		} //-9-

		public int FarmDbPort
		{
			get
			{
				// Accepts 0 through 65536 inclusive: 65536 passes, while 65537 or -1 throws.
				if((0 > farmDbPort)||(farmDbPort > 65536) )
				{		
					throw new DataValidatingException("\nFarmDbPort property not between 0 and 65.536.", "FarmList_FarmDbPort");
				}
				return farmDbPort; 
			}
			set
			{
				if((0 > value)||(value > 65536) )
				{
					throw new DataValidatingException("\nFarmDbPort set value not between 0 and 65.536. Value was "+value+".", "FarmList_FarmDbPort");
				}
				farmDbPort = value; 
			}
		} //-10-

		public string FarmDbIP
		{
			get{ return farmDbIP; }
			set{ 
				value = value.Replace("'","");
				farmDbIP = value; 
			}
		} //-11-

		/// <summary>
		/// Clone this instance of FarmList. The clone is only
		/// cloned one layer - elements in clone have same references as
		/// elements in original.
		/// </summary>
		public FarmList clone()
		{
			// The arguments are read through the getters, so an out-of-range Id or FarmDbPort
			// throws here; passing the strings back through the setters changes nothing, since
			// they hold no apostrophes left to strip.
			return new FarmList(Id, Name, Addr, Zip, City, Tlf, Fax, SENo, CHRNo, Giro, FarmDbPort, FarmDbIP);
		}
		#region ISerializable Members

		/// <summary>
		/// Deserialization constructor used through ISerializable; it fills this instance by way of
		/// SerializationHelper instead of reading named entries itself.
		/// </summary>
		public FarmList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
