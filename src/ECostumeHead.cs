/*
 * Head costumes. The value is part of the ownership key in ObscuredPrefs, so members are only ever
 * added at the end. Normal is the starter item.
 */
public enum ECostumeHead
{
    Normal,
    Knight,
    Pirate,
    Ninja,
    Viking,
    King,
}
