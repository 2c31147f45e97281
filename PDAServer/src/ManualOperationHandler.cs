/*
 * Serves the manual-operation states of up to five scales per process controller to handheld
 * terminals, and applies the edits the terminals send back. Reads go through
 * getUpdatedManualOperationStatus. It compares one scale's LastModified ticks with the client's
 * last stamp and, when the scale is newer, turns that scale's cached ManualOperation into a list
 * of ManualEquipmentStatus entries by reflecting over the properties whose names match
 * PdaManualOperationChanged members. Writes go through updateManualOperation. It lets
 * createManualOperation change the cached object in place and keep the old value, forwards the
 * object to the node's PdbServer, and calls rollbackManualOperationObject to put the old value
 * back on rejection or exception. The cached objects belong to the node that PDBHandler returns
 * and are shared with every caller, and both an edit and a rollback restamp LastModified when they
 * change a field.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using Model;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Result = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.Result;

namespace PDA_Server
{
    /// <summary>
    /// A process-wide singleton reached only through Instance, because the constructor is private.
    /// Both lookup tables are filled in that constructor and only read afterwards, so every caller
    /// shares the same tables.
    /// </summary>
    public class ManualOperationHandler
    {
        /// <summary>
        /// Lock object for Instance. It is kept apart from the instance itself because the instance
        /// does not exist until the first call creates it under this lock.
        /// </summary>
        private static object syncInstance = new object();
        /// <summary>
        /// Created on the first access to Instance and kept for the life of the process; nothing in
        /// this class clears it again.
        /// </summary>
        private static ManualOperationHandler instance;
        /// <summary>
        /// Maps each PdaManualOperationChanged member name to an int. addActiveEquipmentToList uses
        /// it as the filter that decides which ManualOperation properties are reported, and as the
        /// source of the change kind on each entry. A property whose name is not a key here is
        /// never reported.
        /// </summary>
        private Hashtable enumNamesHT = new Hashtable();
        /// <summary>
        /// Names in this table stay hidden from the status list unless their int value is above 1
        /// (see addActiveEquipmentToList). The stored enum value is only a marker and is never read.
        /// </summary>
        private Hashtable enumNamesWithDefaultSetToOneHT = new Hashtable();
        /// <summary>
        /// Type objects are cached once so that addActiveEquipmentToList and createManualOperation
        /// can dispatch on PropertyInfo.PropertyType with a plain equality test. The comparisons
        /// are exact: a nullable int or an enum not listed here matches no branch, so such a
        /// property is skipped when reporting and left unchanged when editing.
        /// </summary>
        private Type intType = typeof(int);
        private Type boolType = typeof(bool);
        private Type doubleType = typeof(double);
        private Type digitalAgitatorSpeedType = typeof(AgitatorSpeed);
        private Type shutOffValveType = typeof(SHUTOFF_VALVE);
        private Type throttleValveType = typeof(THROTTLE_VALVE);
        private Type digitalFeedPumpSpeedType = typeof(FEED_PUMP_SPEED);
        private Type valveTroughSensorActType = typeof(VALVE_TROUGH_SENSOR_ACT);
        private Type digitalMillSpeedType = typeof(MILL_SPEED);
        private Type millDirectionType = typeof(MILL_DIRECTION);
        private Type feedhopperRunningAsType = typeof(FEEDHOPPER_RUNNING_AS);
        private Type feedhopperTaringRunAsType = typeof(FEEDHOPPER_RUNNING_AS);
        private Type sectionDirectionType = typeof(SECTION_DELIVERYPLANT_DIRECTION);
        private Type twoWayDistributorPositionType = typeof(TWO_WAY_DISTRIBUTOR_POSITION);
  
        /// <summary>
        /// Fills both name tables. Hashtable.Add throws on a duplicate key, so adding any name
        /// twice to the default-one table would make this constructor throw, and with it the first
        /// Instance call.
        /// </summary>
        private ManualOperationHandler()
        {
            int i = 0;

            string[] enumNames = Enum.GetNames(typeof(PdaManualOperationChanged));
            foreach (string name in enumNames)
            {
                // The stored value is the position of the name in declaration order, not the enum
                // value itself. addActiveEquipmentToList casts it back to PdaManualOperationChanged, so this only
                // matches when the members are numbered 0, 1, 2… in order. For example, the third
                // declared name is stored as 2.
                enumNamesHT.Add(name, i);
                i++;
            }

            // Verbose trace of every registered name. Hashtable keys come back in no fixed order,
            // so the trace does not follow the enum's order.
            foreach (string items in enumNamesHT.Keys)
            {
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Name added to list: " + items);
            }

            //Each of the props below will, if edited, always 
            //result in a true status.
            //Therefor the operator is only tied to these props
            //when he is going to edit, and not when the PDA 
            //updates to have the newly edited true status.
            //--------------------
            //This structure is only to signal what props belong
            //to this grp. The actual status-value will never be used.
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.AGITATOR_OIL_PRESS_TEST_ACTIVE), PdaManualOperationChanged.AGITATOR_OIL_PRESS_TEST_ACTIVE);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.AGITATOR_YDRAULIC_FILTER_TEST_ACTIVE), PdaManualOperationChanged.AGITATOR_YDRAULIC_FILTER_TEST_ACTIVE);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_SHOVELCOUNTER_RESET), PdaManualOperationChanged.CONVEYOR_SHOVELCOUNTER_RESET);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_SHOVEL_TROUGH_FULL), PdaManualOperationChanged.CONVEYOR_SHOVEL_TROUGH_FULL);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_SHOVEL_TROUGH_EMPTY), PdaManualOperationChanged.CONVEYOR_SHOVEL_TROUGH_EMPTY);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_AUTO_TROUGH_FULL), PdaManualOperationChanged.CONVEYOR_AUTO_TROUGH_FULL);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_AUTO_TROUGH_EMPTY), PdaManualOperationChanged.CONVEYOR_AUTO_TROUGH_EMPTY);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_LUMP_BREAKER_PROTECTION), PdaManualOperationChanged.CONVEYOR_LUMP_BREAKER_PROTECTION);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_SHOVEL_TIME), PdaManualOperationChanged.CONVEYOR_SHOVEL_TIME);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CONVEYOR_TYPE), PdaManualOperationChanged.CONVEYOR_TYPE);


            // These six names join the same group. Membership only has an effect when
            // ManualOperation has an int property of that name, because the greater-than-one test
            // sits inside the int branch of addActiveEquipmentToList. For a bool, double or enum
            // property the membership changes nothing.
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.DISCHARGE_BASKETS), PdaManualOperationChanged.DISCHARGE_BASKETS);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.MAX_WIP_LEVEL), PdaManualOperationChanged.MAX_WIP_LEVEL);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.CLEAN_TANK), PdaManualOperationChanged.CLEAN_TANK);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.BANK_SIZE), PdaManualOperationChanged.BANK_SIZE);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.DUMP_DELAY_SET), PdaManualOperationChanged.DUMP_DELAY_SET);
            enumNamesWithDefaultSetToOneHT.Add(Enum.GetName(typeof(PdaManualOperationChanged), PdaManualOperationChanged.DRIP_LEG_PUMP_START_DELAY), PdaManualOperationChanged.DRIP_LEG_PUMP_START_DELAY);

            // Verbose trace of the group, again in Hashtable key order.
            foreach (string items in enumNamesWithDefaultSetToOneHT.Keys)
            {
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "Name added to list of enums with default set to 1: " + items);
            }           
         }

        /// <summary>
        /// This call return the already constructed instance of ManualOperationHandler -object.
        /// </summary>
        public static ManualOperationHandler Instance
        {
            // Every call takes the lock, even after creation, so the null check and the assignment
            // cannot interleave between threads and at most one handler is built. The constructor
            // runs inside the lock; if it throws, instance stays null and the next call tries
            // again.
            get
            {
                lock (syncInstance)
                {
                    if (instance != null)
                        return instance;

                    instance = new ManualOperationHandler();

                    return instance;
                }
            }
        }

        #region getUpdatedManualOperationStatus
        /// <summary>
        /// Returns the active entries of one scale when that scale has changed since the client's
        /// stamp. lastUpdated is the newUpdated a client got from its previous call, or 0 to ask
        /// for everything. Example: lastUpdated 500 with scale 2 stamped at 800 gives scale 2's
        /// list and newUpdated 800. Stamped at 300, it gives an empty list and newUpdated 0. A
        /// scaleId outside 1 to 5 always yields an empty list and 0.
        /// </summary>
        public ArrayList getUpdatedManualOperationStatus(int processControllerId, long lastUpdated, out long newUpdated, int scaleId)
        {

            // Only the one addActiveEquipmentToList call that matches scaleId fills this, so the
            // list holds entries of a single scale.
            ArrayList listOfActiveEquipment = new ArrayList();
            // The node is fetched before the try block, so an exception from the lookup is not
            // traced here. A null node fails at its first use, inside the try, and is traced and
            // rethrown.
            PdbNode pdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
            // Assigned first, so every normal return carries 0 unless a list was built below.
            newUpdated = 0;
            bool lastUpdatedHasChange = false;
            try
            {
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "getUpdatedManualOperationStatus : pcid " + processControllerId + ", lastUpdated + " + lastUpdated + ", newUpdated " + newUpdated + ", scaleId " + scaleId);


                // Read once before the blocks below, so newUpdated reports the stamp as it was
                // before the list was built. For a scale never stamped (ticks 0) this is 0, and a
                // client that sends that 0 back receives the full list again on the next call.
                long lastModified = determineLastModified(pdbNode, scaleId);

                // Each block reads its own scale's timestamp even when scaleId names another
                // scale, so all five ManualOperationScale objects must be non-null for any call to
                // succeed. A block fires when the stamp is newer than lastUpdated, when the scale
                // was never stamped (ticks 0), or when the client asks for everything (lastUpdated
                // 0). Equality does not count, so a client that sends back the newUpdated it got
                // receives nothing until the next stamp.
                if ((pdbNode.ManualOperationScale1.LastModified.Ticks > lastUpdated) || pdbNode.ManualOperationScale1.LastModified.Ticks == 0 || lastUpdated == 0)
                {
                    // The scale filter sits inside the time test, so only the block for scaleId
                    // can add entries; the other four only evaluate their condition.
                    if (scaleId == 1)
                    {
                        addActiveEquipmentToList(pdbNode.ManualOperationScale1.ManualOperation, listOfActiveEquipment, 1);
                        // Marks that a list was built even if it came out empty, so newUpdated
                        // still advances past a change that left nothing active.
                        lastUpdatedHasChange = true;

                    }
                }

                if ((pdbNode.ManualOperationScale2.LastModified.Ticks > lastUpdated) || pdbNode.ManualOperationScale2.LastModified.Ticks == 0 || lastUpdated == 0)
                {
                    if (scaleId == 2)
                    {
                        addActiveEquipmentToList(pdbNode.ManualOperationScale2.ManualOperation, listOfActiveEquipment, 2);
                        lastUpdatedHasChange = true;

                    }
                }

                if ((pdbNode.ManualOperationScale3.LastModified.Ticks > lastUpdated) || pdbNode.ManualOperationScale3.LastModified.Ticks == 0 || lastUpdated == 0)
                {
                    if (scaleId == 3)
                    {
                        addActiveEquipmentToList(pdbNode.ManualOperationScale3.ManualOperation, listOfActiveEquipment, 3);
                        lastUpdatedHasChange = true;

                    }
                }

                if ((pdbNode.ManualOperationScale4.LastModified.Ticks > lastUpdated) || pdbNode.ManualOperationScale4.LastModified.Ticks == 0 || lastUpdated == 0)
                {
                    if (scaleId == 4)
                    {
                        addActiveEquipmentToList(pdbNode.ManualOperationScale4.ManualOperation, listOfActiveEquipment, 4);
                        lastUpdatedHasChange = true;

                    }
                }

                if ((pdbNode.ManualOperationScale5.LastModified.Ticks > lastUpdated) || pdbNode.ManualOperationScale5.LastModified.Ticks == 0 || lastUpdated == 0)
                {
                    if (scaleId == 5)
                    {
                        addActiveEquipmentToList(pdbNode.ManualOperationScale5.ManualOperation, listOfActiveEquipment, 5);
                        lastUpdatedHasChange = true;

                    }
                }
                
                // An empty list with a non-zero newUpdated means the scale changed but nothing on
                // it is active. An empty list with 0 means no newer stamp was seen, the scaleId
                // was outside 1 to 5, or a never-stamped scale had nothing active.
                if (lastUpdatedHasChange)
                {
                    newUpdated = lastModified;
                    Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "getUpdatedManualOperationStatus : something has was changed since last time.");
                }
            }
            catch (Exception e)
            {
                // Traces and rethrows, so the caller sees the original exception and any partly
                // filled list is dropped with it.
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "getUpdatedManualOperationStatus: " + e.Message + e.StackTrace);
                throw;

            }
            return listOfActiveEquipment;
        }
         
        //Returns the last modified ticks of the node for the given scaleId
        private long determineLastModified(PdbNode pdbNode, int scaleId)
        {
            // latest starts at 0 and is compared with only one value, so the result is that
            // scale's ticks when positive and 0 otherwise. DateTime ticks are never negative, so
            // in practice this is simply the ticks. Any scaleId outside 1 to 5 falls to default
            // and gives 0.
            long tmp = 0;
            long latest = 0;
            switch (scaleId)
            {
                case 1:
                    tmp = pdbNode.ManualOperationScale1.LastModified.Ticks;
                    latest = tmp > latest ? tmp : latest;

                    break;

                case 2:
                    tmp = pdbNode.ManualOperationScale2.LastModified.Ticks;
                    latest = tmp > latest ? tmp : latest;

                    break;

                case 3:
                    tmp = pdbNode.ManualOperationScale3.LastModified.Ticks;
                    latest = tmp > latest ? tmp : latest;

                    break;

                case 4:
                    tmp = pdbNode.ManualOperationScale4.LastModified.Ticks;
                    latest = tmp > latest ? tmp : latest;

                    break;

                case 5:
                    tmp = pdbNode.ManualOperationScale5.LastModified.Ticks;
                    latest = tmp > latest ? tmp : latest;

                    break;

                default:
                    break;
            }
            return latest;
        }

        /// <summary>
        /// Adds only active equipment to the list that is sent to the PDA.
        /// If server side value is 0 or false this function will skip it and be continued with the 
        /// containing enum/prop
        /// </summary>
        /// <param name="manualOperation"></param>
        /// <param name="listOfActiveEquipment"></param>
        private void addActiveEquipmentToList(ManualOperation manualOperation, ArrayList listOfActiveEquipment, int scaleId)
        {
            // Appends to the caller's list instead of building a new one. Reflection reads every
            // public property of the object's runtime type, so a property added to ManualOperation
            // is reported automatically once its name matches a PdaManualOperationChanged member
            // and its type has a branch below.
            try
            {
                PropertyInfo[] props = manualOperation.GetType().GetProperties();
                // Scratch values reused across iterations. Each branch assigns its own value
                // before testing it, so nothing carries over from one property to the next.
                int tempIntValue = 0;
                bool tempBoolValue = false;
                double tempDoubleValue = 0d;
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "************************ addActiveEquipmentToList ***************************");

                foreach (PropertyInfo info in props)
                {                    
                    // Properties whose names are not PdaManualOperationChanged members are
                    // skipped. The delivery-plant levels are handled by their own loop further
                    // down.
                    if (enumNamesHT.ContainsKey(info.Name))
                    {
                        // The stored value is a boxed int unboxed straight to the enum, which
                        // succeeds only while PdaManualOperationChanged has int as its underlying
                        // type; otherwise this cast throws for every reported property.
                        PdaManualOperationChanged pdaManualOperationChanged = (PdaManualOperationChanged)enumNamesHT[info.Name];
                        if (info.PropertyType == intType)
                        {
                            // int branch: zero is always skipped. For names in the default-one
                            // group, 1 is skipped too and only values of 2 or more are sent. For
                            // other names, any non-zero value is sent as it is. Example: a grouped
                            // name holding 1 is not listed and holding 3 is sent with status 3; an
                            // ungrouped name holding -2 is sent as -2.
                            tempIntValue = (int)info.GetValue(manualOperation, null);
                            if (tempIntValue != 0)
                            {
                                if (enumNamesWithDefaultSetToOneHT.ContainsKey(info.Name))
                                {
                                    if (tempIntValue > 1)
                                    {
                                        listOfActiveEquipment.Add(new ManualEquipmentStatus(tempIntValue, pdaManualOperationChanged, scaleId));
                                        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is  > 0.");
                                    }
                                }
                                else
                                {
                                    listOfActiveEquipment.Add(new ManualEquipmentStatus(tempIntValue, pdaManualOperationChanged, scaleId));
                                    Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is  > 0.");
                                }

                            }
                        }
                        else if (info.PropertyType == boolType)
                        {
                            // bool branch: only true is sent, always with status 1 from
                            // Convert.ToInt32(true).
                            tempBoolValue = (bool)info.GetValue(manualOperation, null);
                            if (tempBoolValue)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus(Convert.ToInt32(tempBoolValue), pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is true.");
                            }
                        }
                        else if (info.PropertyType == doubleType)
                        {
                            // double branch: the non-zero test runs on the double, and the int
                            // cast then truncates toward zero, so 2.7 is sent as 2 and -1.5 as -1.
                            tempDoubleValue = (double)info.GetValue(manualOperation, null);
                            if (tempDoubleValue != 0d)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)tempDoubleValue, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is  > 0.0 .");
                            }
                        }
                        else if (info.PropertyType == shutOffValveType)
                        {
                            // Enum branches: each enum's NONE member means inactive and is
                            // skipped. Any other member is sent as its underlying int, so the list
                            // carries the enum's numeric values, not its names.
                            SHUTOFF_VALVE shutOffValve = (SHUTOFF_VALVE)info.GetValue(manualOperation, null);
                            if (shutOffValve != SHUTOFF_VALVE.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)shutOffValve, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(SHUTOFF_VALVE), shutOffValve));
                            }
                        }
                        else if (info.PropertyType == throttleValveType)
                        {
                            THROTTLE_VALVE throttleValve = (THROTTLE_VALVE)info.GetValue(manualOperation, null);
                            if (throttleValve != THROTTLE_VALVE.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)throttleValve, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(THROTTLE_VALVE), throttleValve));
                            }
                        }
                        else if (info.PropertyType == digitalFeedPumpSpeedType)
                        {
                            FEED_PUMP_SPEED feedPumpSpeed = (FEED_PUMP_SPEED)info.GetValue(manualOperation, null);
                            if (feedPumpSpeed != FEED_PUMP_SPEED.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)feedPumpSpeed, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(FEED_PUMP_SPEED), feedPumpSpeed));
                            }
                        }
                        else if (info.PropertyType == valveTroughSensorActType)
                        {
                            VALVE_TROUGH_SENSOR_ACT valveTroughSensorAct = (VALVE_TROUGH_SENSOR_ACT)info.GetValue(manualOperation, null);
                            if (valveTroughSensorAct != VALVE_TROUGH_SENSOR_ACT.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)valveTroughSensorAct, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(VALVE_TROUGH_SENSOR_ACT), valveTroughSensorAct));
                            }
                        }
                        else if (info.PropertyType == digitalMillSpeedType)
                        {
                            MILL_SPEED millSpeed = (MILL_SPEED)info.GetValue(manualOperation, null);
                            if (millSpeed != MILL_SPEED.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)millSpeed, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(MILL_SPEED), millSpeed));
                            }
                        }
                        else if (info.PropertyType == millDirectionType)
                        {
                            MILL_DIRECTION millDirection = (MILL_DIRECTION)info.GetValue(manualOperation, null);
                            if (millDirection != MILL_DIRECTION.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)millDirection, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(MILL_DIRECTION), millDirection));
                            }
                        }
                        else if (info.PropertyType == feedhopperRunningAsType)
                        {
                            FEEDHOPPER_RUNNING_AS feedhopperRunningAs = (FEEDHOPPER_RUNNING_AS)info.GetValue(manualOperation, null);
                            if (feedhopperRunningAs != FEEDHOPPER_RUNNING_AS.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)feedhopperRunningAs, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(FEEDHOPPER_RUNNING_AS), feedhopperRunningAs));
                            }
                        }
                        else if (info.PropertyType == feedhopperTaringRunAsType)
                        {
                            FEEDHOPPER_RUNNING_AS feedhopperTaringRunAs = (FEEDHOPPER_RUNNING_AS)info.GetValue(manualOperation, null);
                            if (feedhopperTaringRunAs != FEEDHOPPER_RUNNING_AS.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)feedhopperTaringRunAs, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(FEEDHOPPER_RUNNING_AS), feedhopperTaringRunAs));
                            }
                        }
                        else if (info.PropertyType == sectionDirectionType)
                        {
                            SECTION_DELIVERYPLANT_DIRECTION sectionDirection = (SECTION_DELIVERYPLANT_DIRECTION)info.GetValue(manualOperation, null);
                            if (sectionDirection != SECTION_DELIVERYPLANT_DIRECTION.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)sectionDirection, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(SECTION_DELIVERYPLANT_DIRECTION), sectionDirection));
                            }
                        }
                        else if (info.PropertyType == twoWayDistributorPositionType)
                        {
                            TWO_WAY_DISTRIBUTOR_POSITION twoWayDistributorPosition = (TWO_WAY_DISTRIBUTOR_POSITION)info.GetValue(manualOperation, null);
                            if (twoWayDistributorPosition != TWO_WAY_DISTRIBUTOR_POSITION.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)twoWayDistributorPosition, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(TWO_WAY_DISTRIBUTOR_POSITION), twoWayDistributorPosition));
                            }
                        }
                        else if (info.PropertyType == digitalAgitatorSpeedType)
                        {
                            AgitatorSpeed agitatorSpeed = (AgitatorSpeed)info.GetValue(manualOperation, null);
                            if (agitatorSpeed != AgitatorSpeed.NONE)
                            {
                                listOfActiveEquipment.Add(new ManualEquipmentStatus((int)agitatorSpeed, pdaManualOperationChanged, scaleId));
                                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : " + info.Name + " is " + Enum.GetName(typeof(AgitatorSpeed), agitatorSpeed));
                            }
                        }
                    }
                }
                //Take care of the fields within the table 
                //DeliveryplantLevel last; every level has 3 fields that will be checked.
                foreach (ManualOperationDeliveryPlantLevel deliveryPlantLevel in manualOperation.DeliveryplantlevelList)
                {
                    // Level entries use the five-argument ManualEquipmentStatus constructor so
                    // that they also carry the level and plant ids. updateManualOperation needs
                    // both, because createManualOperation finds a level by matching
                    // DeliveryplantId and DeliveryplantLevelId. Each true flag becomes its own
                    // entry with status 1, so one level can add up to three entries, always after
                    // all property entries.
                    if (deliveryPlantLevel.DeliveryplantOultetOpen)
                    {
                        listOfActiveEquipment.Add(new ManualEquipmentStatus(Convert.ToInt32(deliveryPlantLevel.DeliveryplantOultetOpen),
                                                               PdaManualOperationChanged.DELIVERYPLANT_DELIVERY_OUTLET_OPEN,
                                                               deliveryPlantLevel.DeliveryplantLevelId,
                                                               deliveryPlantLevel.DeliveryplantId, 
                                                               scaleId));
                        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : In deliveryplant grid was DeliveryplantOultetOpen for deliveryPlant id " + deliveryPlantLevel.DeliveryplantId + " deliveryPlant level " + deliveryPlantLevel.DeliveryplantLevelId + " status " + Convert.ToInt32(deliveryPlantLevel.DeliveryplantOultetOpen));
                    }
                    if (deliveryPlantLevel.DeliveryplantReturnOutletOpen)
                    {
                        listOfActiveEquipment.Add(new ManualEquipmentStatus(Convert.ToInt32(deliveryPlantLevel.DeliveryplantReturnOutletOpen),
                                                               PdaManualOperationChanged.DELIVERYPLANT_RETURN_OUTLET_OPEN,
                                                               deliveryPlantLevel.DeliveryplantLevelId,
                                                               deliveryPlantLevel.DeliveryplantId, 
                                                               scaleId));
                        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : In deliveryplant grid was DeliveryplantReturnOutletOpen for deliveryPlant id " + deliveryPlantLevel.DeliveryplantId + " deliveryPlant level " + deliveryPlantLevel.DeliveryplantLevelId);
                    }
                    // Only true flags are sent; a level with all three flags false adds nothing to
                    // the list.
                    if (deliveryPlantLevel.DriveUnitActive)
                    {
                        listOfActiveEquipment.Add(new ManualEquipmentStatus(Convert.ToInt32(deliveryPlantLevel.DriveUnitActive),
                                                               PdaManualOperationChanged.DRIVE_UNIT_ACTIVE,
                                                               deliveryPlantLevel.DeliveryplantLevelId,
                                                               deliveryPlantLevel.DeliveryplantId, 
                                                               scaleId));
                        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : In deliveryplant grid was DriveUnitActive for deliveryPlant id " + deliveryPlantLevel.DeliveryplantId + " deliveryPlant level " + deliveryPlantLevel.DeliveryplantLevelId);
                    }
                }
                // The count covers the whole list passed in; the shown caller passes an empty
                // list, so here it equals the entries for this scale.
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceVerbose, "addActiveEquipmentToList : Returns a list with " + listOfActiveEquipment.Count + " elements to scale " + scaleId + ".");

            }

            catch (Exception e)
            {
                // Any reflection or cast failure is traced and rethrown to
                // getUpdatedManualOperationStatus, which traces it a second time and rethrows.
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "addActiveEquipmentToList: " + e.Message + e.StackTrace);
                throw;
            }
        }
        #endregion 

        #region updateManualOperation
        /// <summary>
        /// Applies one terminal edit to the cached ManualOperation and forwards it with the
        /// operator's credentials. If the controller rejects it or the call fails, the local value
        /// is restored.
        /// Rejections map to ACCESS_RIGHTS_ERROR, FILE_GENERATION_ERROR,
        /// OperationModeNotManual or OperationFailed.
        /// </summary>
        public Result updateManualOperation(ManualEquipmentStatus manualEquipmentStatus, int processControllerId, string username, string password)
        {
            // Looked up outside the lock and outside any try, so a failure here reaches the caller
            // as an exception, not as a Result.
            PdbNode pdbNode = PDBHandler.Instance.getPdbNode(processControllerId);            
            ManualOperationWithTimestamp manualOperationWithTimeStamp = null;

            PdaManualOperationChanged pdaManualOperationChanged;

            // One edit at a time: the cached object is shared by all terminals, so another edit or
            // rollback must not run between this edit and its answer.
            lock (this)
            {
                // Holds the boxed property or level value from before the edit. It is null when no
                // field was found, and it is handed to the rollback unchanged.
                object oldValue;
                // Changes the shared cached object in place and stamps its LastModified before the
                // controller is asked. pdaManualOperationChanged comes back as the request's kind,
                // or as DELIVERYPLANT for a level edit.
                ManualOperation manualOperation = createManualOperation(manualEquipmentStatus, pdbNode, manualEquipmentStatus.ScaleId, manualEquipmentStatus.PdaManualOperationChanged, out pdaManualOperationChanged, out manualOperationWithTimeStamp, out oldValue);

                // Null means there was no wrapper for the scale or no matching level. Nothing was
                // changed in that case, so no rollback is made.
                if (manualOperation != null)
                {
                    try
                    {
                        // Credentials are passed on each call, so the controller checks the rights
                        // of the operator at this terminal.
                        ClientLogin clientLogin = new ClientLogin(username, password);
                        // The whole cached ManualOperation of the scale is sent, not only the
                        // edited field; pdaManualOperationChanged names the part that changed.
                        Lanrarex.Ixvario.PDBServer.BusinessEntities.Result result = pdbNode.PdbServer.updateManualOperation(clientLogin, manualOperation, pdaManualOperationChanged);                  
                        if (result.Succeed)
                        {
                            return Result.Succeeded;
                        }
                        else
                        {
                            // The rollback runs before the error code is mapped, so every
                            // rejection path restores the old value. It gets the original
                            // manualEquipmentStatus, whose kind is still the specific level flag
                            // rather than DELIVERYPLANT, so it can find the same field again.
                            rollbackManualOperationObject(oldValue, pdbNode, manualEquipmentStatus.ScaleId, manualEquipmentStatus);
                            // Any error code not listed here falls through to OperationFailed.
                            if (result.ErrorCode == ERROR_CODE.INVALID_ACCESSRIGHTS)
                            {
                                return Result.ACCESS_RIGHTS_ERROR;
                            }
                            else if (result.ErrorCode == ERROR_CODE.FILE_GENERATION_ERROR)
                            {
                                return Result.FILE_GENERATION_ERROR;
                            }
                            else if (result.ErrorCode == ERROR_CODE.INVALID_OPERATION_WHILE_AUTOMATIC)
                            {
                                return Result.OperationModeNotManual;
                            }
                            else
                            {
                                return Result.OperationFailed;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from the controller call is handled like a rejection: it is
                        // traced, rolled back, and reported as OperationFailed instead of being
                        // rethrown.
                        Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "updateManualOperation: " + e.Message + e.StackTrace);
                        rollbackManualOperationObject(oldValue, pdbNode, manualEquipmentStatus.ScaleId, manualEquipmentStatus);
                        return Result.OperationFailed;
                    }
                }
                else
                {
                    // Reached for a scaleId outside 1 to 5 or for a level edit that names no
                    // existing level; the controller is not called.
                    Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "updateManualOperation: manualOperation is null");
                    return Result.OperationFailed;
                }
            }
        }

        /// <summary>
        /// Sets the new value on the ManualOperation AND 
        /// retrieves the old value to be able to do a rollback on baddend input
        /// </summary>
        /// <param name="manualEquipmentStatus"></param>
        /// <param name="pdbNode"></param>
        /// <param name="scaleId"></param>
        /// <param name="fromPdaManualOperationChanged"></param>
        /// <returns></returns>
        private ManualOperation createManualOperation(ManualEquipmentStatus manualEquipmentStatus, PdbNode pdbNode, int scaleId, PdaManualOperationChanged fromPdaManualOperationChanged, out PdaManualOperationChanged pdaManualOperationChanged, out ManualOperationWithTimestamp manualOperationWithTimeStamp, out object oldValue)
        {
            // All out parameters are set first, so they hold defined values on every return: no
            // wrapper, the incoming kind, and no old value.
            manualOperationWithTimeStamp = null;
            ManualOperation manualOperation = null;
            ManualOperationDeliveryPlantLevel editedDeliveryPlantLevel = null;
            pdaManualOperationChanged = fromPdaManualOperationChanged;
            oldValue = null;
            // Same scale mapping as rollbackManualOperationObject. A scaleId outside 1 to 5 leaves
            // the wrapper null, so the method returns null without touching or stamping anything.
            switch (scaleId)
            {
                case 1:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale1;
                    break;

                case 2:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale2;
                    break;

                case 3:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale3;
                    break;

                case 4:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale4;
                    break;

                case 5:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale5;
                    break;


                default:
                    break;
            }
           
            try
            {
                if (manualOperationWithTimeStamp != null)
                {
                    manualOperation = manualOperationWithTimeStamp.ManualOperation;
                    // Property edits are matched by name: the enum member's name must equal a
                    // public property name exactly, the same rule addActiveEquipmentToList uses
                    // when reporting.
                    PropertyInfo[] props = manualOperation.GetType().GetProperties();
                    string name = Enum.GetName(typeof(PdaManualOperationChanged), manualEquipmentStatus.PdaManualOperationChanged);
                    // The three level flags live on each plant level, not as properties, so they
                    // take the list path below. Every other kind is looked up as a property name.
                    if (manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DRIVE_UNIT_ACTIVE &&
                        manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DELIVERYPLANT_DELIVERY_OUTLET_OPEN &&
                        manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DELIVERYPLANT_RETURN_OUTLET_OPEN)
                    {                        
                        foreach (PropertyInfo info in props)
                        {
                            if (info.Name.Equals(name))
                            {
                                // The old value is read before any set, so it holds the value from
                                // before the edit even if the set throws. GetProperty(name)
                                // resolves to the same property as info here.
                                oldValue = manualOperation.GetType().GetProperty(name).GetValue(manualOperation, null);
                                if (info.PropertyType == boolType)
                                {
                                    // Status arrives as an int and is converted by the property's
                                    // type. For bool, any non-zero value becomes true; for double,
                                    // the value widens exactly. A cast to an enum does not check
                                    // that the int names a member, so any value is stored as
                                    // given.
                                    bool status = Convert.ToBoolean(manualEquipmentStatus.Status);
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == doubleType)
                                {
                                    double status = Convert.ToDouble(manualEquipmentStatus.Status);
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == intType)
                                {
                                    int status = manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == shutOffValveType)
                                {
                                    SHUTOFF_VALVE status = (SHUTOFF_VALVE)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == throttleValveType)
                                {
                                    THROTTLE_VALVE status = (THROTTLE_VALVE)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == digitalFeedPumpSpeedType)
                                {
                                    FEED_PUMP_SPEED status = (FEED_PUMP_SPEED)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == valveTroughSensorActType)
                                {
                                    VALVE_TROUGH_SENSOR_ACT status = (VALVE_TROUGH_SENSOR_ACT)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == digitalMillSpeedType)
                                {
                                    MILL_SPEED status = (MILL_SPEED)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == millDirectionType)
                                {
                                    MILL_DIRECTION status = (MILL_DIRECTION)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == feedhopperRunningAsType)
                                {
                                    FEEDHOPPER_RUNNING_AS status = (FEEDHOPPER_RUNNING_AS)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == feedhopperTaringRunAsType)
                                {
                                    FEEDHOPPER_RUNNING_AS status = (FEEDHOPPER_RUNNING_AS)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == sectionDirectionType)
                                {
                                    SECTION_DELIVERYPLANT_DIRECTION status = (SECTION_DELIVERYPLANT_DIRECTION)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == twoWayDistributorPositionType)
                                {
                                    TWO_WAY_DISTRIBUTOR_POSITION status = (TWO_WAY_DISTRIBUTOR_POSITION)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                else if (info.PropertyType == digitalAgitatorSpeedType)
                                {
                                    AgitatorSpeed status = (AgitatorSpeed)manualEquipmentStatus.Status;
                                    manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { status });
                                }
                                // Stops at the first name match, since property names are unique
                                // within a type. If no property matches, nothing is set and
                                // oldValue stays null, but the object is still stamped and
                                // returned.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Level edits find the level by both plant id and level id, and the first
                        // match wins.
                        foreach (ManualOperationDeliveryPlantLevel info in manualOperation.DeliveryplantlevelList)
                        {
                            if (info.DeliveryplantId == manualEquipmentStatus.DeliveryPlantId && info.DeliveryplantLevelId == manualEquipmentStatus.LevelId)
                            {
                                editedDeliveryPlantLevel = info;
                                break;
                            }
                        }
                        if (editedDeliveryPlantLevel != null)
                        {
                            switch (manualEquipmentStatus.PdaManualOperationChanged)
                            {
                                case PdaManualOperationChanged.DRIVE_UNIT_ACTIVE:
                                    oldValue = editedDeliveryPlantLevel.DriveUnitActive;
                                    // Convert.ToBoolean of the int status gives true for any
                                    // non-zero value, so 1 and 5 both set the flag and 0 clears
                                    // it.
                                    editedDeliveryPlantLevel.DriveUnitActive = Convert.ToBoolean(manualEquipmentStatus.Status);
                                    break;

                                case PdaManualOperationChanged.DELIVERYPLANT_DELIVERY_OUTLET_OPEN:
                                    oldValue = editedDeliveryPlantLevel.DeliveryplantOultetOpen;
                                    editedDeliveryPlantLevel.DeliveryplantOultetOpen = Convert.ToBoolean(manualEquipmentStatus.Status);
                                    break;

                                case PdaManualOperationChanged.DELIVERYPLANT_RETURN_OUTLET_OPEN:
                                    oldValue = editedDeliveryPlantLevel.DeliveryplantReturnOutletOpen;
                                    editedDeliveryPlantLevel.DeliveryplantReturnOutletOpen = Convert.ToBoolean(manualEquipmentStatus.Status);
                                    break;
                            }
                            // The controller is told DELIVERYPLANT, the group, instead of the
                            // specific flag. manualEquipmentStatus keeps the specific kind, which
                            // rollback uses to find the field.
                            pdaManualOperationChanged = PdaManualOperationChanged.DELIVERYPLANT;
                        }
                        else
                        {
                            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "createManualOperation: editedDeliveryPlantLevel is null");
                            // Returning before the stamp below leaves LastModified untouched, because
                            // nothing was edited.
                            return null;
                        }


                    }
                    // Stamped with the local DateTime.Now after every edit that found its target.
                    // getUpdatedManualOperationStatus compares this stamp with the client's
                    // lastUpdated, so later polls pick up the new value.
                    manualOperationWithTimeStamp.LastModified = DateTime.Now;
                }
            }
            catch (Exception e)
            {
                // Reflection failures, for example a set that throws, are traced and rethrown.
                // This runs before updateManualOperation's try, so such a failure reaches that
                // method's caller as an exception, not as a Result.
                Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "createManualOperation: " + e.Message + e.StackTrace);
                throw;

            }
            return manualOperation;
        }

        /// <summary>
        /// Undoes createManualOperation's edit by writing oldValue back to the same field, found
        /// the same way: the scale wrapper, then the property name or the plant and level ids. It
        /// restamps LastModified, so clients that polled the edited value see a newer stamp and
        /// fetch the restored one. All exceptions are caught and dropped, so the Result chosen by
        /// updateManualOperation is returned regardless.
        /// </summary>
        private void rollbackManualOperationObject(object oldValue, PdbNode pdbNode, int scaleId, ManualEquipmentStatus manualEquipmentStatus)
        {
            ManualOperationWithTimestamp manualOperationWithTimeStamp = null;
            ManualOperation manualOperation = null;
            ManualOperationDeliveryPlantLevel editedDeliveryPlantLevel = null;
            switch (scaleId)
            {
                case 1:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale1;
                    break;

                case 2:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale2;
                    break;

                case 3:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale3;
                    break;

                case 4:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale4;
                    break;

                case 5:
                    manualOperationWithTimeStamp = pdbNode.ManualOperationScale5;
                    break;


                default:
                    break;
            }

            try
            {
                if (manualOperationWithTimeStamp != null)
                {
                    manualOperation = manualOperationWithTimeStamp.ManualOperation;
                    PropertyInfo[] props = manualOperation.GetType().GetProperties();
                    string name = Enum.GetName(typeof(PdaManualOperationChanged), manualEquipmentStatus.PdaManualOperationChanged);

                    if (manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DRIVE_UNIT_ACTIVE &&
                        manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DELIVERYPLANT_DELIVERY_OUTLET_OPEN &&
                        manualEquipmentStatus.PdaManualOperationChanged != PdaManualOperationChanged.DELIVERYPLANT_RETURN_OUTLET_OPEN)
                    {                        
                        // Unlike createManualOperation, this loop does not break, but at most one
                        // property can carry the name, so the set and the stamp happen at most
                        // once.
                        foreach (PropertyInfo info in props)
                        {
                            if (info.Name.Equals(name))
                            {    
                                // oldValue is the boxed value read before the edit, so it already
                                // has the property's type and needs no conversion.
                                manualOperation.GetType().InvokeMember(name, BindingFlags.SetProperty, null, manualOperation, new object[] { oldValue });
                                manualOperationWithTimeStamp.LastModified = DateTime.Now;
                            }
                        }
                    }
                    else
                    {
                        foreach (ManualOperationDeliveryPlantLevel info in manualOperation.DeliveryplantlevelList)
                        {
                            if (info.DeliveryplantId == manualEquipmentStatus.DeliveryPlantId && info.DeliveryplantLevelId == manualEquipmentStatus.LevelId)
                            {
                                editedDeliveryPlantLevel = info;
                                break;
                            }
                        }
                        if (editedDeliveryPlantLevel != null)
                        {
                            switch (manualEquipmentStatus.PdaManualOperationChanged)
                            {
                                case PdaManualOperationChanged.DRIVE_UNIT_ACTIVE:                                    
                                    // oldValue is the boxed bool read before the edit;
                                    // Convert.ToBoolean would also turn a null into false.
                                    editedDeliveryPlantLevel.DriveUnitActive = Convert.ToBoolean(oldValue);
                                    break;

                                case PdaManualOperationChanged.DELIVERYPLANT_DELIVERY_OUTLET_OPEN:
                                    editedDeliveryPlantLevel.DeliveryplantOultetOpen = Convert.ToBoolean(oldValue);
                                    break;

                                case PdaManualOperationChanged.DELIVERYPLANT_RETURN_OUTLET_OPEN:
                                    editedDeliveryPlantLevel.DeliveryplantReturnOutletOpen = Convert.ToBoolean(oldValue);
                                    break;
                            }
                            // Stamped only when the level was found; a missing level leaves both
                            // the flags and LastModified as they were.
                            manualOperationWithTimeStamp.LastModified = DateTime.Now;
                        }
                        else
                        {
                            Trace.WriteLineIf(PdaTraceSwitch.TraceSwitch.TraceError, "createManualOperation: editedDeliveryPlantLevel is null");
                        }


                    }                    
                }
            }
            catch (Exception)
            {
                    
            }
          
           
        }
        #endregion         
    }
}
