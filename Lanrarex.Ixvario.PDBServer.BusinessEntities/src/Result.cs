using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What a PDB server's service call returns: whether it succeeded, the entity it fetched,
    /// and why it failed.
    /// </summary>
    [Serializable]
    public class Result
    {
        private bool succeed;
        private object entityObject;
        private ERROR_CODE errorCode;

        public Result()
        {
        }

        public bool Succeed
        {
            get { return succeed; }
            set { succeed = value; }
        }

        public object EntityObject
        {
            get { return entityObject; }
            set { entityObject = value; }
        }

        public ERROR_CODE ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
    }
}
