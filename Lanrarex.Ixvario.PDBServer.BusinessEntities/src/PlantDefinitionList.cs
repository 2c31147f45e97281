using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The plant's components (List holds PlantDefinition).
    /// </summary>
    [Serializable]
    public class PlantDefinitionList
    {
        private ArrayList list = new ArrayList();

        public ArrayList List
        {
            get { return list; }
            set { list = value; }
        }
    }
}
