using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The class contains a section silo object on the disc for a mix silo.
	/// If the mix silo has devided silos the section silo objects will be sub properties in the mix silo.
	/// It will only be used in the GUI, because the content of this class will in the setup be put of
	/// <see cref="DF_MixSilo"/> and into the controllers. 
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	[Serializable]
	public class DF_SectionSilo : ISerializable
	{
		/// <summary>
		/// Every range-checked field starts at 0, which is inside its range, so a silo built with
		/// the default constructor can be read without throwing.
		/// </summary>
		private Int32 sectionSiloId;
		private Int32 sectionPlantId;
		private Int32 emptySensorAmount;
		private Int32 levelSensorAmount;
		private Int32 fullSensorAmount;
		private Int32 outletId;
		private Int32 feedhopperPositionInDisc;
		private Int32 returnOutletPositionInDisc;
		/// <summary>
		/// The Id for the section silo.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 SectionSiloId 
		{
			get 
			{
				if(0 > this.sectionSiloId || this.sectionSiloId > 99)
				{
					throw new DataValidatingException("\nSectionSiloId property not between 0 and 99.", "DF_SectionSilo_SectionSiloId");
				}
				return this.sectionSiloId;
			}
			set
			{
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nSectionSiloId set value not between 0 and 99. Value was " + value + ".", "DF_SectionSilo_SectionSiloId");
				}
				// The field is assigned before the list is told, so a listener that reads the item
				// sees the new value. A rejected value throws before this line, and then no event
				// fires.
				sectionSiloId = value;
				
				// Outside a list m_list is null, and then nothing is raised. This also holds while
				// the constructor runs, because m_list is attached only afterwards.
				if( m_list != null )
				{
				// IndexOf gives -1 if m_list is set but this item has since been removed from it.
				// In that case the ItemChanged event carries -1 as its index.
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		
		/// <summary>
		/// The name of the silo
		/// </summary>
		public String Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// Name is not checked in any way. A null value is stored as given, and only the
				// field initializer supplies the empty default.
				name = value;
				
				if( m_list != null )
				{
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// Id that identifies which <see cref="DF_SectionPlant"/> the silo is connected to.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 SectionPlantId 
		{
			get 
			{
				if(0 > this.sectionPlantId || this.sectionPlantId > 99)
				{
					throw new DataValidatingException("\nSectionPlantId property not between 0 and 99.", "DF_SectionSilo_SectionPlantId");
				}
				return this.sectionPlantId;
			}
			set
			{
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nSectionPlantId set value not between 0 and 99. Value was " + value + ".", "DF_SectionSilo_SectionPlantId");
				}
				sectionPlantId = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		
		/// <summary>
		/// The "sensor" in the silo that controls that it is empty.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 EmptySensorAmount 
		{
			get 
			{
				// The range is 0 to 999999, both ends included. It is checked on read as well as
				// on write.
				if(0 > this.emptySensorAmount || this.emptySensorAmount > 999999)
				{
					throw new DataValidatingException("\nEmptySensorAmount property not between 0 and 999999.", "DF_SectionSilo_EmptySensorAmount");
				}
				return this.emptySensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nEmptySensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_EmptySensorAmount");
				}
				emptySensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The amount of raw materials above the <see cref="EmptySensorAmount"/> into the distribution is stopped. 
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 LevelSensorAmount 
		{
			get 
			{
				if(0 > this.levelSensorAmount || this.levelSensorAmount > 999999)
				{
					throw new DataValidatingException("\nLevelSensorAmount property not between 0 and 999999.", "DF_SectionSilo_LevelSensorAmount");
				}
				return this.levelSensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nLevelSensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_LevelSensorAmount");
				}
				levelSensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The maximum content of the silo.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 FullSensorAmount 
		{
			get 
			{
				if(0 > this.fullSensorAmount || this.fullSensorAmount > 999999)
				{
					throw new DataValidatingException("\nFullSensorAmount property not between 0 and 999999.", "DF_SectionSilo_FullSensorAmount");
				}
				return this.fullSensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nFullSensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_FullSensorAmount");
				}
				fullSensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		/// <summary>
		/// Id that identifies which outlet the silo release product to.
		/// </summary>
		public Int32 OutletId 
		{
			// OutletId has no range check, unlike the other numeric properties. Any Int32 is
			// stored and raised to the list.
			get 
			{
				return this.outletId;
			}
			set
			{
				outletId = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// Position in the "disc" that the silo dumps material down the feed hopper.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 5000.
		/// </exception>
		public Int32 FeedhopperPositionInDisc 
		{
			get 
			{
				// The disc position runs from 0 to 5000, both ends included. The feed hopper and
				// return outlet positions share this range but are not compared with each other.
				if(0 > this.feedhopperPositionInDisc || this.feedhopperPositionInDisc > 5000)
				{
					throw new DataValidatingException("\nFeedhopperPositionInDisc property not between 0 and 5000.", "DF_SectionSilo_FeedhopperPositionInDisc");
				}
				return this.feedhopperPositionInDisc;
			}
			set
			{
				if(0 > value || value > 5000)
				{
					throw new DataValidatingException("\nFeedhopperPositionInDisc set value not between 0 and 5000. Value was " + value + ".", "DF_SectionSilo_FeedhopperPositionInDisc");
				}
				feedhopperPositionInDisc = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		/// <summary>
		/// Position in the "disc" that the silo can dump product put into the silo (from big return silos).
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 5000.
		/// </exception>
		public Int32 ReturnOutletPositionInDisc 
		{
			get 
			{
				if(0 > this.returnOutletPositionInDisc || this.returnOutletPositionInDisc > 5000)
				{
					throw new DataValidatingException("\nReturnOutletPositionInDisc property not between 0 and 5000.", "DF_SectionSilo_ReturnOutletPositionInDisc");
				}
				return this.returnOutletPositionInDisc;
			}
			set
			{
				if(0 > value || value > 5000)
				{
					throw new DataValidatingException("\nReturnOutletPositionInDisc set value not between 0 and 5000. Value was " + value + ".", "DF_SectionSilo_ReturnOutletPositionInDisc");
				}
				returnOutletPositionInDisc = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The field initializer runs before any constructor body, so Name is never null on a new
		/// silo unless null is set explicitly.
		/// </summary>
		private String name = "";
		/// <summary>
		/// Constructor for the <see cref="DF_SectionSilo"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public DF_SectionSilo()
		{
		}

		/// <summary>
		/// Each argument goes through its setter, so a bad value throws part-way through, leaving
		/// the fields before it already set. No list event fires, because m_list is still null.
		/// </summary>
		public DF_SectionSilo(Int32 sectionSiloId, String name, Int32 sectionPlantId, Int32 emptySensorAmount, Int32 levelSensorAmount, Int32 fullSensorAmount, Int32 outletId, Int32 feedhopperPositionInDisc, Int32 returnOutletPositionInDisc)
		{
			SectionSiloId = sectionSiloId;
			Name = name;
			SectionPlantId = sectionPlantId;
			EmptySensorAmount = emptySensorAmount;
			LevelSensorAmount = levelSensorAmount;
			FullSensorAmount = fullSensorAmount;
			OutletId = outletId;
			FeedhopperPositionInDisc = feedhopperPositionInDisc;
			ReturnOutletPositionInDisc = returnOutletPositionInDisc;
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="DF_SectionSilo"/> class.
		/// </summary>
		public DF_SectionSilo clone()
		{
			// The copy is a new object whose m_list is null, so changing the copy never raises
			// events on the original's list.
			return new DF_SectionSilo(SectionSiloId, Name, SectionPlantId, EmptySensorAmount, LevelSensorAmount, 
				FullSensorAmount, OutletId, FeedhopperPositionInDisc, ReturnOutletPositionInDisc);
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="DF_SectionSilo"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public DF_SectionSilo(SerializationInfo info, StreamingContext context)
		{
			// m_list is marked NonSerialized, so a deserialized silo comes back detached and
			// raises no list events until it is attached again.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="DF_SectionSilo"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

		// Backpointer to the list. For some reason the CollectionBase doesn't do this for us, or does but I don't see
		// how to access it. 
		[NonSerialized]
		public IList m_list = null;

		/// <summary>
		/// m_list must really be a DF_SectionSiloList_Adv, because any other IList here causes an
		/// InvalidCastException on the first property change.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if( m_list != null )
			{
				((DF_SectionSiloList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
	/// <summary>
}
