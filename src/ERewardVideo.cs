/*
 * Store rewards given for watching an ad, each with its own cooldown in PlayerInfo.
 */
public enum ERewardVideo
{
    FREE_DIAMOND,
    FREE_GOLDBOX,
    FREE_EXPENSIVEGOLDBOX,
}
