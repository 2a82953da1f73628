/*
 * Pants costumes. The value is part of the ownership key in ObscuredPrefs, so members are only ever
 * added at the end. Normal is the starter item.
 */
public enum ECostumePants
{
    Normal,
    Knight,
    Pirate,
    Ninja,
    Viking,
    King,
}
