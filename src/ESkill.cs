/*
 * Weapon skills fired when the skill gauge is full (WeaponBase.Skill).
 */
public enum ESkill
{
    CRITICAL_BUFF,
    GIGANTIC,
    ONEPUNCHMAN,
    SPELL_FLAME,
}
