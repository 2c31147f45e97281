using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Base of the ventilation settings. The setters mark an object Changed. A deserialized
    /// object keeps the Changed state it was constructed with, not the sender's: its serialization
    /// constructor calls storeCurrentValue before and restoreCurrentValue after the helper.
    /// </summary>
    [Serializable]
    public class V_Changed
    {
        private bool changed;
        [NonSerialized]
        private bool storedChanged;

        public bool Changed
        {
            get { return changed; }
            set { changed = value; }
        }

        protected void storeCurrentValue(SerializationInfo info, StreamingContext context)
        {
            storedChanged = changed;
        }

        protected void restoreCurrentValue()
        {
            changed = storedChanged;
        }
    }
}
