using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
    /// <summary>
    /// The FEEDINGVALVE_STATUS Enum
    /// </summary>
    public enum FEEDINGVALVE_STATUS
    {
        /// <summary>
        /// Feed valve free for intake.
        /// </summary>
        V0_FEED_VALVE_FREE_FOR_INTAKE,
        /// <summary>
        /// Feed valve manually blocked.
        /// </summary>
        V1_FEED_VALVE_MANUALLY_BLOCKED,
        /// <summary>
        /// Feed valve part of strategy, permissible quantity trough empty.
        /// </summary>
        V2_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_EMPTY,
        /// <summary>
        /// Feed valve part of strategy, permissible quantity trough full.
        /// </summary>
        V3_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_FULL,
        /// <summary>
        /// Feed valve part of strategy, not permissible quantity trough full.
        /// </summary>
        V4_FEED_VALVE_PART_OF_STRATEGY_NOT_PERMISSIBLE_QUANTITY_TROUGH_FULL,
        /// <summary>
        /// Feed valve included in calculation for intake.
        /// </summary>
        V5_FEED_VALVE_INCLUDED_IN_CALCULATION_FOR_INTAKE,
        /// <summary>
        /// Feed valve included in calculation for distribution.
        /// </summary>
        V6_FEED_VALVE_INCLUDED_IN_CALCULATION_FOR_DISTRIBUTION,
        /// <summary>
        /// Feed valve part of water dosing.
        /// </summary>
        V7_FEED_VALVE_PART_OF_PART_OF_WATER_DOSING,
        /// <summary>
        /// Feed valve part of distribution with residual quantity priority.
        /// </summary>
        V8_FEED_VALVE_PART_OF_DISTRIBUTION_WITH_RESIDUAL_QUANTITY_PRIORITY,
        /// <summary>
        /// Feed valve failing appetite among pigs.
        /// </summary>
        V9_FEED_VALVE_FAILING_APPETITE_AMONG_PIGS
    }


    /// <summary>
    /// The Result Enum
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        Succeeded,
        /// <summary>
        /// Failed PDB server offline
        /// </summary>
        FailedPdbServerOffline,
        /// <summary>
        /// Failed PDA server offline
        /// </summary>
        FailedPdaServerOffline,
        /// <summary>
        /// Failed operation
        /// </summary>
        OperationFailed,
        /// <summary>
        /// Timeout
        /// </summary>
        Timeout,
        /// <summary>
        /// Soap header error
        /// </summary>
        SoapHeaderError,
        /// <summary>
        /// Not logged on to the system
        /// </summary>
        NotLoggedOn,
        /// <summary>
        /// Network error
        /// </summary>
        NetworkError,
        /// <summary>
        /// Operation mode not manual
        /// </summary>
        OperationModeNotManual,
        /// <summary>
        /// Other user performing manual operations
        /// </summary>
        OtherUserPerformingManualOperations,
        /// <summary>
        /// Hard alarm active on server
        /// </summary>
        HardAlarmActiveOnServer,
        /// <summary>
        /// The PDA server could not carry out the request
        /// </summary>
        NotDone,
        /// <summary>
        /// Nothing changed since the PDA last asked
        /// </summary>
        NoNewEvents,
        /// <summary>
        /// The user may not perform the manual operation
        /// </summary>
        ACCESS_RIGHTS_ERROR,
        /// <summary>
        /// The PDB server could not write the manual operation's file
        /// </summary>
        FILE_GENERATION_ERROR
    }


    /// <summary>
    /// The ResponseStatus Enum
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        Succeeded,
        /// <summary>
        /// Failed
        /// </summary>
        Failed,
        /// <summary>
        /// Failed - PDA server offline
        /// </summary>
        FailedPdaServerOffline,
        /// <summary>
        /// Failed - PDB server offline
        /// </summary>
        FailedPdbServerOffline,
        /// <summary>
        /// Failed - Ixvario Farm Agent Offline
        /// </summary>
        FailedFarmAgentOffline,
    }


    /// <summary>
    /// The OperationMode Enum
    /// </summary>
    public enum OperationMode
    {
        /// <summary>
        /// The operation mode is automatic
        /// </summary>
        Auto,
        /// <summary>
        /// The operation mode is stop
        /// </summary>
        Stop,
        /// <summary>
        /// The operation mode is manual
        /// </summary>
        Manual,
        /// <summary>
        /// The PDB server is online
        /// </summary>
        Online,
        /// <summary>
        /// The PDB server is offline
        /// </summary>
        Offline,
        /// <summary>
        /// The PDB server is paused
        /// </summary>
        Paused,
        /// <summary>
        /// The operation mode is add equipment
        /// </summary>
        AddEquipment,
        /// <summary>
        /// The operation mode is return equipment
        /// </summary>
        ReturnEquipment
    }


    /// <summary>
    /// The RequestType Enum
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// Request used for logging on to the system
        /// </summary>
        LogOn,
        /// <summary>
        /// The ProcessControllerInfoAL - Request
        /// </summary>
        ProcessControllerInfoAL,
    }


    /// <summary>
    /// The PdaManualOperationChanged Enum
    /// </summary>
    public enum PdaManualOperationChanged
    {
        /// <summary>
        /// Each member takes its value from its position, counting from zero, so ScaleNo is 0 and
        /// the next is 1. This enum is shared by the handheld and the server. Inserting, removing
        /// or reordering a member shifts every later value, and a peer built from the older list
        /// would then read a different action for the same number. Add new members only at the end.
        /// </summary>
        ScaleNo,
        DigitalAgitatorSpeed,
        AnalogAgitatorSpeed,
        ShutOffValve,
        ThrottleValve,
        PipeCircuitNo,
        DigitalFeedPumpSpeed,
        AnalogFeedPumpSpeed,
        StartWhenFeedValveOpens,
        PenNo,
        ValveTroughSensorAct,
        DistributedQuantityKg,
        ComponentNo,
        CoFunctioningEquipmentInOperation,
        PreparationInOperation,
        IntakeInOperation,
        LightIsOn,
        ByPassValveOpened,
        FeedPumpBypassValveOpened,
        ValveUnderMixingTankOpened,
        RecirculationValveAboveMixingTankOpened,
        /// <summary>
        /// Member names keep their mixed casing and prefixes exactly as declared. Renaming one
        /// changes its name as seen by any code or serializer that refers to it by name, even
        /// though its number stays the same.
        /// </summary>
        RECIRCULATION_VALVE_ABOVE_MIXING_TANK_MIX2_OPENED,
        /// <summary>
        /// Forward and backward are two separate members, not one member with a value. Any check
        /// that the pump direction was set has to test both.
        /// </summary>
        PumpDirectionForward,
        PumpDirectionBackward,
        /// <summary>
        /// The soft and hard alarm relays each have an NC member and an NO member, so there are
        /// four distinct members. They are not interchangeable, and each needs its own handling.
        /// </summary>
        RelaySoftAlarmActiveNC,
        RelayHardAlarmActiveNC,
        RelaySoftAlarmActiveNO,
        RelayHardAlarmActiveNO,
        CentralFlowValveMix1,
        DecentralFlowValveMix1,
        CentralFlowValveMix2,
        DecentralFlowValveMix2,
        CentralRecirculationValveMix1,
        DecentralRecirculationValveMix1,
        CentralRecirculationValveMix2,
        DecentralRecirculationValveMix2,
        DigitalMillSpeed,
        AnalogMillSpeed,
        MillIsRunning,
        MillDirection,
        /// <summary>
        /// The LM_ and DF_ groups sit in the middle of the list. Their numbers depend on every
        /// member above them, so changing anything earlier renumbers them as well.
        /// </summary>
        LM_ScaleDrainValveOpened,
        LM_TANK_DRAIN_VALVE_OPENED,
        LM_ScaleRinseValveOpened,
        LM_TankRinseValveOpened,
        LM_ComponentIntakeInOperation,
        LM_TransferPumpRunning,
        LM_ValveOverRemoteTankOpened,
        LM_RemoteScaleId,
        RecirculationActiveValveOpened,
        IntakeValveOverMixingTankOpened,
        AugerId,
        AugerActive,
        ScaleOutletOpen,
        OutletId,
        OutletOpen,
        MixsiloId,
        DeliveryPassageActive,
        DF_SET_FEEDHOPPER_TARING,
        DF_DELIVERYPLANT_EQUIPMENT_ACTIVE,
        DF_SET_MIXSILO_NO,
        MixsiloDeliveryPlantId,
        OpenReturnOutlet,
        DF_FeedhopperId,
        FeedhopperDeliveryPlantId,
        DF_FeedhopperActive,
        SectionId,
        SectionDirection,
        DF_AnalogFeedhopperSpeed,
        SectionsiloId,
        SectionSiloFeedhopperRunning,
        TwoWayDistributorPosition,
        ActivateBottomBamper,
        ActivateMixer,
        DF_FeedhopperRunningAs,
        FeedhopperTaringNumberOfRounds,
        FeedhopperTaringFeedhopperId,
        FeedhopperTaringDeliveryplantId,
        FeedhopperTaringRunAs,
        FeedhopperTaringFeedhopperAnalogSpeed,
        DF_SET_OUTLET_OPEN,
        OutletDeliveryPlantId,
        DF_SET_POWERLINE_ACTIVE,
        DF_SET_DELIVERYPLANT_OUTLET_OPEN,
        DF_SET_DELIVERYPLANT_RETURN_OUTLET_OPEN,
        ReturnOutletOpen,
        ReturnOutletClosed,
        /// <summary>
        /// Several members from here to the end pair an on state with an off state, such as
        /// ReturnOutletOpen and ReturnOutletClosed, or OutletOpenIn and OutletClosedIn. Each state
        /// has its own value, and code that handles one of a pair usually needs the other too.
        /// </summary>
        Position1Active,
        Position2Active,
        BufferContainer1EmptyActive,
        BufferContainer2EmptyActive,
        SectionForwardFull,
        SectionBackwardFull,
        OutletOpenIn,
        OutletClosedIn,
        StartingDeliveryPassage,
        ScaleOutletOpenIn,
        ScaleOutletClosedIn,
        AGITATOR_OIL_PRESS_TEST_ACTIVE,
        AGITATOR_YDRAULIC_FILTER_TEST_ACTIVE,
        CONVEYOR_SHOVELCOUNTER_RESET,
        CONVEYOR_SHOVEL_TROUGH_FULL,
        CONVEYOR_SHOVEL_TROUGH_EMPTY,
        CONVEYOR_AUTO_TROUGH_FULL,
        CONVEYOR_AUTO_TROUGH_EMPTY,
        CONVEYOR_LUMP_BREAKER_PROTECTION,
        CONVEYOR_SHOVEL_TIME,
        CONVEYOR_TYPE,
        DISCHARGE_BASKETS,
        MAX_WIP_LEVEL,
        CLEAN_TANK,
        BANK_SIZE,
        DUMP_DELAY_SET,
        DRIP_LEG_PUMP_START_DELAY,
        /// <summary>
        /// A change of a delivery plant level; the three members after it name the level's flags.
        /// </summary>
        DELIVERYPLANT,
        DELIVERYPLANT_DELIVERY_OUTLET_OPEN,
        DELIVERYPLANT_RETURN_OUTLET_OPEN,
        DRIVE_UNIT_ACTIVE
    }


    /// <summary>
    /// The ValidateLogOnResult Enum
    /// </summary>
    public enum ValidateLogOnResult
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        Succeeded,
        /// <summary>
        /// Failed - PDB server offline
        /// </summary>
        FailedPdbServerOffline,
        /// <summary>
        /// Failed - PDA server offline
        /// </summary>
        FailedPdaServerOffline,
        /// <summary>
        /// Failed - illegal user name or password
        /// </summary>
        FailedIllegalUserNameOrPassword,
        /// <summary>
        /// SOAP header error
        /// </summary>
        SoapHeaderError,
        /// <summary>
        /// The PDB server refused the user's log on
        /// </summary>
        UserNameAlreadyExists,
        /// <summary>
        /// The process controller could not be reached
        /// </summary>
        PlantIdNotValid
    }


    /// <summary>
    /// Enum with all different process controller types
    /// </summary>
    public enum ProcessControllerType
    {
        /// <summary>
        /// Default is 0, so an unassigned ProcessControllerType field, or one that was never set,
        /// reads as Default rather than as a real controller type. Keep it first so that zero never
        /// stands for a real type.
        /// </summary>
        Default,
        Mill,
        Ventilation,
        LiquidFeeding,
        DryFeeding,
        LiquidMinerals,
        /// <summary>
        /// Values run from 0 for Default to 6 for FarmDatabase in declaration order. Append new
        /// types after this one so stored or transmitted numbers keep their meaning.
        /// </summary>
        FarmDatabase,
        FUJARASONIC,
        OBDENIX
    }
}
