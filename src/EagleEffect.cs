/*
 * Gives a floor-break effect three fixed responses: a boss particle at this object's position with
 * the argument 22, one sound when it breaks and another when it is hit.
 */
using DG.Tweening;
using UnityEngine;

public class EagleEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.BossParticle(transform.position, 22);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
