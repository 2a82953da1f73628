/*
 * Break reaction that emits StageForestInfo's SlimeBigParticle here, with slime break and forest
 * mushroom hit sounds.
 */
using UnityEngine;

public class SlimeBigEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.SlimeBigParticle(transform.position);
    }

    public override void BrokenSound() { AudioManager.Instance.PlaySFX("slime_break"); }
    public override void HitSound() { AudioManager.Instance.PlaySFX("forest_mushroom_hit"); }
}
