/*
 * Weapons, used as ints 0..16: four swords, four axes, four spears, four sticks, then the royal
 * blade, granted when SWORD_04, AXE_04, SPEAR_04 and STICK_04 reach level 5.
 */
public enum EWeapon
{
    SWORD_01 = 0,
    SWORD_02 = 1,
    SWORD_03 = 2,
    SWORD_04 = 3,
    AXE_01 = 4,
    AXE_02 = 5,
    AXE_03 = 6,
    AXE_04 = 7,
    SPEAR_01 = 8,
    SPEAR_02 = 9,
    SPEAR_03 = 10,
    SPEAR_04 = 11,
    STICK_01 = 12,
    STICK_02 = 13,
    STICK_03 = 14,
    STICK_04 = 15,
    ROYALBLADE = 16,
}
