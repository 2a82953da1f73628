/*
 * Shields. The value is part of the ownership key in ObscuredPrefs, so members are only ever added
 * at the end. DEFAULT is the starter item.
 */
public enum ECostumeShield
{
    DEFAULT,
    Wood,
    Iron,
    Spike,
    Dragon,
    Royal,
}
