/*
 * Carries the filter for an overview query: a date range plus the chosen sections, groups and
 * scales. The constructor stores the given list references as they are. Later changes to the
 * caller's lists therefore show through, and a null argument stays null. Nothing checks that from
 * comes before to.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable()]
    public class FarmOverviewSearchParams
    {
        private DateTime from;
        private DateTime to;
        /// <summary>
        /// These three lists are untyped, so the types of their elements are not checked here.
        /// </summary>
        private ArrayList sections;
        private ArrayList groups;
        private ArrayList scales;

        public FarmOverviewSearchParams(DateTime from, DateTime to, ArrayList sections, ArrayList groups, ArrayList scales)
        {
            this.from = from;
            this.to = to;
            this.sections = sections;
            this.groups = groups;
            this.scales = scales;
        }

        public DateTime From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        public DateTime To
        {
            get
            {
                return to;
            }
            set
            {
                to = value;
            }
        }

        public ArrayList Sections
        {
            get
            {
                return sections;
            }
            set
            {
                sections = value;
            }
        }

        public ArrayList Groups
        {
            get
            {
                return groups;
            }
            set
            {
                groups = value;
            }
        }
        public ArrayList Scales
        {
            get
            {
                return scales;
            }
            set
            {
                scales = value;
            }
        }
    }

}
