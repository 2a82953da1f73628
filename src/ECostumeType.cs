/*
 * Costume slot category. Head must stay 0: CostumeSlotManager starts with the head slots shown and
 * its last selected type at the default value.
 */
public enum ECostumeType
{
    Head,
    Clothes,
    Pants,
    HAT,
    SHIELD,
}
