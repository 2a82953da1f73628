/*
 * How a costume is obtained; its price is coins, diamonds or the number of ads to watch.
 * DIAMAOND is the spelling CostumeBuyPopup uses for DIAMOND.
 */
public enum EGetCostumeType
{
    GOLD,
    ADVERTISEMENT,
    DIAMOND,
    DIAMAOND = DIAMOND,
}
