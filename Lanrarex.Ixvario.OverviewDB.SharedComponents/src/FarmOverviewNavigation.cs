/*
 * Models a farm hierarchy for navigation. The caller passes in a Hashtable of farms. Each Farm
 * holds an untyped list of process controllers, and each ProcessController holds Scales and
 * Groupings. addSection and addGroup route each Section or Group into every Grouping whose
 * StartGroupNo to EndGroupNo range contains the group id. If no range matches, the item goes to
 * the controller's own "NO GROUPING" sentinel at index 0. Routing only checks groupings already in
 * the list, so real groupings must be added before the sections and groups that belong to them.
 * The ToString overrides return the id, except Scale, which returns scaleId, and Section, which
 * returns its name.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
    public class FarmOverviewNavigation
    {
        
		/// <summary>
		/// The constructor replaces this initial table, so FarmsHt returns exactly what the caller
		/// passed, including null.
		/// </summary>
		private Hashtable farmsHT = new Hashtable();
		public FarmOverviewNavigation(Hashtable farmsHt)
		{
			this.farmsHT = farmsHt;
		}

        public Hashtable FarmsHt
        {
            get
            {
                return this.farmsHT;
            }
		}

        #region Inner classes

		[Serializable()]
		public class Farm
		{
			private int id;
			private string farmName;
			/// <summary>
			/// The list is untyped and can be replaced through the setter, so nothing here enforces
			/// what it holds.
			/// </summary>
			private ArrayList processControllers = new ArrayList();
			
			public Farm(int id, string farmName)
			{
				this.id = id;
				this.farmName = farmName;
			}

			public int Id
			{
				get
				{
					return this.id;
				}
				set
				{
					this.id = value;
				}
			}

			public string FarmName
			{
				get
				{
					return this.farmName;
				}
				set
				{
					this.farmName = value;
				}
			}

			public ArrayList ProcessControllers
			{
				get
				{
					return this.processControllers;
				}
				set
				{
					this.processControllers = value;
				}
			}
			
			public override string ToString()
			{
                return id.ToString();
			}
		}

		[Serializable()]
        public class ProcessController
        {
		    private int id;
		    private string pcName;
		    private int farmId;
			/// <summary>
			/// Each controller has its own sentinel. Its range of -1 to -1 means a groupId of -1
			/// matches it inside the routing loop as well as through the fallback.
			/// </summary>
			private Grouping noGroupings = new Grouping(-1, "NO GROUPING", -1, -1);
			private ArrayList scales = new ArrayList();
            /// <summary>
            /// Groupings has no setter. Callers add real Grouping ranges to the returned list, and
            /// addSection and addGroup read those ranges.
            /// </summary>
            private ArrayList groupings = new ArrayList();

			public ProcessController(int id, string pcName, int farmId)
			{
				this.id = id;
				this.pcName = pcName;
				this.farmId = farmId;
            }

			public int Id
			{
				get
				{
					return this.id;
				}
				set
				{
					this.id = value;
				}
            }
			public string PcName
			{
				get
				{
					return this.pcName;
				}
				set
				{
					this.pcName = value;
				}
            }

            public ArrayList Groupings
            {
                get
                {
                    return this.groupings;
                }
            }
            /// <summary>
            /// Scales is filled through the returned list. The routing methods never touch it.
            /// </summary>
            public ArrayList Scales
            {
                get
                {
                    return this.scales;
                }
            }

			public override string ToString()
			{
				return this.id.ToString();
			}

			/// <summary>
			/// If the list is empty, the sentinel is added first. The loop then adds the section to
			/// every grouping whose inclusive range covers groupId, so overlapping ranges add it
			/// more than once. For example, with [sentinel, A(1..10)], groupId 5 goes only to A,
			/// and groupId 20 goes to the sentinel.
			/// </summary>
			public void addSection(int groupId, Section section)
			{
				if (this.groupings.Count == 0)
					this.groupings.Add(this.noGroupings);
				bool found = false;
				foreach (Grouping grouping in this.groupings)
				{
					if (groupId >= grouping.StartGroupNo && groupId <= grouping.EndGroupNo)
					{
						found = true;
						grouping.Sections.Add(section);
					}
				}
				if (!found)
				{
					// If real groupings were added before the first routing call, the sentinel is
					// not in the list yet. Inserting it at index 0 puts it where the next line
					// reads it.
					if (!this.groupings.Contains(this.noGroupings))
						this.groupings.Insert(0, this.noGroupings);
					((Grouping)this.groupings[0]).Sections.Add(section);
				}
			}
			/// <summary>
			/// Routes the group the same way as addSection. It also copies the matching grouping's
			/// range onto the group, so callers can later see which range it fell into.
			/// </summary>
			public void addGroup(int groupId, Group group)
			{
				if (this.groupings.Count == 0)
					this.groupings.Add(this.noGroupings);
				bool found = false;
				foreach (Grouping grouping in this.groupings)
				{
					if (groupId >= grouping.StartGroupNo && groupId <= grouping.EndGroupNo)
					{
						found = true;
						// Values of zero or below become 0 and 10000000. For example, a grouping
						// 3..8 gives the group 3..8, and the sentinel's -1..-1 gives 0..10000000.
						// If several groupings match, the last one's range stays on the group.
						group.GroupingStartId = grouping.StartGroupNo > 0 ? grouping.StartGroupNo : 0;
						group.GroupingEndId = grouping.EndGroupNo > 0 ? grouping.EndGroupNo : 10000000;
						grouping.Groups.Add(group);
					}
				}
				if (!found)
				{
					if (!this.groupings.Contains(this.noGroupings))
						this.groupings.Insert(0, this.noGroupings);
					// An unmatched group gets the same open range that a sentinel match would give
					// through the clamping above.
					group.GroupingStartId = 0;
					group.GroupingEndId = 10000000;
					((Grouping)this.groupings[0]).Groups.Add(group);
				}
			}
        }

		[Serializable()]
        public class Section
        {	
            private int id;
            private string name;
            private int pcId;
            private int farmId;
			private int autoId;
			private int groupId;
			/// <summary>
			/// Plain record of a section's ids and name. addSection files it by the groupId passed
			/// to that method, not by this object's GroupId.
			/// </summary>
			public Section(int id, string name, int pcId, int farmId, int autoId, int groupId) 
            {
                    this.id = id;
                    this.name = name;
                    this.pcId = pcId;
                    this.farmId = farmId;
					this.autoId = autoId;
					this.groupId = groupId;
            }
            public int Id 
            {
                get 
                {
                    return this.id;
                }
				set
				{
					this.id = value;
				}
            }
            
            public string Name 
            {
                get 
                {
                    return this.name;
                }
				set
				{
					this.name = value;
				}
            }
            
            public int PcId 
            {
                get 
                {
                    return this.pcId;
                }
				set
				{
					this.pcId = value;
				}
            }
            
            public int FarmId 
            {
                get 
                {
                    return this.farmId;
                }
				set
				{
					this.farmId = value;
				}
            }
			
			public int AutoId 
			{ 
				get
				{ 
					return autoId; 
				} 
				set
				{ 
					autoId = value; 
				} 
			}

			public int GroupId
			{
				get
				{
					return groupId;
				}
				set
				{
					groupId = value;
				}
			}
	
			/// <summary>
			/// Returns the name, which may be null.
			/// </summary>
			public override string ToString()
			{
                return this.name;
			}
        }

		[Serializable()]
		public class Group
		{
			private int id;
			private int pcId;
			private int farmId;
			private int group_day;
			private DateTime startDate;
			private DateTime endDate;
			private int autoId;

			/// <summary>
			/// With start 0 above end -1, the group holds a range that contains nothing until
			/// addGroup overwrites both values.
			/// </summary>
			private int groupingStartId = 0;
			private int groupingEndId = -1;
			public Group(int id, int pcId, int farmId, int group_day, DateTime startDate, DateTime endDate, int autoId)
			{
				this.id = id;
				this.pcId = pcId;
				this.farmId = farmId;
				this.group_day = group_day;
				this.startDate = startDate;
				this.endDate = endDate;
				this.autoId = autoId;
			}

			public int Id
			{
				get
				{
					return this.id;
				}
				set
				{
					this.id = value;
				}
			}
			
			public int PcId
			{
				get
				{
					return this.pcId;
				}
				set
				{
					this.pcId = value;
				}
			}
			
			public int FarmId
			{
				get
				{
					return this.farmId;
				}
				set
				{
					this.farmId = value;
				}
			}
			
			public int Group_day
			{
				get
				{
					return this.group_day;
				}
				set
				{
					this.group_day = value;
				}
			}
			
			public DateTime StartDate
			{
				get
				{
					return this.startDate;
				}
				set
				{
					this.startDate = value;
				}
			}
			
			public DateTime EndDate
			{
				get
				{
					return this.endDate;
				}
				set
				{
					this.endDate = value;
				}
			}
			public override string ToString()
			{
				return this.id.ToString();
			}

			public int AutoId
			{
				get
				{
					return this.autoId;
				}
				set
				{
					this.autoId = value;
				}
			}
			public int GroupingStartId
			{
				get
				{
					return groupingStartId;
				}
				set
				{
					groupingStartId = value;
				}
			}
			public int GroupingEndId
			{
				get
				{
					return groupingEndId;
				}
				set
				{
					groupingEndId = value;
				}
			}
		}
        
		[Serializable()]
		public class Scale
		{
            /// <summary>
            /// ToString returns scaleId rather than autoId, so two scales on different controllers
            /// can show the same text.
            /// </summary>
            private int autoId;
            private int pcId;
            private int scaleId;
			
			public Scale (int autoId, int pcId, int scaleId)
			{
                this.autoId = autoId;
                this.pcId = pcId;
                this.scaleId = scaleId;
			}

            public int AutoId
            {
                get
                {
                    return this.autoId;
                }
                set
                {
                    this.autoId = value;
                }

            }
            public int PcId
            {
                get
                {
                    return this.pcId;
                }
                set
                {
                    this.pcId = value;
                }
            }

            public int ScaleId
            {
                get
                {
                    return this.scaleId;
                }
                set
                {
                    this.scaleId = value;
                }
            }

			public override string ToString()
			{
				return this.scaleId.ToString();
			}
		}

        #endregion Innerclasses

    }
}
