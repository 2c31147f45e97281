/*
 * Lists the kinds of program step; Pause's constructor that takes an integer type casts it
 * straight to this enum, so each member's value is its position, counting from 0.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The type of a program step; the names pair with the CLIENT_LANGUAGE keys PROGRAMLINETYPE_*.
    /// </summary>
    public enum ProgramLineType
    {
        /// <summary>
        /// DEFAULT is 0, the value a ProgramLineType field holds until one is set.
        /// </summary>
        DEFAULT,
        MIX_INTAKE,
        MIXING,
        MIXING_MILL,
        /// <summary>
        /// PAUSE is 4, so a type of 4 given to Pause's integer constructor becomes this member.
        /// </summary>
        PAUSE,
        RECIRCULATION,
        FEED_DISTRIBUTION,
        COMPONENT_INTAKE,
        WATER_DOSAGE,
        TANK_EMPTYING,
        STRATEGY,
        GOTOANDDO,
        RETURN,
        ACTIVATIONSTARTSTOP,
        CHECK_DISTRIBUTION,
        SYNCHRONIZATION,
        SETVALVESTATUS,
        SETVALVESTATUS_MILL,
        TRANSFER_MIX,
        MIDNIGHT_CALCULATION,
        DATABASE_CLEANUP,
        LIQUID_MINERAL_INTAKE,
        CHANGE_BATCH_ON_PIPE,
        ORDER_MIXTURE,
        INTAKE_FROM_BUFFER_TANK,
        CheckOrderQueue,
        MP_CheckMixSiloSensors,
        MP_MixDeliveryToMixsilo,
        MP_MixIntake,
        MP_TransferMix,
        Wait_For_In,
        DF_OrderMixture,
        DF_CheckOrderQueue,
        DF_MixIntake,
        DF_MoveMixture,
        DF_MixDelivery,
        DF_RunEmpty,
        RESIDUE_FREE_FEEDING,
        RESIDUE_FREE_INTAKE,
        /// <summary>
        /// Adding a member anywhere but after CHECK_IN shifts every later value, so stored integers
        /// would cast to different members.
        /// </summary>
        CHECK_IN
    }
}
