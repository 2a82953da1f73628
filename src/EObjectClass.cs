/*
 * Rarity tier of weapons and pets, ascending: C common, B epic, A unique, S legendary.
 */
public enum EObjectClass
{
    C,
    B,
    A,
    S,
}
