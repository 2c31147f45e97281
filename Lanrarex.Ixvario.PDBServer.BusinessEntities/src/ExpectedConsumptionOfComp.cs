using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The expected consumption of a component.
    /// </summary>
    [Serializable]
    public class ExpectedConsumptionOfComp
    {
        /// <summary>
        /// The ExpectedConsumptionOfCompList_Adv that holds this item, set and cleared by the list.
        /// </summary>
        [NonSerialized]
        public IList m_list;

        public ExpectedConsumptionOfComp()
        {
        }
    }
}
