/*
 * Holds the results for one group id: an untyped Values list that can hold many entries, and a
 * ReferenceData hashtable. Both start empty and can be replaced, including with null. The
 * parameterless constructor leaves the id at 0.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Container for one DayResult
	/// </summary>
	[Serializable()]
	public class ResultGroup
	{
        private int id;
		private ArrayList values = new ArrayList();
        /// <summary>
        /// Keys and values are untyped. Nothing here reads or fills this table.
        /// </summary>
        private Hashtable referenceData = new Hashtable();
		
        public ResultGroup()
		{
        }
        public ResultGroup(int id)
        {
            this.id = id;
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


        public ArrayList Values
        {
            get
            {
                return this.values;
            }
            set
            {
                this.values = value;
            }
		}

        public Hashtable ReferenceData
        {
            get
            {
                return this.referenceData;
            }
            set
            {
                this.referenceData = value;
            }
        }
	}
}
