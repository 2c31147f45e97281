/*
 * Holds the results for one section: an id, a name and an untyped Values list that starts empty.
 * The parameterless constructor leaves the id at 0 and the name null. The two-argument constructor
 * sets both.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Summary description for ResultSection.
	/// </summary>
	[Serializable()]
	public class ResultSection
	{
		private int id;
        private string name;
		private ArrayList values = new ArrayList();
		
		public ResultSection()
		{
		}

        public ResultSection(int id, string name)
        {
            this.id = id;
            this.name = name;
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

		/// <summary>
		/// The setter accepts any list, including null, and replaces the one created at
		/// construction.
		/// </summary>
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
	}
}
