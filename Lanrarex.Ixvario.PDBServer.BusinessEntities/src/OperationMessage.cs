using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The status of a program line (program ProgramProcessNo, step StepNo) that the PDB
    /// pushes to its clients; the message's name is the key of its text.
    /// </summary>
    [Serializable]
    public class OperationMessage
    {
        public PROGRAMLINE_STATUS_MESSAGE ProgramLineStatusMessage { get; set; }
        public DateTime ProgramLineStartTime { get; set; }
        public int ProgramProcessNo { get; set; }
        public int StepNo { get; set; }
    }
}
