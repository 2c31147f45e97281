using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The users of a PDB (List holds UserData).
    /// </summary>
    [Serializable]
    public class UserList
    {
        private ArrayList list = new ArrayList();

        public ArrayList List
        {
            get { return list; }
            set { list = value; }
        }
    }
}
