/*
 * The player's lane. PlayerController casts a lane index clamped to 0..2 to this type.
 */
public enum EFloorAnchor
{
    Left = 0,
    Mid = 1,
    Right = 2,
}
