/*
 * Break effect for a steampunk car floor: the Type02Particle2 burst, only when steampunk stage
 * info exists, plus wood break and hit sounds.
 */
using UnityEngine;


public class Car2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type02Particle2(transform.position, 14);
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
