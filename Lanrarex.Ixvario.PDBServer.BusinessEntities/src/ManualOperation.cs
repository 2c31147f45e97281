/*
 * Holds one snapshot of a scale's hand-run equipment state as plain settable properties with no
 * checks, plus an untyped list of per-level delivery plant states. Setting one property never
 * changes another, so a group such as an id and its active flag stays consistent only through
 * whoever fills it. The class is [Serializable], and so are ManualOperationDeliveryPlantLevel
 * entries, so an instance holding such entries travels whole by binary serialization.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The manual state of a scale's equipment (ScaleNo 1 to 5). Each property is named as the
    /// member of PdaManualOperationChanged that reports and edits it, and the PDA server finds it
    /// by that name; an enum property with NONE, an int of 0 or a bool of false is equipment not
    /// run by hand. The delivery plant levels are in DeliveryplantlevelList.
    /// </summary>
    [Serializable]
    public class ManualOperation
    {
        /// <summary>
        /// Starts as an empty list rather than null, so a fresh instance can be enumerated or added
        /// to at once.
        /// </summary>
        private ArrayList deliveryplantlevelList = new ArrayList();

        /// <summary>
        /// The levels (ManualOperationDeliveryPlantLevel) of the scale's delivery plants.
        /// </summary>
        public ArrayList DeliveryplantlevelList
        {
            get { return deliveryplantlevelList; }
            // Replaces the list object itself; code holding the old reference goes on editing the
            // old list. Null is accepted and then returned by the getter.
            set { deliveryplantlevelList = value; }
        }

        /// <summary>
        /// The setter checks no range, so a fresh instance holds 0, outside 1 to 5, until set.
        /// </summary>
        public int ScaleNo { get; set; }
        /// <summary>
        /// The digital and analog agitator speeds are independent values, and nothing here clears
        /// one when the other is set. The same holds for the feed pump and mill pairs.
        /// </summary>
        public AgitatorSpeed DigitalAgitatorSpeed { get; set; }
        public int AnalogAgitatorSpeed { get; set; }
        public SHUTOFF_VALVE ShutOffValve { get; set; }
        public THROTTLE_VALVE ThrottleValve { get; set; }
        public int PipeCircuitNo { get; set; }
        /// <summary>
        /// NONE is FEED_PUMP_SPEED's first member and so 0. A fresh instance therefore shows no
        /// manual setting, as it does for DigitalMillSpeed, MillDirection and both
        /// FEEDHOPPER_RUNNING_AS properties.
        /// </summary>
        public FEED_PUMP_SPEED DigitalFeedPumpSpeed { get; set; }
        public int AnalogFeedPumpSpeed { get; set; }
        public bool StartWhenFeedValveOpens { get; set; }
        public int PenNo { get; set; }
        public VALVE_TROUGH_SENSOR_ACT ValveTroughSensorAct { get; set; }
        /// <summary>
        /// A double that is 0.0 in a fresh instance.
        /// </summary>
        public double DistributedQuantityKg { get; set; }
        public int ComponentNo { get; set; }
        public bool CoFunctioningEquipmentInOperation { get; set; }
        public bool PreparationInOperation { get; set; }
        public bool IntakeInOperation { get; set; }
        public bool LightIsOn { get; set; }
        public bool ByPassValveOpened { get; set; }
        public bool FeedPumpBypassValveOpened { get; set; }
        public bool ValveUnderMixingTankOpened { get; set; }
        public bool RecirculationValveAboveMixingTankOpened { get; set; }
        /// <summary>
        /// Upper-case names such as this are ordinary property names like the rest. Renaming one
        /// changes the name it is found by.
        /// </summary>
        public bool RECIRCULATION_VALVE_ABOVE_MIXING_TANK_MIX2_OPENED { get; set; }
        /// <summary>
        /// Forward and backward are separate flags, both false by default; the class does not keep
        /// them exclusive.
        /// </summary>
        public bool PumpDirectionForward { get; set; }
        public bool PumpDirectionBackward { get; set; }
        public bool RelaySoftAlarmActiveNC { get; set; }
        public bool RelayHardAlarmActiveNC { get; set; }
        public bool RelaySoftAlarmActiveNO { get; set; }
        public bool RelayHardAlarmActiveNO { get; set; }
        /// <summary>
        /// The central and decentral flow and recirculation valves are held per mix, Mix1 and Mix2,
        /// as eight independent flags.
        /// </summary>
        public bool CentralFlowValveMix1 { get; set; }
        public bool DecentralFlowValveMix1 { get; set; }
        public bool CentralFlowValveMix2 { get; set; }
        public bool DecentralFlowValveMix2 { get; set; }
        public bool CentralRecirculationValveMix1 { get; set; }
        public bool DecentralRecirculationValveMix1 { get; set; }
        public bool CentralRecirculationValveMix2 { get; set; }
        public bool DecentralRecirculationValveMix2 { get; set; }
        public MILL_SPEED DigitalMillSpeed { get; set; }
        public int AnalogMillSpeed { get; set; }
        public bool MillIsRunning { get; set; }
        public MILL_DIRECTION MillDirection { get; set; }
        public bool LM_ScaleDrainValveOpened { get; set; }
        public bool LM_TANK_DRAIN_VALVE_OPENED { get; set; }
        public bool LM_ScaleRinseValveOpened { get; set; }
        public bool LM_TankRinseValveOpened { get; set; }
        public bool LM_ComponentIntakeInOperation { get; set; }
        public bool LM_TransferPumpRunning { get; set; }
        public bool LM_ValveOverRemoteTankOpened { get; set; }
        public int LM_RemoteScaleId { get; set; }
        public bool RecirculationActiveValveOpened { get; set; }
        public bool IntakeValveOverMixingTankOpened { get; set; }
        /// <summary>
        /// The id and the flag that follows it are set separately. A fresh instance holds id 0 and
        /// false, as OutletId, DF_FeedhopperId, SectionId and SectionsiloId do with their flags.
        /// </summary>
        public int AugerId { get; set; }
        public bool AugerActive { get; set; }
        public bool ScaleOutletOpen { get; set; }
        public int OutletId { get; set; }
        public bool OutletOpen { get; set; }
        public int MixsiloId { get; set; }
        public bool DeliveryPassageActive { get; set; }
        public bool DF_SET_FEEDHOPPER_TARING { get; set; }
        public bool DF_DELIVERYPLANT_EQUIPMENT_ACTIVE { get; set; }
        public int DF_SET_MIXSILO_NO { get; set; }
        public int MixsiloDeliveryPlantId { get; set; }
        public bool OpenReturnOutlet { get; set; }
        public int DF_FeedhopperId { get; set; }
        public int FeedhopperDeliveryPlantId { get; set; }
        public bool DF_FeedhopperActive { get; set; }
        public int SectionId { get; set; }
        public SECTION_DELIVERYPLANT_DIRECTION SectionDirection { get; set; }
        public int DF_AnalogFeedhopperSpeed { get; set; }
        public int SectionsiloId { get; set; }
        public bool SectionSiloFeedhopperRunning { get; set; }
        public TWO_WAY_DISTRIBUTOR_POSITION TwoWayDistributorPosition { get; set; }
        public bool ActivateBottomBamper { get; set; }
        public bool ActivateMixer { get; set; }
        public FEEDHOPPER_RUNNING_AS DF_FeedhopperRunningAs { get; set; }
        /// <summary>
        /// The five FeedhopperTaring properties describe one taring run. In a fresh instance
        /// FeedhopperTaringRunAs is NONE and the counts, ids and analog speed are 0.
        /// </summary>
        public int FeedhopperTaringNumberOfRounds { get; set; }
        public int FeedhopperTaringFeedhopperId { get; set; }
        public int FeedhopperTaringDeliveryplantId { get; set; }
        public FEEDHOPPER_RUNNING_AS FeedhopperTaringRunAs { get; set; }
        public int FeedhopperTaringFeedhopperAnalogSpeed { get; set; }
        public bool DF_SET_OUTLET_OPEN { get; set; }
        public int OutletDeliveryPlantId { get; set; }
        public bool DF_SET_POWERLINE_ACTIVE { get; set; }
        public bool DF_SET_DELIVERYPLANT_OUTLET_OPEN { get; set; }
        public bool DF_SET_DELIVERYPLANT_RETURN_OUTLET_OPEN { get; set; }
        public bool ReturnOutletOpen { get; set; }
        public bool ReturnOutletClosed { get; set; }
        public bool Position1Active { get; set; }
        public bool Position2Active { get; set; }
        public bool BufferContainer1EmptyActive { get; set; }
        public bool BufferContainer2EmptyActive { get; set; }
        public bool SectionForwardFull { get; set; }
        public bool SectionBackwardFull { get; set; }
        public bool OutletOpenIn { get; set; }
        public bool OutletClosedIn { get; set; }
        public bool StartingDeliveryPassage { get; set; }
        public bool ScaleOutletOpenIn { get; set; }
        public bool ScaleOutletClosedIn { get; set; }

        // Tests and settings of the conveyor and other equipment: any edit sets 1, which the PDA
        // server does not report; higher values are reported.
        public int AGITATOR_OIL_PRESS_TEST_ACTIVE { get; set; }
        public int AGITATOR_YDRAULIC_FILTER_TEST_ACTIVE { get; set; }
        public int CONVEYOR_SHOVELCOUNTER_RESET { get; set; }
        public int CONVEYOR_SHOVEL_TROUGH_FULL { get; set; }
        public int CONVEYOR_SHOVEL_TROUGH_EMPTY { get; set; }
        public int CONVEYOR_AUTO_TROUGH_FULL { get; set; }
        public int CONVEYOR_AUTO_TROUGH_EMPTY { get; set; }
        public int CONVEYOR_LUMP_BREAKER_PROTECTION { get; set; }
        public int CONVEYOR_SHOVEL_TIME { get; set; }
        public int CONVEYOR_TYPE { get; set; }
        public int DISCHARGE_BASKETS { get; set; }
        public int MAX_WIP_LEVEL { get; set; }
        public int CLEAN_TANK { get; set; }
        public int BANK_SIZE { get; set; }
        public int DUMP_DELAY_SET { get; set; }
        /// <summary>
        /// A fresh instance holds 0 in each of these int settings, below the 1 that an edit sets.
        /// </summary>
        public int DRIP_LEG_PUMP_START_DELAY { get; set; }
    }
}
