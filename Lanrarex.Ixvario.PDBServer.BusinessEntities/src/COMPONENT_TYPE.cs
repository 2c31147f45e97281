/*
 * Lists the kinds of feed component. BatchConsistOf stores one of these per entry and falls back
 * to PROTEIN when none is set.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of a feed component.
    /// </summary>
    public enum COMPONENT_TYPE
    {
        /// <summary>
        /// Members are numbered by their position, so PROTEIN is 0.
        /// </summary>
        PROTEIN,
        FERMENTATION_GRAIN,
        WATER,
        OTHER,
        GRAIN,
        LIQUID_MINERAL1,
        LIQUID_MINERAL2,
        LIQUID_MINERAL3,
        LIQUID_MINERAL4,
        LIQUID_MINERAL5,
        LIQUID_MINERAL6,
        LIQUID_MINERAL7,
        LIQUID_MINERAL8,
        LIQUID_MINERAL9,
        LIQUID_MINERAL10
    }
}
