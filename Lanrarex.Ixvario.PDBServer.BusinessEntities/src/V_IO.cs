using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A ventilation input or output.
    /// </summary>
    [Serializable]
    public class V_IO
    {
        /// <summary>
        /// The V_IOList_Adv that holds this item, set and cleared by the list.
        /// </summary>
        [NonSerialized]
        public IList m_list;

        public V_IO()
        {
        }
    }
}
