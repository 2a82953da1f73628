/*
 * Break effect for a steampunk clock floor: the Type01Particle2 burst, only when steampunk stage
 * info exists, plus wood break and hit sounds.
 */
using UnityEngine;


public class Clock2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type01Particle2(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }
    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }
}
