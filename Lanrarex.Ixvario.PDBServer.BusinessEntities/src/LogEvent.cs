using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// An entry of a PC's event log.
    /// </summary>
    [Serializable]
    public class LogEvent
    {
        /// <summary>
        /// The LogEventList_Adv that holds this item, set and cleared by the list.
        /// </summary>
        [NonSerialized]
        public IList m_list;

        public LogEvent()
        {
        }
    }
}
