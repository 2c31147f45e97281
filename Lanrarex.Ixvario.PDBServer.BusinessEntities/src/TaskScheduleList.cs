/*
 * Serializable holder for one untyped ArrayList; the List setter may swap in another instance or
 * null, and nothing checks element types.
 */
using System;
using System.Collections.Generic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class TaskScheduleList
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();

        public TaskScheduleList() { }
        
        public System.Collections.ArrayList List
        {
            get { return this.list; }
            set { this.list = value; }
        }
    }
    
}
