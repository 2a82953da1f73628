/*
 * How a costume is obtained; its price is coins, diamonds or the number of ads to watch.
 */
public enum EGetCostumeType
{
    GOLD,
    ADVERTISEMENT,
    DIAMOND,
}
