/*
 * How a CustomButton shows its pressed state: Image tints the target colour, Sprite swaps the sprite.
 */
public enum ButtonType
{
    Image,
    Sprite,
}
