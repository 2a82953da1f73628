/*
 * Break effect for a steampunk clock floor: the Type01Particle burst, only when steampunk stage
 * info exists, plus wood break and hit sounds.
 */
using UnityEngine;


public class Clock1Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type01Particle(transform.position, 14);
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
