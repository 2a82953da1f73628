/*
 * Shared constants. SFXPriority picks AudioManager's effect source: HIGH plays on sfxSource,
 * NORMAL on sfxSource2.
 */
public static class Define
{
    public static class SFXPriority
    {
        public const int HIGH = 0;
        public const int NORMAL = 1;
    }
}
