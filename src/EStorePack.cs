/*
 * Store packs; the name is part of the daily PlayerPrefs key "NowDayYear_" + pack.
 */
public enum EStorePack
{
    STARTER,
    KNIGHT,
    ROYAL,
    SUPERROYAL,
}
