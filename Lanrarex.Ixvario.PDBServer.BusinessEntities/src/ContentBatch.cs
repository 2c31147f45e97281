/*
 * Holds one batch's analysis record: a batch number, an id, twelve analysis values, a fermentation
 * percentage, a pipe segment type and an ArrayList of consist-of records, serialized through
 * SerializationHelper. Each property setter stores its value and, when m_list points at an owning
 * list, raises an ItemChanged event for the object's own index through InvokeListChanged.
 * InvokeListChanged forwards that event to ContentBatchList_Adv.InvokeOnListChanged, so listeners
 * of that list learn which row changed. While m_list is null, the setters are plain assignments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities{
	[Serializable]
	public class ContentBatch: ISerializable {
		//Inner variables
		private int batchNo;
		private int id;
		private double ana_v_1;
		private double ana_v_2;
		private double ana_v_3;
		private double ana_v_4;
		private double ana_v_5;
		private double ana_v_6;
		private double ana_v_7;
		private double ana_v_8;
		private double ana_v_9;
		private double ana_v_10;
		private double ana_v_11;
		private double ana_v_12;
		private int actualFermPercent;

		/// <summary>
		/// The default constructor leaves this null; only the full constructor creates an empty
		/// ArrayList.
		/// </summary>
		private ArrayList batchConsistOfAL;
		/// <summary>
		/// Neither constructor sets this, so it holds the enum's numeric zero value until it is
		/// assigned.
		/// </summary>
		private PIPE_SEGMENT_TYPE pipeSegmentType;
	
		public ContentBatch()
		{}

		public int ActualFermPercent {
			get  {
				return actualFermPercent; 
			}
			set {
				actualFermPercent = value;
				// The null check keeps objects outside any list from raising events. It also makes
				// every setter call in the constructor silent, because m_list is still null at
				// that point.
				if( m_list != null )
				{
					
					// IndexOf(this) finds the position using the list's own equality. If the
					// object is no longer in the list, IndexOf gives -1 and the event carries that
					// index.
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}

		public int BatchNo {
			get  {
				return batchNo; 
			}
			set {
				batchNo = value;
				if( m_list != null )
				{
					
					// Like every setter here, this raises one ItemChanged event per assignment,
					// even when the new value equals the old one.
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public int Id {
			get  {
				return id; 
			}
			set {
				id = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_1 {
			get  {
				return ana_v_1; 
			}
			set {
				ana_v_1 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_2 {
			get  {
				return ana_v_2; 
			}
			set {
				ana_v_2 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_3 {
			get  {
				return ana_v_3; 
			}

			set {
				ana_v_3 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}

		public double Ana_v_4 {
			get  {
				return ana_v_4; 
			}
			set {
				ana_v_4 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_5 {
			get  {
				return ana_v_5; 
			}
			set {
				ana_v_5 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_6 {
			get  {
				return ana_v_6; 
			}
			set {
				ana_v_6 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_7 {
			get  {
				return ana_v_7; 
			}
			set {
				ana_v_7 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_8 {
			get  {
				return ana_v_8; 
			}
			set {
				ana_v_8 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_9 {
			get  {
				return ana_v_9; 
			}
			set {
				ana_v_9 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_10 {
			get  {
				return ana_v_10; 
			}
			set {
				ana_v_10 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_11 {
			get  {
				return ana_v_11; 
			}
			set {
				ana_v_11 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}
		public double Ana_v_12 {
			get  {
				return ana_v_12; 
			}
			set {
				ana_v_12 = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}

		public ArrayList BatchConsistOfAL {
			get  {
				return batchConsistOfAL; 
			}
			set {
				// The list is stored by reference, so adding or removing records raises no event;
				// only replacing the whole list does.
				batchConsistOfAL = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}

		public PIPE_SEGMENT_TYPE PipeSegmentType {
			get  {
				return pipeSegmentType; 
			}
			set {
				pipeSegmentType = value;
				if( m_list != null )
				{
					
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));
				}
            }
		}

		/// <summary>
		/// Constructor. Create a batch in Batch via it's session variables.
		/// Also has an ArrayList containing all consist of records that belogns to this 
		/// contentBatch.
		/// </summary>
		public ContentBatch(
			int dbBatchNo , 
			int dbId , 
			double dbAna_v_1 , 
			double dbAna_v_2 , 
			double dbAna_v_3 , 
			double dbAna_v_4 , 
			double dbAna_v_5 , 
			double dbAna_v_6 , 
			double dbAna_v_7 , 
			double dbAna_v_8 , 
			double dbAna_v_9 , 
			double dbAna_v_10 , 
			double dbAna_v_11 , 
			double dbAna_v_12,
			int actualFermPercent)
		{
			this.BatchNo = dbBatchNo;
			this.Id = dbId;
			this.Ana_v_1 = dbAna_v_1;
			this.Ana_v_2 = dbAna_v_2;
			this.Ana_v_3 = dbAna_v_3;
			this.Ana_v_4 = dbAna_v_4;
			this.Ana_v_5 = dbAna_v_5;
			this.Ana_v_6 = dbAna_v_6;
			this.Ana_v_7 = dbAna_v_7;
			this.Ana_v_8 = dbAna_v_8;
			this.Ana_v_9 = dbAna_v_9;
			this.Ana_v_10 = dbAna_v_10;
			this.Ana_v_11 = dbAna_v_11;
			this.Ana_v_12 = dbAna_v_12;
			// A fresh empty list is created here, and consist-of records are added to it
			// afterwards.
			this.BatchConsistOfAL = new ArrayList();
			this.ActualFermPercent = actualFermPercent;
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		public ContentBatch(SerializationInfo info, StreamingContext context) {
			// No state is set in this body; the fields, and the owner reference, hold only what
			// SerializationHelper assigns.
			SerializationHelper.deserializeObject(info, this);
		}


		/// <summary>
		/// Serialization method
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// The owner reference is public and is assigned from outside; no code in this class sets
		/// it.
		/// </summary>
		[NonSerialized]
		public IList m_list;
		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
			{
				( (ContentBatchList_Adv) m_list ).InvokeOnListChanged(e);
			}
		}
	}




}
