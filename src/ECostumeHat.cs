/*
 * Hats. The value is part of the ownership key in ObscuredPrefs, so members are only ever added at
 * the end. NONE is the starter item: no hat is shown.
 */
public enum ECostumeHat
{
    NONE,
    Cap,
    Helmet,
    Bandana,
    Witch,
    Crown,
}
