/*
 * Pet bonuses, read by PlayerController.SetPetData with the value of the same index.
 */
public enum EPetAbility
{
    ATTACKPOWER,
    SHIELDCOOLTIME,
    CRITICAL,
    GOLDBONUS,
    BONUSHEART,
}
