/*
 * Pets. NONE (0) is no pet equipped. The gacha draws the real pets 1 to 10; PEGASUS (11) is granted
 * when DRAGONREAPER and ANGELCAT are both owned. START and END bound the list and spawn nothing.
 * The value is part of the ownership key in ObscuredPrefs.
 */
public enum EPet
{
    START = -1,
    NONE = 0,
    CAT = 1,
    DOG = 2,
    FAIRY = 3,
    GHOST = 4,
    DRAGON = 5,
    UNICORN = 6,
    PHOENIX = 7,
    GOLEM = 8,
    DRAGONREAPER = 9,
    ANGELCAT = 10,
    PEGASUS = 11,
    END = 12,
}
