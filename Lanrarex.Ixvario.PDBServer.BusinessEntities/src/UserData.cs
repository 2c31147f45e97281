using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A user of a PDB.
    /// </summary>
    [Serializable]
    public class UserData
    {
        public UserData()
        {
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
    }
}
