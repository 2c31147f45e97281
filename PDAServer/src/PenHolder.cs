/*
 * Keeps the server's in-memory copy of pens and sows as one process-wide instance. It holds two
 * tables as received from process controllers and two PDA-side tables. Adds, deletes and removals
 * are accepted only when IDHandler.Instance.CheckId passes. They update both sides, stamp PDA
 * entries with DateTime.Now.Ticks, and on the PDA side mark removed entries inactive instead of
 * dropping them. GetUpdatedPdaPenAndSowList then hands a PDA the entries stamped after its last
 * sync point, and the transfer-data methods flatten the controller-side tables into ';' and '#'
 * separated strings. Most members serialize access by locking on the instance itself.
 */
using System;
using System.Collections;
using System.Diagnostics;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Model;

namespace PDA_Server {
    public class PenHolder {
        /// <summary>
        /// Created on first use by Instance and never reset, so every caller shares the same
        /// tables.
        /// </summary>
        private static PenHolder instance;
        /// <summary>
        /// Guards only the creation of the instance; the tables themselves are guarded by
        /// lock(this).
        /// </summary>
        private static object syncInstance = new object();
        /// <summary>
        /// Pen objects keyed by pen.getHashKeyForImportExportServer(), as AddPen stores them.
        /// GetPen reads it with the key pcId * 1000 + id.
        /// </summary>
        Hashtable penNodeList;
        /// <summary>
        /// SowNode values keyed by SowId; each node pairs the Sow with the ProcessControllerId that
        /// owns it, which the update and delete methods compare against pdbId.
        /// </summary>
        Hashtable sowNodeList;
        /// <summary>
        /// Two levels: the outer key is a controller's PcId and the value is a Hashtable from pen
        /// Id to PdaPen, so one controller's PDA pens can be read without a scan.
        /// </summary>
        Hashtable pdaPenNodeList;
        /// <summary>
        /// Flat table from SowId to PdaSow across all controllers; readers filter by the sow's
        /// Pcid.
        /// </summary>
        Hashtable pdaSowNodeList;

        private Logger logger = Logger.Instance;

        /// <summary>
        /// sets values to the member variables
        /// </summary>
        private PenHolder() {
            penNodeList = new Hashtable();
            sowNodeList = new Hashtable();
            pdaPenNodeList = new Hashtable();
            pdaSowNodeList = new Hashtable();
        }

        /// <summary>
        /// Every call takes syncInstance, so two first callers cannot build two instances; the read
        /// after the lock is fine because the field is never cleared.
        /// </summary>
        public static PenHolder Instance {
            get {
                lock(syncInstance) {
                    if(instance == null)
                        instance = new PenHolder();
                }
                return instance;
            }
        }

        /// <summary>
        /// The lock only covers reading the field; the caller receives the live table, and anything
        /// it does with it afterwards runs outside this lock unless it locks the PenHolder itself.
        /// </summary>
        public Hashtable PdaPenNodeList {
            get {
                lock(this) {
                    return pdaPenNodeList;
                }
            }
        }

        public Hashtable PdaSowNodeList {
            get {
                lock(this) {
                    return pdaSowNodeList;  // A Hashtable with PdaSows
                }
            }
        }

        public Hashtable PenNodeList {
            get {
                lock(this) {
                    return penNodeList;
                }
            }
        }

        public Hashtable SowNodeList {
            get {
                lock(this) {
                    return sowNodeList;
                }
            }
        }

        /// <summary>
        /// returns Pen Object
        /// </summary>
        /// <param name="id">Int - pen id that has to be returned</param>
        /// <returns>Returns the pen, or null if it is not found</returns>
        public Pen GetPen(int id, int pcId){
            // This WILL also find pen from other groups, hopefully it will not be a problem.
            Pen retPen;
            try{
                lock(this){
                    // Example: pcId 3 and id 12 give the key 3012.
                    int uID = pcId * 1000 + id;
                    // A missing key makes the Hashtable indexer return null, and casting null to
                    // Pen gives null, so an unknown pen returns null without going through the
                    // catch.
                    retPen = (Pen) penNodeList[uID];
                }
            }
            catch(Exception) {
                retPen = null;
            }
            return retPen;
        }

        public PdaPen GetPdaPen(int id, int pcId){
            Hashtable tHash;
            PdaPen retPen;
            try{
                lock(this){
                    // Both the controller's table and the pen inside it must exist; if either is
                    // missing the code falls through to the null result. Returning from inside the
                    // lock still releases it.
                    if(pdaPenNodeList.ContainsKey(pcId)) {
                        tHash = (Hashtable)pdaPenNodeList[pcId];
                        if(tHash.ContainsKey(id)) {
                            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetPdaPen: (" + id + ", " + pcId + ") returned a PdaPen.");
                            return (PdaPen)tHash[id];
                        }
                    }
                    Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetPdaPen: (" + id + ", " + pcId + ") returned null.");
                    retPen = null;
                }
            }
            catch(Exception) {
                retPen = null;
            }
            return retPen;
        }

        /*
         * Get only pens that are updated after lastUpdated
         * If they should be deleted, just remove them from the list before returning
         */
        public void GetUpdatedPdaPenAndSowList(int pcId, long lastUpdated, out long newUpdated,  out ArrayList updatedPdaPensAL, out ArrayList updatedPdaSowsAL) {
            Hashtable tHash;
            // The out values are assigned before the try, so if an exception occurs the caller
            // gets whatever was gathered so far, never null lists, and newUpdated 0, so it keeps
            // its sync point.
            newUpdated = 0;
            updatedPdaPensAL = new ArrayList();
            updatedPdaSowsAL = new ArrayList();

            try {
                lock(this){
 System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetUpdatedPdaPenAndSowList: (" + pcId + ").");
                   // A controller with no PDA pen table simply contributes no pens, and the sow
                   // scan below still runs.
                   if(pdaPenNodeList.ContainsKey(pcId)){
                       System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetUpdatedPdaPenAndSowList: PdaPenList existed (" + pcId + ").");
                       tHash = (Hashtable)pdaPenNodeList[pcId];
                       foreach(PdaPen pen in tHash.Values) {
                           // The comparison is strict, so an entry stamped exactly at lastUpdated
                           // is not sent again, and pens with an Id of 0 or below are never sent.
                           // Inactive pens pass this test, which is how a removal reaches the PDA.
                           if((pen.LastModified > lastUpdated) && (pen.Id > 0)) {
                               System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetUpdatedPdaPenAndSowList: adding pen (" + pen.Id + ").");
                               // The result lists hold what clone() returns, not the objects
                               // stored in the table.
                               updatedPdaPensAL.Add(pen.clone());
                               // Takes the clock at the first match and keeps it for the rest of
                               // the call. If nothing matched, newUpdated stays 0, which tells the
                               // caller there is no new sync point.
                               newUpdated = (newUpdated == 0) ? System.DateTime.Now.Ticks : newUpdated;
                           }
                       }
                   }

                   // All sows live in one flat table, so every entry is scanned and only those
                   // whose Pcid equals pcId are taken. Entries marked inactive by DeleteASow or
                   // RemoveSows are included as long as their stamp is newer.
                   foreach(PdaSow sow in pdaSowNodeList.Values){
                       if((sow.LastModified > lastUpdated) && (sow.Pcid == pcId)){
                           System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "GetUpdatedPdaPenAndSowList: adding sow (" + sow.SowId + ").");
                           updatedPdaSowsAL.Add(sow.clone());
                           newUpdated = (newUpdated == 0) ? System.DateTime.Now.Ticks : newUpdated;
                       }
                   }
                }
            }
            catch(Exception) {
                newUpdated = 0;
            }
        }

        /// <summary>
        /// returns Sow Object
        /// </summary>
        /// <param name="id">String - sow id that has to be returned</param>
        /// <returns>Returns the sow, or null if it is not found</returns>
        public Sow GetSow(string id) {
            Sow retSow;
            try{
                lock(this) {
                    // For an unknown id the indexer returns null and reading .Sow throws
                    // NullReferenceException, which the catch turns into a null result.
                    retSow = ((SowNode)sowNodeList[id]).Sow;
                }
            }
            catch(Exception) {
                retSow = null;
            }
            return retSow;
        }

        public PdaSow GetPdaSow(string id) {
            PdaSow retSow;
            try {
                lock(this) {
                    // Returns the PdaSow whatever its IsActive state, so a sow deleted on the
                    // controller side can still be found here.
                    retSow = (PdaSow)pdaSowNodeList[id];
                }
            }
            catch(Exception) {
                retSow = null;
            }
            return retSow;
        }

        public Pen GetPenNodeViaSow(string sowId) {
            Pen retPen;
            try{
                IDictionaryEnumerator ideTSowNodeList;

                lock(this){
                    retPen = null;
                    // Scans the values instead of indexing by key and stops at the first Sow whose
                    // SowId equals sowId by string value. The sow's PenId and PcId are then turned
                    // into a penNodeList key by getPenUID; a -1 from it makes the indexer yield
                    // null.
                    ideTSowNodeList = sowNodeList.GetEnumerator();
                    while(ideTSowNodeList.MoveNext()){
                        Sow tSow = ((SowNode)ideTSowNodeList.Value).Sow;
                        if(tSow.SowId == sowId) {
                            retPen = (Pen)penNodeList[getPenUID(tSow.PenId,tSow.PcId)];
                            break;
                        }
                    }
                }
            }
            catch(Exception) {
                retPen = null;
            }
            return retPen;
        }

        /// <summary>
        /// Finds the pen whose Id and PcId both match and returns that pen's own storage key, or -1
        /// if none matches. It takes no lock itself; GetPenNodeViaSow calls it while holding
        /// lock(this).
        /// </summary>
        public int getPenUID(int penId, int pcid){
            foreach(Pen pen in penNodeList.Values){
                if(pen.Id == penId && pen.PcId == pcid){
                    return pen.getHashKeyForImportExportServer();
                }
            }

            return -1;
        }

        /// <summary>
        /// Each pen becomes 21 fields, each followed by ';', in the fixed order below, and records
        /// are joined with '#'. Example: two pens give "f1;...;f21;#g1;...;g21;" once the trailing
        /// '#' is cut. Record order follows Hashtable enumeration, and numbers use the current
        /// culture's ToString format.
        /// </summary>
        public string GetPenTransferData() {
            string tPenDataString = "";
            string tPenDataTemp = "";

            lock(this)
            {
                IDictionaryEnumerator ideTPenNodeList = penNodeList.GetEnumerator();
                while(ideTPenNodeList.MoveNext())
                {
                    Pen tPen = (Pen)ideTPenNodeList.Value;
                    Pen tTPen = tPen;
                    tPenDataTemp = tTPen.Id.ToString() +";";
                    tPenDataTemp = tPenDataTemp + tTPen.Name + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Days.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Weight.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.NoOfSows.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.NoOfPigs.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Mixture.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + (tTPen.Deviation) + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.DeviationDays.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.DeviationPercent.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.DistributionQuantityKg.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.PercentOfMaxDailyQuantity.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.PenDays.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Summation.ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.FixedQuantity.ToString() + ";";
                    // The valve status is sent as its integer value, not its name.
                    tPenDataTemp = tPenDataTemp + (Convert.ToInt32(tTPen.ValveStatus)).ToString() + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.MultiphaseMixture + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Section_Id + ";";
                    // Curve_ID comes before Group_ID here, the reverse of the argument order in
                    // createPdaPenFromBusinessEntitiesPen.
                    tPenDataTemp = tPenDataTemp + tTPen.Curve_ID + ";";
                    tPenDataTemp = tPenDataTemp + tTPen.Group_ID + ";";
                    tPenDataTemp = tPenDataTemp + tPen.PcId + ";";

                    tPenDataString = tPenDataString + tPenDataTemp + "#";

                }

                // Cuts only the final '#'; an empty pen table returns the empty string.
                if (tPenDataString.Length != 0)
                    tPenDataString = tPenDataString.Substring(0,tPenDataString.Length-1);
            }
            return tPenDataString;
        }

        /// <summary>
        /// Each sow becomes "SowId;PenId;ProcessControllerId;" and records are joined with '#'. The
        /// controller id comes from the SowNode, not from Sow.PcId.
        /// </summary>
        public string GetSowTransferData() {
            string tSowDataString = "";
            string tSowDataTemp = "";
            lock(this){
                IDictionaryEnumerator ideTSowNodeList = sowNodeList.GetEnumerator();
                while(ideTSowNodeList.MoveNext()){
                    SowNode   tTSowNode = (SowNode) ideTSowNodeList.Value;
                    Sow   tSow  = tTSowNode.Sow;
                    tSowDataTemp = tSow.SowId + ";";
                    tSowDataTemp = tSowDataTemp + tSow.PenId.ToString() + ";";
                    tSowDataTemp = tSowDataTemp + tTSowNode.ProcessControllerId + ";";
                    tSowDataString = tSowDataString + tSowDataTemp + "#";
                }
                if (tSowDataString.Length != 0)
                    tSowDataString = tSowDataString.Substring(0,tSowDataString.Length-1);
            }
            return tSowDataString;
        }

        /// <summary>
        /// Always returns 0. When CheckId rejects pdbId, nothing in either table changes.
        /// </summary>
        public int AddPen(Pen pen,int pdbId) {
            int    ret = 0;

            PdaPen pdaPen;

            lock(this) {
                // Built before the id check so both branches below can use it. LastModified is set
                // only just before it is stored.
                pdaPen = createPdaPenFromBusinessEntitiesPen(pen);

                // Used only when the controller has no PDA pen table yet; otherwise it is replaced
                // by the existing table.
                Hashtable tHash = new Hashtable();
                if(IDHandler.Instance.CheckId(pdbId) == true) {
                    //Insert/Update to PenList
                    if(pen.Section_Id==0){
                        // Remove the pen from the penNodeList
                        if(penNodeList.ContainsKey(pen.getHashKeyForImportExportServer())){
                            Pen tempPen = (Pen)penNodeList[pen.getHashKeyForImportExportServer()];
                            // A pen with Section_Id 0 is taken off the controller side only if the
                            // stored pen belongs to pdbId, so one controller's update does not
                            // drop another controller's pen.
                            if(tempPen.PcId == pdbId)
                                penNodeList.Remove(pen.getHashKeyForImportExportServer());
                        }
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "AddPen: about to remove pdaPen (Not active) (" + pdaPen.Id + ", " + pdbId + ")");
                        // Update the pdaPenNodeList with a PdaPen of status !Active
                        if(pdaPenNodeList.ContainsKey(pdaPen.PcId)){
                          System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Pen list existed for the pdbId " + pdbId);
                          tHash = (Hashtable)pdaPenNodeList[pdaPen.PcId];
                            if(tHash.ContainsKey(pdaPen.Id)){
                              System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "PdaPen exists " + pdbId);
                              PdaPen tPdaPen = (PdaPen)tHash[pdaPen.Id];
                                if(tPdaPen.PcId == pdbId){
                                    pdaPen.LastModified = System.DateTime.Now.Ticks;
                                    pdaPen.IsActive = false;
                                    tHash[pdaPen.Id] = pdaPen;
                            System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "PdaPen " + pdaPen.Id.ToString() + " Updated with no section.");
                                }
                            }
                        }
                    }else{
                        // Add the pen to the penNodeList, or replace the existing one
                        if(penNodeList.ContainsKey(pen.getHashKeyForImportExportServer())){
                            // A pen with a section is stored under its own hash key, replacing any
                            // existing entry; unlike the branch above, the owner is not compared
                            // with pdbId.
                            penNodeList[pen.getHashKeyForImportExportServer()] = pen;
                        }else {
                            penNodeList.Add(pen.getHashKeyForImportExportServer(),pen);
                        }
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "AddPen: about to add a pdaPen (" + pdaPen.Id + ", " + pdbId + ")");
                        // Update the pdaPenNodeList with a PdaPen
                        if(pdaPenNodeList.ContainsKey(pdaPen.PcId)){
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Pen list existed for the pdbId " + pdbId);
                            tHash = (Hashtable)pdaPenNodeList[pdaPen.PcId];
                            // Stamped before storing so GetUpdatedPdaPenAndSowList reports the
                            // change on the PDA's next sync.
                            pdaPen.LastModified = System.DateTime.Now.Ticks;
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "LastModified is set to " + new System.DateTime(pdaPen.LastModified).ToLongTimeString());
                            if(tHash.ContainsKey(pdaPen.Id)){
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Updating pdaPen " + pdaPen.Id);
                                tHash[pdaPen.Id] = pdaPen;
                            }else{
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Inserting pdaPen " + pdaPen.Id);
                                tHash.Add(pdaPen.Id,pdaPen);
                            }
                        }else{
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Pen list did not exist for the pdbId (adding) " + pdbId);
                            // The empty table is registered first and filled just after; the order
                            // does not matter because the outer table holds a reference to the
                            // same Hashtable.
                            pdaPenNodeList.Add(pdaPen.PcId, tHash);
                            pdaPen.LastModified = System.DateTime.Now.Ticks;
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "LastModified is set to " + new System.DateTime(pdaPen.LastModified).ToLongTimeString());
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Inserting pdaPen " + pdaPen.Id);
                                tHash.Add(pdaPen.Id,pdaPen);
                        }
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// Returns 0 when the sow was stored or CheckId failed. If the sow already belongs to
        /// another controller, it returns that owner's id and leaves both tables untouched.
        /// Example: a sow owned by controller 2 added with pdbId 5 returns 2.
        /// </summary>
        public int AddSow(Sow sow,int pdbId) {
            PdaSow pdaSow = null;
            int    ret=0;
            int oldPdbId;
            SowNode tSowNode;
            lock(this) {
                if(IDHandler.Instance.CheckId(pdbId) == true){

                    // The PdaSow takes its Pcid from sow.PcId, while the SowNode below records
                    // pdbId as the owner.
                    pdaSow = createPdaSowFromBusinessEntitiesSow(sow);
                    //Insert/Update into SowList
                    if(sowNodeList.ContainsKey(sow.SowId)){
                        oldPdbId = ((SowNode)sowNodeList[sow.SowId]).ProcessControllerId;
                        if(oldPdbId != pdbId)
                            return oldPdbId;
                        ((SowNode)sowNodeList[sow.SowId]).Sow = sow;
                    }else{
                        tSowNode = new SowNode(sow, pdbId);
                        sowNodeList.Add(sow.SowId, tSowNode);
                    }

                    // Update or create a new in the pdaSowNodeList
                    if(pdaSowNodeList.ContainsKey(pdaSow.SowId)){
                        // An existing PdaSow is replaced only when its Pcid matches pdbId;
                        // otherwise the old entry stays as it is, even though the controller-side
                        // entry was just updated.
                        if(((PdaSow)pdaSowNodeList[pdaSow.SowId]).Pcid == pdbId) {
                            pdaSow.LastModified = System.DateTime.Now.Ticks ;
                            pdaSowNodeList[pdaSow.SowId] = pdaSow;
                        }
                    }else{
                        pdaSow.LastModified = System.DateTime.Now.Ticks;
                        pdaSowNodeList.Add(pdaSow.SowId, pdaSow);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Requires the owner to match pdbId on each side, checked separately. The controller-side
        /// entry is dropped, while the PDA entry is kept, marked inactive and restamped so the next
        /// sync delivers the deletion.
        /// </summary>
        public void DeleteASow(string sowId, int pdbId) {
           lock (this)
              {
              if (IDHandler.Instance.CheckId(pdbId) == true)
                 {
                 if (sowNodeList.ContainsKey(sowId))
                    {
                    SowNode tSowNode = (SowNode) sowNodeList[sowId];
                    if (tSowNode.ProcessControllerId == pdbId)
                       {
                       sowNodeList.Remove(sowId);
                       }
                    }
                 if (pdaSowNodeList.ContainsKey(sowId))
                    {
                    if (((PdaSow) pdaSowNodeList[sowId]).Pcid == pdbId)
                       {
                       ((PdaSow) pdaSowNodeList[sowId]).LastModified = System.DateTime.Now.Ticks ;
                       ((PdaSow) pdaSowNodeList[sowId]).IsActive = false;
                       }
                    }
                 }
              }
            }

        public void RemovePens(int pdbId) {
            lock (this) {
                // Matching pens are collected first and removed afterwards, because removing from
                // a Hashtable while enumerating it makes the enumerator throw
                // InvalidOperationException.
                IDictionaryEnumerator ideTPenNodeList = penNodeList.GetEnumerator();
                ArrayList tArrayList = new ArrayList();
                while (ideTPenNodeList.MoveNext()) {
                    Pen tTPen = (Pen)ideTPenNodeList.Value;
                    if (tTPen.PcId == pdbId) {
                        tArrayList.Add(tTPen);
                    }
                }
                foreach (Pen tPen in tArrayList) {
                    // Removes by the same key that AddPen stored the pen under.
                    penNodeList.Remove(tPen.getHashKeyForImportExportServer());
                }
                System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "RemovePens: " + pdbId);
                // Mark the pdas local pens as inactive as well
                if(pdaPenNodeList.ContainsKey(pdbId)) {
                    Hashtable tHash = (Hashtable)pdaPenNodeList[pdbId];
                    foreach(PdaPen pen in tHash.Values) {
                        // These pens are marked inactive in place with a new LastModified, so the
                        // next sync delivers the removal.
                        pen.LastModified = System.DateTime.Now.Ticks;
                        pen.IsActive = false;
                    }
                  System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "RemovePens: " + pdbId + " set inactive.");
                }
            }
        }
        public void RemoveSows(int pdbId) {
           lock (this) {
                // Uses the same collect-then-remove pattern as RemovePens, for the same
                // enumeration reason.
                IDictionaryEnumerator tSowNodeList = sowNodeList.GetEnumerator();
                ArrayList tArrayList = new ArrayList();
                while (tSowNodeList.MoveNext()) {
                    SowNode tSowNode = (SowNode)tSowNodeList.Value;
                    if (tSowNode.ProcessControllerId == pdbId) {
                        tArrayList.Add(tSowNode);
                    }
                }
                foreach (SowNode tsowNode in tArrayList) {
                    sowNodeList.Remove(tsowNode.Sow.SowId);
                }
                System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "RemoveSows: (set inactive)" + pdbId);
                // Only properties of the stored PdaSows change, not the table itself, so this loop
                // can run over the live Values without the enumerator failing.
                foreach(PdaSow sow in pdaSowNodeList.Values) {
                    if(sow.Pcid == pdbId) {
                            sow.LastModified = System.DateTime.Now.Ticks ;
                            sow.IsActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// creates two pens from one that is to be splitted according to penLog entries
        /// </summary>
        /// <param name="penLog">PenLog object that contains all the required information on how to split the pens</param>
        /// <param name="primaryPen">Output param to which the splitted pen must be sent</param>
        /// <param name="secondaryPen">Output param to which the splitted pen must be sent</param>
        /// If some error arises, from the call to the function, both the out params are sent back with null objects

        public void CreatePens(PenLog penLog, out Pen primaryPen, out Pen secondaryPen) {
            try{
                // Works on what clone() returns and never writes the results back to penNodeList.
                // If GetPen returns null, calling clone throws and the catch sets both outputs to
                // null.
                primaryPen = GetPen(penLog.PenId, penLog.MovedFromNodeId).clone();
                // A positive MovedToId means pigs moved to another pen; otherwise the log is
                // treated as deaths, using NoOfDead and AvgWeightOfDead.
                if(penLog.MovedToId > 0){
                    secondaryPen = GetPen(penLog.MovedToId, penLog.MovedToNodeId).clone();

                    double sumPrim, sumSec;
                    double newWeightPrim, newWeightSec;

                    // Example: 10 pigs at 30 kg give 300, and moving 4 at 25 kg takes out 100, so
                    // the primary weight is 200 / 6 = 33.33. A secondary pen of 5 pigs at 20 kg
                    // holds 100, gains 100, and gives 200 / 9 = 22.22. Both quotients then go
                    // through GeneralFunctions.MathRound with the argument 1.
                    sumPrim = primaryPen.NoOfPigs * primaryPen.Weight;
                    sumSec = secondaryPen.NoOfPigs * secondaryPen.Weight;

                    // If every pig is moved, the divisor would be 0 and the quotient NaN or
                    // infinity, so the emptied pen gets the weight 0.
                    newWeightPrim = (primaryPen.NoOfPigs == penLog.NoOfMoved) ? 0 : GeneralFunctions.MathRound(((sumPrim - ((double)penLog.NoOfMoved * penLog.AvgWeightOfMoved)) / (primaryPen.NoOfPigs - penLog.NoOfMoved)),1);
                    newWeightSec = GeneralFunctions.MathRound(((sumSec + ((double)penLog.NoOfMoved * penLog.AvgWeightOfMoved)) / (secondaryPen.NoOfPigs + penLog.NoOfMoved)),1);

                    // The counts change only after both weights are worked out, because the weight
                    // formulas need the counts from before the move.
                    primaryPen.NoOfPigs = (primaryPen.NoOfPigs - penLog.NoOfMoved);
                    secondaryPen.NoOfPigs = (secondaryPen.NoOfPigs + penLog.NoOfMoved);
                    primaryPen.Weight = newWeightPrim;
                    secondaryPen.Weight = newWeightSec;
                    }else {
                        double sumPrime;
                        double newWeightPrime;
                        sumPrime = primaryPen.NoOfPigs * primaryPen.Weight;
                        // Example: 10 pigs at 30 kg with 2 dead at 20 kg give (300 - 40) / 8 =
                        // 32.5. If every pig died, the weight is set to 0 instead of dividing by
                        // zero.
                        newWeightPrime = (primaryPen.NoOfPigs == penLog.NoOfDead) ? 0 : GeneralFunctions.MathRound(((sumPrime - ((double)penLog.NoOfDead * penLog.AvgWeightOfDead))/(primaryPen.NoOfPigs - penLog.NoOfDead)),1);
                        primaryPen.NoOfPigs = (primaryPen.NoOfPigs - penLog.NoOfDead);
                        primaryPen.Weight = newWeightPrime;
                        // The deaths case changes a single pen, so the second output is null.
                        secondaryPen = null;
                    }
                }catch(Exception) {
                    primaryPen = null;
                    secondaryPen = null;
                }
        }

        /// <summary>
        /// replaces the current pda pen with one made from the edited pen
        /// </summary>
        public void ReplacePen(Pen newPen) {
            try {
                lock(this) {
                    GetPen(newPen.Id,newPen.PcId);

                    PdaPen pdaPen;

                    // Only an existing PdaPen in an existing controller table is replaced, and it
                    // is restamped so the next sync sends it. Nothing is inserted, penNodeList is
                    // not changed, and any exception is swallowed, leaving the tables as they
                    // were.
                    pdaPen = createPdaPenFromBusinessEntitiesPen(newPen);

System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "ReplacePen: with pcid(" + pdaPen.PcId + ") and pdbId(" + pdaPen.Id + ").");

                    Hashtable htemp;

                    if(pdaPenNodeList.ContainsKey(pdaPen.PcId)){
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "ReplacePen: PdaPen list exists " + pdaPen.PcId);
                        htemp = (Hashtable)pdaPenNodeList[pdaPen.PcId];
                        if(htemp.ContainsKey(pdaPen.Id)){
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "ReplacePen: PdaPen exists " + pdaPen.Id);
                            pdaPen.LastModified = System.DateTime.Now.Ticks;
System.Diagnostics.Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "ReplacePen: LastModified set to " + new System.DateTime(pdaPen.LastModified).ToLongTimeString());
                            htemp[pdaPen.Id] = pdaPen;
                        }
                    }
                }
            }
            catch(Exception) {
            }
        }


        /// <summary>
        /// Copies the listed Pen values into a new PdaPen positionally, so the argument order must
        /// match the PdaPen constructor. LastModified and IsActive are left to the callers, which
        /// set them before storing.
        /// </summary>
        public PdaPen createPdaPenFromBusinessEntitiesPen(Pen pen) {
            return  (new PdaPen(
                pen.Id,
                pen.PcId,
                pen.Name,
                pen.Days,
                pen.Weight,
                pen.NoOfSows,
                pen.NoOfPigs,
                pen.Mixture,
                pen.Deviation,
                pen.DeviationDays,
                pen.DeviationPercent,
                pen.DistributionQuantityKg,
                pen.PercentOfMaxDailyQuantity,
                pen.PenDays,
                pen.Summation,
                pen.FixedQuantity,
                pen.ValveStatus,
                pen.Section_Id,
                pen.Group_ID,
                pen.Curve_ID,
                pen.MultiphaseMixture));
        }

        /// <summary>
        /// Builds a Pen from the PdaPen, reading the Pda-prefixed properties where they exist. The
        /// eight leading arguments and two later ones are filled with 0, and PcId is passed last.
        /// The deviation values are cast to double and the valve status to int to fit the Pen
        /// constructor.
        /// </summary>
        public Pen convertPdaPenToBusinessEntitiesPen(PdaPen pdaPen) {
            return (new Pen(
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                pdaPen.Id,
                pdaPen.PdaName,
                pdaPen.PdaDays,
                pdaPen.PdaWeight,
                pdaPen.PdaNoOfSows,
                pdaPen.PdaNoOfPigs,
                pdaPen.Mixture,
                (double)pdaPen.PdaDeviation,
                pdaPen.PdaDeviationDays,
                (double)pdaPen.PdaDeviationPercent,
                pdaPen.DistributionQuantityKg,
                pdaPen.PercentOfMaxDailyQuantity,
                pdaPen.PenDays,
                pdaPen.Summation,
                pdaPen.PdaFixedQuantity,
                (int)pdaPen.PdaValveStatus,
                pdaPen.FeedingValve_Id,
                pdaPen.Section_Id,
                0,
                pdaPen.PdaGroup_Id,
                pdaPen.PdaCurve_Id,
                pdaPen.MultiphaseMixture,
                0,
                pdaPen.PcId));
        }

        /// <summary>
        /// Carries only the sow id, the pen id and the controller id. The Pcid used by the
        /// ownership checks in AddSow, DeleteASow and RemoveSows therefore comes from sow.PcId.
        /// </summary>
        public PdaSow createPdaSowFromBusinessEntitiesSow(Sow sow){
            return (new PdaSow(sow.SowId, sow.PenId, sow.PcId));
        }
    }
}
