/*
 * Break reaction that emits StageDeepSeatInfo's Squid01Particle here, with slime break and forest
 * mushroom hit sounds.
 */
using UnityEngine;

public class SquidEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.Squid01Particle(transform.position);
    }

    public override void BrokenSound() { AudioManager.Instance.PlaySFX("slime_break"); }
    public override void HitSound() { AudioManager.Instance.PlaySFX("forest_mushroom_hit"); }
}
