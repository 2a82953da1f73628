/*
 * Floor break effect for iron mushrooms: asks StageForestInfo for an iron mushroom particle here
 * and plays the iron hit and slime break sounds.
 */
using UnityEngine;

public class MushroomIronEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.IronMushroomParticle(transform.position, 6);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("stage_iron_hit");
    }
}
